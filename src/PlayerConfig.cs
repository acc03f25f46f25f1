using System;
using UnityEngine;

/// <summary>
/// One hero the player can play as.
/// </summary>
[Serializable]
public class PlayerConfig
{
    public int playerType;
    public Sprite playerSprite;
}
