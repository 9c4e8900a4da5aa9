// The developer tools' inspector settings, set as the editor would, from the words after the scene
// name on the command line: "cheats" allows the cheat keys (PermanentGameProperties.m_CheatsAllowed),
// "test" places the Test debug object (T) under the persistent game properties so that T works in
// every scene, and "auto" makes the LevelPresenter scene's presenter pan through the stages itself.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    static readonly HashSet<string> tools = new HashSet<string>();

    /// <summary>Applies the words after the scene name (a_args[0]); an unknown word is reported.</summary>
    public static void Tools(string[] a_args)
    {
        tools.Clear();
        tools.UnionWith(a_args.Skip(1).Select(w => w.ToLowerInvariant()));
        foreach (string word in tools.Except(new[] { "cheats", "test", "auto" })) Console.WriteLine("[start] unknown setting: " + word);
        PermanentGameProperties.instance.m_CheatsAllowed = tools.Contains("cheats");
        if (!tools.Contains("test")) return;
        var test = new GameObject("Test");
        test.transform.SetParent(PermanentGameProperties.instance.transform);
        test.AddComponent<Test>();
    }
}
