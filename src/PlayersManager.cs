using UnityEngine;

/// <summary>
/// The heroes and which one is chosen; reachable through the static Instance set in Awake.
/// </summary>
public class PlayersManager : MonoBehaviour
{
    public static PlayersManager Instance;

    public PlayerConfig[] playerConfigs;
    public int currentPlayerIndex;

    private void Awake()
    {
        Instance = this;
    }

    public PlayerConfig GetCurrentPlayer()
    {
        return playerConfigs[currentPlayerIndex];
    }
}
