using System;
using UnityEngine;

/// <summary>
/// One grid cell of a saved run; the health fields are only set for enemies, lazeHorizontal only
/// for lasers.
/// </summary>
[Serializable]
public class SaveBox
{
    public BoxType Type;
    public int CurrentHealth;
    public int HealthMax;
    public int AppearWave;
    public Color CurrentHealthBarColor;
    public bool lazeHorizontal;
}
