/*
 * Stores shop settings as a Unity asset: store IDs for ad removal and the all-hero purchase, a
 * coin reward, and the list of coin packs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;


[Serializable]
public class CoinPack
{
    /// <summary>
    /// Unity IAP product kind, such as consumable or non-consumable.
    /// </summary>
    public ProductType productType;
    public string PurchaseID = "pack_1";
    public Sprite coinGraphic;
    public int Coin = 100;
    public float USD = 0.99f;


}

[CreateAssetMenu(fileName = "CoinPackManager", menuName = "Oblatra/CoinPackManager")]  //Sağa tıklaypıp oluşturmak için
public class CoinPackManagerScriptablObject : ScriptableObject
{

    public string RemoveAds = "remove_ads";
        public int CoinReward = 10;

    
    public List<CoinPack> coinPackList = new List<CoinPack>();

    public string BuyAllHero = "buy_all";


}
