// Stand-in for the leaderboard (the PlayFab SDK behind PlayfabController): it logs the score
// posted and sends nothing.
using UnityEngine;

public class PlayfabController
{
    public void PostHighScore(int score) => Debug.Log("Leaderboard stand-in: high score " + score + " posted");
}
