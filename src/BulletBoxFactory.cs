/*
 * Box pool reachable through a static Instance assigned in Awake.
 */
using UnityEngine;

public class BulletBoxFactory : BoxFactory,IBox
{
    public static BulletBoxFactory Instance;

    private void Awake()
    {
        Instance = this;
    }
}
