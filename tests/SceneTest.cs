using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in's world is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh world holding the example's game scene.</summary>
public abstract class SceneTest
{
    protected readonly GameController game;

    protected SceneTest()
    {
        EngineHost.Clear();
        UnityEngine.Random.InitState(7);
        game = Scene.Build();
    }

    /// <summary>Runs the start of a run until the first wave is down and it is the player's turn.</summary>
    protected void StartRun() => EngineHost.Run(1.5f);

    /// <summary>Spawns a wave through the grid and runs until its step down is over.</summary>
    protected void Spawn(int wave)
    {
        game.grid.SpawnWave(wave);
        EngineHost.Run(0.5f);
    }

    /// <summary>Releases the pointer at the point (straight above the player by default) and returns the first bullet.</summary>
    protected Bullet Fire(Vector3? point = null)
    {
        EngineHost.ReleasePointer(point ?? game.player.transform.position + new Vector3(0, 5));
        EngineHost.Step();
        return BulletFactory.Instance.GetAllActive()[0].GetComponent<Bullet>();
    }

    protected Box[] Boxes => game.grid.boxGrid.Cast<Box>().Where(box => box != null).ToArray();

    protected Box Find(BoxType type) => Boxes.First(box => box.BoxType == type);

    protected static void Touch(Component a, Component b) => EngineHost.Touch(a.GetComponent<Collider2D>(), b.GetComponent<Collider2D>());

    /// <summary>What the game and the stand-ins log to the console while the action runs.</summary>
    protected static string Log(Action action)
    {
        var original = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(original);
        }

        return log.ToString();
    }
}
