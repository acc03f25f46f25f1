using UnityEngine;

/// <summary>
/// Box pool reachable through a static Instance assigned in Awake.
/// </summary>
public class CoinBoxFactory : BoxFactory,IBox
{
    public static CoinBoxFactory Instance;

    private void Awake()
    {
        Instance = this;
    }
}
