using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty world with its own saved-data folder.</summary>
public abstract class EngineTest : IDisposable
{
    protected EngineTest()
    {
        StandIn.Reset();
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
    }

    public void Dispose()
    {
        StandIn.Reset();
    }

    /// <summary>A live object carrying T, built like a prefab: spec lines set fields, unset references get blank children.</summary>
    protected static T Spawn<T>(string spec = "") where T : Component
    {
        return StandIn.Build(typeof(T).Name, typeof(T).Name + "\n" + spec).GetComponent<T>();
    }
}
