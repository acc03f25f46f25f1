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
        Random.InitState(7);
        game = Scene.Build();
    }

    /// <summary>Runs the start of a run until the first wave is down and it is the player's turn.</summary>
    protected void StartRun() => EngineHost.Run(1.5f);

    protected static Collider2D ColliderOf(Component component) => component.GetComponent<Collider2D>();
}
