using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh engine for each test: temp save folder, the start's scene builder, errors thrown.</summary>
public abstract class TestHost : IDisposable
{
    protected readonly List<string> loaded = new List<string>();
    protected readonly string dataFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

    protected TestHost()
    {
        EngineHost.Reset();
        EngineHost.DataFolder = dataFolder;
        EngineHost.ThrowExceptions = true;
        EngineHost.EchoLog = false;
        EngineHost.SetRandomSeed(1);
        EngineHost.SceneLoaded += name => { loaded.Add(name); Scenes.Build(name); };
    }

    public void Dispose()
    {
        EngineHost.Reset();
        if (Directory.Exists(dataFolder)) Directory.Delete(dataFolder, true);
    }
}
