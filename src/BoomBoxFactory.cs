/*
 * Box pool reachable through a static Instance assigned in Awake.
 */
using UnityEngine;

public class BoomBoxFactory : BoxFactory,IBox
{
    public static BoomBoxFactory Instance;

    private void Awake()
    {
        Instance = this;
    }
}
