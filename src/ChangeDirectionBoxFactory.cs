/*
 * Box pool reachable through a static Instance assigned in Awake.
 */
using UnityEngine;

public class ChangeDirectionBoxFactory : BoxFactory,IBox
{
    public static ChangeDirectionBoxFactory Instance;

    private void Awake()
    {
        Instance = this;
    }
}
