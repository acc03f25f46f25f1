/*
 * Fills one shop entry with a coin pack's coin count, price and sprite, then reports clicks on
 * either of its two buttons through OnButtonCoinPackClick, passing that pack.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;
using System;

public class CoinItem : MonoBehaviour
{
    private CoinPack coinPack;

    [SerializeField] private Button buyButton; //CoinPackItem button
    [SerializeField] private Button buyButton2; //CoinPackItem button

    [SerializeField] private Text cointText;
    [SerializeField] private Text usdText;
   

    public event Action<CoinPack> OnButtonCoinPackClick;

    public void SetUp(CoinPack cPack)
    {
        cointText.text = cPack.Coin.ToString();
        usdText.text = cPack.USD.ToString() + "USD";
        coinPack = cPack;
        GetComponent<Image>().sprite = cPack.coinGraphic;
        // Each SetUp call adds the listeners again, so a second call on the same item raises the
        // event twice per click.
        buyButton.onClick.AddListener(OnBuyButtonClicked);
        buyButton2.onClick.AddListener(OnBuyButtonClicked);
    }

    private void OnBuyButtonClicked()
    {

        OnButtonCoinPackClick?.Invoke(coinPack);

    }
}
