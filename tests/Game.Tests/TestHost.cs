using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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

    /// <summary>A pad plugged in for this test.</summary>
    protected static InControl.InputDevice Plug(string a_name)
    {
        var pad = new InControl.InputDevice(a_name);
        InControl.InputManager.AttachDevice(pad);
        return pad;
    }

    public void Dispose()
    {
        EngineHost.Reset();
        if (Directory.Exists(dataFolder)) Directory.Delete(dataFolder, true);
    }

    /// <summary>
    /// The fighters the selection screens leave for a fight: slot i plays a_characters[i], a human
    /// (slot 0 on the start's keyboard, the others on pads) or, for the last a_cpus, the computer,
    /// on team a_teams[i] (its own by default).
    /// </summary>
    protected static void SetPlayers(int[] a_characters, int a_cpus = 0, int[] a_teams = null)
    {
        PermanentGameProperties p = PermanentGameProperties.instance;
        for (int i = 0; i < GameConstants.MAX_PLAYERS; i++)
        {
            bool on = i < a_characters.Length;
            p.playerCharacters[i] = on ? a_characters[i] : -1;
            p.playerModes[i] = !on ? CharacterSelectorMode.OFF : i < a_characters.Length - a_cpus ? CharacterSelectorMode.PLAYER : CharacterSelectorMode.CPU;
            p.playerTeams[i] = !on ? -1 : a_teams != null ? a_teams[i] : i;
            if (on && i > 0 && p.playerModes[i] == CharacterSelectorMode.PLAYER) p.InitializeDevice(i, new InControl.InputDevice("Pad" + i));
        }
        for (int t = 0; t < GameConstants.MAX_PLAYERS; t++) p.teams[t] = Enumerable.Range(0, a_characters.Length).Where(i => p.playerTeams[i] == t).ToArray();
        p.InitializeMenuDevice(Scenes.Keyboard);
        p.playerActions[0] = p.menuActions;
    }

    protected static string Text(string a_name) => GameObject.Find(a_name).GetComponent<tk2dTextMesh>().text;
    protected static string En(string a_key) => LocalizationManager.instance.GetText(a_key);

    /// <summary>Key presses as the start reads them: each one frame down, then a frame to act on it.</summary>
    protected static void Press(KeyCode a_key, int a_times = 1)
    {
        for (int i = 0; i < a_times; i++) { EngineHost.PressKey(a_key); EngineHost.RunFrames(2); }
    }
}
