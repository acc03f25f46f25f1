using UnityEngine;

/// <summary>
/// Pool of EnemyDeadParticle objects, reachable through a static Instance set in Awake.
/// </summary>
public class EnemyDeadParticleFactory : PoolFactory<EnemyDeadParticle>
{
    public static EnemyDeadParticleFactory Instance;

    private void Awake()
    {
        Instance = this;
    }
}
