using UnityEngine;

/// <summary>
/// Box pool reachable through a static Instance assigned in Awake.
/// </summary>
public class LaserBoxFactory : BoxFactory,IBox
{
    public static LaserBoxFactory Instance;

    private void Awake()
    {
        Instance = this;
    }
}
