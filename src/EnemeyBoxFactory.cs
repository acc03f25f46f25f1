using UnityEngine;

/// <summary>
/// Box pool reachable through a static Instance assigned in Awake.
/// </summary>
public class EnemeyBoxFactory : BoxFactory,IBox
{
    public static EnemeyBoxFactory Instance;

    private void Awake()
    {
        Instance = this;
    }
    
}
