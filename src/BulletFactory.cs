/*
 * Pool of Bullet objects, reachable through a static Instance assigned in Awake.
 */
using UnityEngine;

public class BulletFactory : PoolFactory<Bullet>, IInitBullet
{
    public static BulletFactory Instance;

    private void Awake()
    {
        Instance = this;
    }
    
 
    public void Init(Sprite sprite, float damage)
    {
        Debug.LogWarning("Set up bullet ! // Todo");
    }

}
