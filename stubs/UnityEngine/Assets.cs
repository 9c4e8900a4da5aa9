// Stand-in for Unity's UnityEngine PlayerPrefs, Resources, TextAsset, SceneManagement, Application, Screen, Cursor, Debug, Gizmos, attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Unity keeps prefs in a per-platform store such as the registry or a plist. This one keeps
    /// them in memory and writes them to PlayerPrefs.txt under EngineHost.DataFolder only when Save
    /// runs; Application.Quit also triggers it through SaveIfLoaded.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string FilePath => Path.Combine(EngineHost.DataFolder, "PlayerPrefs.txt");

        internal static void Unload() => values = null;

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (!File.Exists(FilePath)) return values;
                foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
                {
                    string[] parts = line.Split('\t');
                    if (parts.Length != 3) continue;
                    string key = Unescape(parts[1]), val = Unescape(parts[2]);
                    if (parts[0] == "i" && int.TryParse(val, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) values[key] = i;
                    else if (parts[0] == "f" && float.TryParse(val, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) values[key] = f;
                    else if (parts[0] == "s") values[key] = val;
                }
                return values;
            }
        }

        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => Values[key] = value;
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue) => Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static void SetFloat(string key, float value) => Values[key] = value;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetString(string key, string value) => Values[key] = value ?? "";
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) => Values.Remove(key);
        public static void DeleteAll() => Values.Clear();

        public static void Save()
        {
            var sb = new StringBuilder();
            var keys = new List<string>(Values.Keys);
            keys.Sort(StringComparer.Ordinal);
            foreach (string key in keys)
            {
                object v = values[key];
                string type = v is int ? "i" : v is float ? "f" : "s";
                string text = v is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(v, CultureInfo.InvariantCulture);
                sb.Append(type).Append('\t').Append(Escape(key)).Append('\t').Append(Escape(text)).Append('\n');
            }
            Directory.CreateDirectory(EngineHost.DataFolder);
            string tmp = FilePath + ".tmp";
            File.WriteAllText(tmp, sb.ToString(), new UTF8Encoding(false));
            File.Move(tmp, FilePath, true);
        }

        internal static void SaveIfLoaded() { if (values != null) Save(); }

        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        static string Unescape(string s)
        {
            var sb = new StringBuilder(s.Length);
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c != '\\' || i + 1 >= s.Length) { sb.Append(c); continue; }
                char n = s[++i];
                sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
            }
            return sb.ToString();
        }
    }

    public class TextAsset : Object
    {
        readonly string content;
        public TextAsset(string text) { content = text ?? ""; }
        public string text => content;
        public override string ToString() => content;
    }

    public static class Resources
    {
        static readonly Dictionary<string, TextAsset> textCache = new Dictionary<string, TextAsset>(StringComparer.Ordinal);

        internal static void ClearCache() => textCache.Clear();
        internal static string Normalize(string path) => (path ?? "").Replace('\\', '/').Trim('/');

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static Object Load(string path, Type systemTypeInstance)
        {
            string p = Normalize(path);
            if (Engine.assets.TryGetValue(p, out Object asset) && !Object.IsNull(asset))
            {
                if (systemTypeInstance.IsInstanceOfType(asset)) return asset;
                if (asset is GameObject go && typeof(Component).IsAssignableFrom(systemTypeInstance))
                {
                    Component c = go.GetComponent(systemTypeInstance);
                    if (c != null) return c;
                }
            }
            // Unity loads imported assets from the build. Anything not found in Engine.assets is
            // read here as a plain file under EngineHost.ResourcesFolder, with any extension, and
            // only when a TextAsset is acceptable. The exact file name is preferred, and a
            // case-insensitive match is used only if no exact one exists.
            if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return null;
            int slash = p.LastIndexOf('/');
            string dir = ResolveDir(slash < 0 ? "" : p.Substring(0, slash));
            if (dir == null) return null;
            string last = p.Substring(slash + 1);
            string file = null;
            foreach (string f in Sorted(Directory.GetFiles(dir)))
            {
                string n = Path.GetFileNameWithoutExtension(f);
                if (n == last) { file = f; break; }
                if (file == null && string.Equals(n, last, StringComparison.OrdinalIgnoreCase)) file = f;
            }
            return file == null ? null : TextOf(file);
        }

        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            string p = Normalize(path);
            var list = new List<Object>();
            var keys = new List<string>(Engine.assets.Keys);
            keys.Sort(StringComparer.Ordinal);
            foreach (string k in keys)
            {
                Object a = Engine.assets[k];
                if ((p.Length == 0 || k.StartsWith(p + "/", StringComparison.OrdinalIgnoreCase)) && !Object.IsNull(a) && systemTypeInstance.IsInstanceOfType(a)) list.Add(a);
            }
            string dir = systemTypeInstance.IsAssignableFrom(typeof(TextAsset)) ? ResolveDir(p) : null;
            if (dir != null)
                foreach (string f in Sorted(Directory.GetFiles(dir, "*", SearchOption.AllDirectories))) list.Add(TextOf(f));
            Object[] result = typeof(Object).IsAssignableFrom(systemTypeInstance)
                ? (Object[])Array.CreateInstance(systemTypeInstance, list.Count) : new Object[list.Count];
            list.CopyTo(result);
            return result;
        }

        static string[] Sorted(string[] files) { Array.Sort(files, StringComparer.Ordinal); return files; }

        static TextAsset TextOf(string file)
        {
            if (!textCache.TryGetValue(file, out TextAsset t))
                textCache[file] = t = new TextAsset(File.ReadAllText(file)) { name = Path.GetFileNameWithoutExtension(file) };
            return t;
        }

        // Folder under ResourcesFolder, matching each segment exactly or else ignoring case; null if missing.
        static string ResolveDir(string rel)
        {
            string dir = EngineHost.ResourcesFolder;
            if (!Directory.Exists(dir)) return null;
            foreach (string seg in rel.Split('/'))
            {
                if (seg.Length == 0) continue;
                string next = Path.Combine(dir, seg);
                if (!Directory.Exists(next))
                {
                    next = null;
                    foreach (string d in Directory.GetDirectories(dir))
                        if (string.Equals(Path.GetFileName(d), seg, StringComparison.OrdinalIgnoreCase)) { next = d; break; }
                    if (next == null) return null;
                }
                dir = next;
            }
            return dir;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string sceneName;
        internal float progressRaw;
        internal bool done;
        public bool isDone => done;
        public float progress => progressRaw;
        public bool allowSceneActivation { get; set; } = true;
    }

    public static class Application
    {
        /// <summary>
        /// Gives the program's base directory rather than the player's data folder that Unity's
        /// dataPath points to.
        /// </summary>
        public static string dataPath => AppContext.BaseDirectory.TrimEnd('/', '\\');
        /// <summary>
        /// Always true here, whereas Unity returns false in edit mode.
        /// </summary>
        public static bool isPlaying => true;
        /// <summary>
        /// Unity ignores Quit in the Editor and otherwise closes the player. Here it only sets
        /// EngineHost.QuitRequested and writes prefs that have been loaded.
        /// </summary>
        public static void Quit() { EngineHost.QuitRequested = true; PlayerPrefs.SaveIfLoaded(); }
    }

    public static class Screen
    {
        /// <summary>
        /// Reports 1920 by 1080 until SetResolution is called, instead of the real window or
        /// display size that Unity gives. SetResolution changes the reported values at once.
        /// </summary>
        static int w = 1920, h = 1080;
        public static int width => w;
        public static int height => h;
        public static bool fullScreen { get; set; } = true;
        public static void SetResolution(int width, int height, bool fullscreen) { w = width; h = height; fullScreen = fullscreen; }
        internal static void ResetDefaults() { w = 1920; h = 1080; fullScreen = true; }
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
    }

    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public static class Debug
    {
        static string Text(object message) => message == null ? "Null" : message.ToString();
        public static void Log(object message) => EngineHost.Log(LogType.Log, Text(message));
        public static void LogWarning(object message) => EngineHost.Log(LogType.Warning, Text(message));
        public static void LogError(object message) => EngineHost.Log(LogType.Error, Text(message));
        public static void LogException(Exception exception) => EngineHost.Log(LogType.Exception, exception.ToString());
        /// <summary>
        /// Empty bodies: Unity draws these lines in the Scene view, while nothing is drawn here.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        /// <summary>
        /// Draw nothing, unlike Unity's gizmos in the Scene view; color is only stored.
        /// </summary>
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public static class RenderSettings
    {
        internal static readonly Color DefaultAmbient = new Color(0.2f, 0.2f, 0.2f, 1f);
        public static Color ambientLight { get; set; } = DefaultAmbient;
    }

    public class UnityException : Exception
    {
        public UnityException() { }
        public UnityException(string message) : base(message) { }
        public UnityException(string message, Exception innerException) : base(message, innerException) { }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : Attribute
    {
        public readonly float height;
        public SpaceAttribute() { height = 8f; }
        public SpaceAttribute(float height) { this.height = height; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public readonly float min, max;
        public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal string sceneName;
        public string name => sceneName ?? "";
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.RequestLoad(sceneName);
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation { sceneName = sceneName };
            Engine.asyncLoads.Add(op);
            return op;
        }
        public static Scene GetActiveScene() => new Scene { sceneName = Engine.activeScene };
    }
}

namespace UnityEngine.UI
{
    // The game imports UnityEngine.UI but uses nothing from it.
    internal static class NamespacePlaceholder { }
}
