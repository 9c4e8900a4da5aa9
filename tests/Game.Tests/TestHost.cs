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

    readonly List<InControl.InputDevice> pads = new List<InControl.InputDevice>();

    /// <summary>A pad plugged in for this test, unplugged at its end: InControl's device list outlives the engine's reset.</summary>
    protected InControl.InputDevice Plug(string a_name)
    {
        var pad = new InControl.InputDevice(a_name);
        pads.Add(pad);
        InControl.InputManager.AttachDevice(pad);
        return pad;
    }

    public void Dispose()
    {
        foreach (InControl.InputDevice pad in pads) InControl.InputManager.DetachDevice(pad);
        EngineHost.Reset();
        if (Directory.Exists(dataFolder)) Directory.Delete(dataFolder, true);
    }

    /// <summary>Key presses as the start reads them: each one frame down, then a frame to act on it.</summary>
    protected static void Press(KeyCode a_key, int a_times = 1)
    {
        for (int i = 0; i < a_times; i++) { EngineHost.PressKey(a_key); EngineHost.RunFrames(2); }
    }

    protected static GameObject Child(GameObject a_parent, string a_name, params Type[] a_components)
    {
        GameObject go = new GameObject(a_name);
        go.transform.SetParent(a_parent.transform, false);
        foreach (Type t in a_components) go.AddComponent(t);
        return go;
    }

    /// <summary>
    /// The objects PlayerManager looks up in a fight, built by hand, with its round flow stopped so a
    /// test drives the fighters; inspector fields are set before Awake, which spawns them.
    /// </summary>
    protected static PlayerManager HandBuiltFight()
    {
        GameObject sceneManager = new GameObject("SceneManager");
        new GameObject("PoolManager").AddComponent<PoolManager>();
        new GameObject("Countdown").AddComponent<ReadyAnimationScript>();
        new GameObject("Stage");
        GameObject gui = new GameObject("tk2dGUICamera");
        gui.AddComponent<Camera>();
        gui.AddComponent<tk2dCamera>();
        GameObject main = new GameObject("MainCamera") { tag = "MainCamera" };
        main.AddComponent<Camera>();
        main.AddComponent<tk2dCamera>();
        new GameObject("UIManager").AddComponent<UIManager>();
        Child(gui, "TimerView");
        Child(gui, "FadePixelBlack", typeof(tk2dSprite), typeof(SpriteCameraFade));
        Child(gui, "FadePixelPause", typeof(tk2dSprite), typeof(SpriteCameraFade));
        GameObject powerdown = Child(gui, "Powerdown");
        Child(powerdown, "Word1");
        Child(powerdown, "Word2");
        GameObject super = Child(gui, "SuperAnimation");
        Child(super, "SuperAnim", typeof(tk2dSprite));
        Child(super, "Background", typeof(tk2dSprite));
        new GameObject("FadePixelFlash").AddComponent<tk2dSprite>().gameObject.AddComponent<SpriteCameraFade>();
        new GameObject("ScrollingManager");
        new GameObject("MenuManager");
        new GameObject("Cameras");
        GameObject presenters = new GameObject("Presenters");
        for (int i = 1; i <= GameConstants.MAX_PLAYERS; i++) Child(presenters, "PresenterAnchor" + i);
        new GameObject("Tip");
        new GameObject("TipLoadingTm");
        GameObject zone = new GameObject("GameZoneManager");
        zone.transform.position = new Vector3(-480, -270, 0);
        zone.transform.localScale = new Vector3(960, 540, 1);
        zone.AddComponent<GameZoneManager>();
        zone.AddComponent<CrateGenerator>();
        new GameObject("ItemGenerator").AddComponent<ItemGenerator>();

        sceneManager.SetActive(false);
        sceneManager.AddComponent<SpeedManager>();
        PlayerManager manager = sceneManager.AddComponent<PlayerManager>();
        Transform presenter = Scenes.CharacterPresenter();
        manager.characterPresenterPrefab = new[] { presenter, presenter, presenter, presenter };
        sceneManager.SetActive(true);
        manager.StopAllCoroutines();
        return manager;
    }
}
