using UnityEngine;

/// <summary>
/// Pool of HitEnemyEffect objects, reachable through a static Instance set in Awake.
/// </summary>
public class HitEnemyEffectFactory : PoolFactory<HitEnemyEffect>
{
    public static HitEnemyEffectFactory Instance;

    public void Awake()
    {
        Instance = this;
    }
}
