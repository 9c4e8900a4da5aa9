// Stand-in for Steamworks.NET: the client is present (SteamManager.Initialized is true); remote
// storage keeps files in <EngineHost.DataFolder>/SteamCloud; user stats record achievements there
// too; callbacks are registered and can be raised with Callback<T>.Raise.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

// Steamworks.NET's sample MonoBehaviour, in the global namespace.
public class SteamManager : MonoBehaviour
{
    public static bool Initialized { get { return true; } }
}

namespace Steamworks
{
    public struct GameOverlayActivated_t
    {
        public byte m_bActive;
    }

    public sealed class Callback<T>
    {
        public delegate void DispatchDelegate(T param);

        // Weak, as in Steamworks.NET where a Callback nobody holds is unregistered when collected.
        static readonly List<WeakReference<Callback<T>>> registered = new List<WeakReference<Callback<T>>>();
        readonly DispatchDelegate func;

        Callback(DispatchDelegate func) { this.func = func; }

        public static Callback<T> Create(DispatchDelegate func)
        {
            Callback<T> c = new Callback<T>(func);
            registered.Add(new WeakReference<Callback<T>>(c));
            return c;
        }

        /// <summary>Delivers a callback to every live registration (what the Steam client would do).</summary>
        public static void Raise(T param)
        {
            List<Callback<T>> live = new List<Callback<T>>();
            registered.RemoveAll(w => { Callback<T> c; if (!w.TryGetTarget(out c)) return true; live.Add(c); return false; });
            foreach (Callback<T> c in live) c.func(param);
        }
    }

    internal static class SteamFolder
    {
        internal static string Path
        {
            get
            {
                string dir = System.IO.Path.Combine(EngineHost.DataFolder, "SteamCloud");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        internal static string File(string name) { return System.IO.Path.Combine(Path, name); }
    }

    public static class SteamRemoteStorage
    {
        public static bool IsCloudEnabledForAccount() { return true; }
        public static bool IsCloudEnabledForApp() { return true; }

        public static bool FileWrite(string pchFile, byte[] pvData, int cubData)
        {
            if (string.IsNullOrEmpty(pchFile) || pvData == null || cubData < 0 || cubData > pvData.Length) return false;
            byte[] data = new byte[cubData];
            Array.Copy(pvData, data, cubData);
            System.IO.File.WriteAllBytes(SteamFolder.File(pchFile), data);
            return true;
        }

        /// <summary>Copies up to cubDataToRead bytes into pvData and returns the count (0 when the file is missing).</summary>
        public static int FileRead(string pchFile, byte[] pvData, int cubDataToRead)
        {
            string path = SteamFolder.File(pchFile);
            if (!System.IO.File.Exists(path)) return 0;
            byte[] data = System.IO.File.ReadAllBytes(path);
            int n = Math.Min(data.Length, Math.Min(cubDataToRead, pvData.Length));
            Array.Copy(data, pvData, n);
            return n;
        }
    }

    public static class SteamUserStats
    {
        // Achievements are kept in this file, one API name a line.
        public const string AchievementsFile = "UserStats.achievements";
        static HashSet<string> achieved;
        static string loadedFrom;

        static HashSet<string> Achieved
        {
            get
            {
                string path = SteamFolder.File(AchievementsFile);
                if (achieved == null || loadedFrom != path)
                {
                    achieved = new HashSet<string>(System.IO.File.Exists(path) ? System.IO.File.ReadAllLines(path) : new string[0]);
                    achieved.Remove("");
                    loadedFrom = path;
                }
                return achieved;
            }
        }

        static void Write()
        {
            List<string> names = new List<string>(Achieved);
            names.Sort(StringComparer.Ordinal);
            System.IO.File.WriteAllLines(loadedFrom, names);
        }

        public static bool SetAchievement(string pchName)
        {
            if (string.IsNullOrEmpty(pchName)) return false;
            if (Achieved.Add(pchName)) Write();
            return true;
        }

        public static bool GetAchievement(string pchName, out bool pbAchieved)
        {
            pbAchieved = !string.IsNullOrEmpty(pchName) && Achieved.Contains(pchName);
            return !string.IsNullOrEmpty(pchName);
        }

        public static bool StoreStats()
        {
            Write();
            return true;
        }
    }
}
