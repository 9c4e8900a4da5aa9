// The start: it plays Unity's part for the game and no more. It builds the boot scene (Scenes.Boot),
// loads the first scene (Splash, or the one named on the command line, the developer tools' settings
// after it: Scenes.Tools), runs the loop in real time,
// prints what the game logs and each scene that loads, builds the scenes it knows as the editor's
// scenes would hold them, reads typed key names (KeyCode names, one a line) from standard input as
// key presses ("+Name"/"-Name" hold and release), and ends on the first scene it does not build,
// printing its name.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static int Main(string[] args)
    {
        string unbuilt = null;
        EngineHost.SceneLoaded += name =>
        {
            Console.WriteLine("[scene] " + name + " loaded");
            if (!Scenes.Build(name)) unbuilt = name;
        };

        var typed = new ConcurrentQueue<string>();
        var reader = new Thread(() => { string line; while ((line = Console.ReadLine()) != null) typed.Enqueue(line.Trim()); });
        reader.IsBackground = true;
        reader.Start();

        Scenes.Boot();
        Scenes.Tools(args);
        foreach (string line in Scenes.BootReport()) Console.WriteLine("[boot] " + line);
        SceneManager.LoadScene(args.Length > 0 ? args[0] : "Splash");

        var clock = Stopwatch.StartNew();
        while (unbuilt == null && !EngineHost.QuitRequested)
        {
            while (typed.TryDequeue(out string key))
            {
                // "+Name" holds the key down, "-Name" lets it go; a bare name is a one-frame press.
                bool hold = key.StartsWith("+") || key.StartsWith("-");
                if (Enum.TryParse(hold ? key.Substring(1) : key, true, out KeyCode code))
                {
                    if (hold) EngineHost.SetKey(code, key[0] == '+');
                    else EngineHost.PressKey(code);
                }
                else if (key.Length > 0) Console.WriteLine("[start] unknown key: " + key);
            }
            EngineHost.Frame();
            int ahead = (int)(Time.realtimeSinceStartup * 1000 - clock.ElapsedMilliseconds);
            if (ahead > 0) Thread.Sleep(ahead);
        }
        Console.WriteLine(unbuilt != null ? "[start] ended on " + unbuilt + ", a scene the start does not build" : "[start] the game quit");
        return 0;
    }
}
