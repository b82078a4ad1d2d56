using System;
using System.IO;
using StandIn;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts each test on a fresh engine and an empty save folder, with the example's scene builder.</summary>
public abstract class SceneTest : IDisposable
{
    protected SceneTest()
    {
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid()));
        Engine.Reset();
        Host.SceneBuilder = GameScene.Build;
    }

    protected static void Start(float seconds)
    {
        Host.LoadScene("Game");
        Host.RunSeconds(seconds);
    }

    protected static GameObject Find(string path) => Host.FindPath(path);

    public void Dispose() => Engine.Reset();
}
