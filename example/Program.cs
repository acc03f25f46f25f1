// The start: plays the engine's part around the game scene. It loads the scene, runs frames until
// the first wave is down, fires one volley at the lowest box, reports the bullet's contacts, and
// prints the grid before and after.
using System;
using System.Text;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        GameController game = Scene.Build();
        EngineHost.Run(2);
        PrintGrid(game);

        EngineHost.ReleasePointer(game.player.transform.position + new Vector3(0, 5));
        EngineHost.Step();
        var bullet = BulletFactory.Instance.GetAllActive()[0].GetComponent<Collider2D>();
        Grid grid = game.grid;
        int row = grid.GetBelowestBoxY();
        for (int x = 0; x < grid.MAX_X; x++)
        {
            if (grid.boxGrid[x, row] != null)
            {
                EngineHost.Touch(bullet, grid.boxGrid[x, row].GetComponent<Collider2D>());
                break;
            }
        }

        EngineHost.Touch(bullet, game.bottomCheckBulletBack.GetComponent<Collider2D>());
        EngineHost.Run(2);
        PrintGrid(game);
    }

    /// <summary>Top row first: "." an empty cell, an enemy's health, else the box's type.</summary>
    static void PrintGrid(GameController game)
    {
        var text = new StringBuilder();
        for (int y = game.grid.MAX_Y - 1; y >= 0; y--)
        {
            for (int x = 0; x < game.grid.MAX_X; x++)
            {
                Box box = game.grid.boxGrid[x, y];
                string cell = box == null ? "." : box is EnemyBox enemy ? enemy.Health.ToString() : box.BoxType.ToString();
                text.Append(cell.PadLeft(16));
            }

            text.AppendLine();
        }

        Console.WriteLine(text + "Score: " + game.Score + "  Coins: " + GameInfo.MCoin.Value);
    }
}
