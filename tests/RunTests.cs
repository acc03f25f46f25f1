using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RunTests : SceneTest
{
    [Fact]
    public void StartingARunSlidesThePlayerInThenSpawnsTheFirstWave()
    {
        EngineHost.Run(0.2f);
        Assert.Equal(2, game.player.transform.position.x);

        StartRun();

        Assert.Equal(0, game.player.transform.position.x, 3);
        Assert.True(game.tutorial.activeSelf);
        Assert.False(game.isPause);
        Assert.True(game.IsPlayerTurn);
        Assert.Contains(game.grid.boxGrid.Cast<Box>(), box => box is EnemyBox enemy && enemy.y == 8 && enemy.Health == 1);
        Assert.Equal("x1", game.speedButton.GetComponentInChildren<Text>().text);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("10", game.skillOneCoinText.text);
        Assert.Equal("5", game.skillTwoCoinText.text);
        Assert.Equal(1, GameInfo.MPlayedNumber.Value);
        Assert.Same(PlayersManager.Instance.GetCurrentPlayer().playerSprite, game.player.graphic.sprite);
    }
}
