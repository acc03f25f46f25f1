using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A run saved for continuing later, kept in GameInfo.MSaveGame.
/// </summary>
[Serializable]
public class GameSave
{
    public List<SaveBox> boxList;
    public int CurrentBullet;
    public int Score;
    public int playerType;
    public Vector3 PlayerPosition;
    public int BackgroundIndex;
    public int CurrentWave;
    public bool isSaved;
    public bool firstContinue;
    public int IceTurn;
    public int skillOneCoin;
    public int skillTwoCoin;
}
