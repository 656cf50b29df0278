// Stand-in for the Unity engine: Application, Debug, PlayerPrefs, Resources, TextAsset, Screen, Input and small helpers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, WP8Player = 20 }

    public static class Application
    {
        static string data, persistent;

        // the repo's Assets folder: GAME_ASSETS, or found upwards from the program's folder
        public static string dataPath
        {
            get
            {
                if (data != null) return data;
                string env = Environment.GetEnvironmentVariable("GAME_ASSETS");
                if (!string.IsNullOrEmpty(env)) return data = Path.GetFullPath(env).Replace('\\', '/').TrimEnd('/');
                for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
                    if (Directory.Exists(Path.Combine(d.FullName, "Assets", "StreamingAssets")) || File.Exists(Path.Combine(d.FullName, "Game.sln")))
                        return data = Path.Combine(d.FullName, "Assets").Replace('\\', '/');
                return data = Path.Combine(Directory.GetCurrentDirectory(), "Assets").Replace('\\', '/');
            }
        }
        public static string streamingAssetsPath { get { return dataPath + "/StreamingAssets"; } }
        public static string persistentDataPath
        {
            get
            {
                if (persistent == null)
                {
                    string env = Environment.GetEnvironmentVariable("GAME_PERSISTENT");
                    persistent = (string.IsNullOrEmpty(env) ? dataPath + "/persistent" : Path.GetFullPath(env)).Replace('\\', '/').TrimEnd('/');
                    Directory.CreateDirectory(persistent);
                }
                return persistent;
            }
        }
        public static string temporaryCachePath
        {
            get { string p = persistentDataPath + "/cache"; Directory.CreateDirectory(p); return p; }
        }
        // a desktop player: settings come from StreamingAssets/updateSrvIP.txt and no phone SDK is called
        public static RuntimePlatform platform { get { return RuntimePlatform.WindowsPlayer; } }
        public static bool isEditor { get { return false; } }
        public static string loadedLevelName { get; private set; } = "";
        /// <summary>
        /// Only records the name: no scene is loaded and no objects are destroyed, whereas Unity's
        /// LoadLevel replaces the current scene.
        /// </summary>
        public static void LoadLevel(string name) { loadedLevelName = name; }
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }
        /// <summary>
        /// Logs and sets a quit flag rather than closing the application as a Unity player does.
        /// </summary>
        public static void Quit() { Debug.Log("Application.Quit"); PlayerLoop.QuitRequested = true; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Out.WriteLine(message); }
        public static void LogWarning(object message) { Console.Out.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
        public static void LogException(Exception e) { Console.Error.WriteLine("Exception: " + e); }
    }

    // kept in persistentDataPath/PlayerPrefs.txt, one "key<TAB>value" a line (tabs, newlines and backslashes escaped)
    public static class PlayerPrefs
    {
        static Dictionary<string, string> prefs;
        static string FilePath { get { return Application.persistentDataPath + "/PlayerPrefs.txt"; } }

        static Dictionary<string, string> Prefs
        {
            get
            {
                if (prefs != null) return prefs;
                prefs = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) prefs[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
                    }
                return prefs;
            }
        }
        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
        static string Unescape(string s)
        {
            StringBuilder b = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { b.Append(s[i]); continue; }
                char c = s[++i];
                b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return b.ToString();
        }

        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { string v; return Prefs.TryGetValue(key, out v) ? v : defaultValue; }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { int v; return int.TryParse(GetString(key, null), out v) ? v : defaultValue; }
        /// <summary>
        /// Writes the whole file on every set, whereas Unity keeps changes in memory until Save or
        /// quit.
        /// </summary>
        public static void SetString(string key, string value) { Prefs[key] = value ?? ""; Save(); }
        public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
        public static void Save()
        {
            StringBuilder b = new StringBuilder();
            foreach (KeyValuePair<string, string> kv in Prefs) b.Append(Escape(kv.Key)).Append('\t').Append(Escape(kv.Value)).Append('\n');
            File.WriteAllText(FilePath, b.ToString(), Encoding.UTF8);
        }
    }

    public class TextAsset : Object
    {
        byte[] m_bytes;
        public TextAsset(byte[] bytes) { m_bytes = bytes; }
        public byte[] bytes { get { return m_bytes; } }
        public string text { get { return new UTF8Encoding(false).GetString(m_bytes).TrimStart('\uFEFF'); } }
        public override string ToString() { return text; }
    }

    public static class Resources
    {
        internal static Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, null); }
        // a text file under Assets/Resources gives a TextAsset; anything else a missing asset's blank placeholder
        public static Object Load(string path, Type type)
        {
            if (string.IsNullOrEmpty(path)) return null;
            string key = path + "|" + type;
            Object o;
            if (cache.TryGetValue(key, out o) && !Object.IsNull(o)) return o;
            string file = TextFile(path);
            if (file != null && (type == null || type.IsAssignableFrom(typeof(TextAsset)))) o = new TextAsset(File.ReadAllBytes(file));
            else if (type == null || type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                string last = path.Substring(path.LastIndexOf('/') + 1);
                if (type == null && (path.StartsWith("tex", StringComparison.OrdinalIgnoreCase) || path.IndexOf("/tex", StringComparison.OrdinalIgnoreCase) >= 0))
                    o = new Texture2D(4, 4);
                else
                {
                    // A missing asset gives a blank placeholder here, whereas Unity's
                    // Resources.Load returns null for a path with no asset.
                    GameObject g = new GameObject(last, false);
                    g.m_placeholder = true;
                    o = type != null && typeof(Component).IsAssignableFrom(type) ? (Object)g.GetComponent(type) : g;
                }
            }
            else if (!type.IsAbstract && typeof(Object).IsAssignableFrom(type)) o = (Object)Activator.CreateInstance(type, true);
            if ((object)o == null) return null;
            o.name = path.Substring(path.LastIndexOf('/') + 1);
            return cache[key] = o;
        }

        static string TextFile(string path)
        {
            string full = Path.Combine(Application.dataPath, "Resources", path.Replace('\\', '/'));
            string dir = Path.GetDirectoryName(full), name = Path.GetFileName(full);
            if (!Directory.Exists(dir)) return null;
            foreach (string f in Directory.GetFiles(dir, name + ".*"))
            {
                string ext = Path.GetExtension(f).ToLowerInvariant();
                if (Path.GetFileNameWithoutExtension(f) == name && Array.IndexOf(new[] { ".txt", ".json", ".bytes", ".xml", ".csv", ".html", ".htm", ".yaml", ".fnt" }, ext) >= 0) return f;
            }
            return null;
        }

        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed, writable values, whereas Unity's Screen reports the real window size
        /// and is read-only there.
        /// </summary>
        public static int width = 1280, height = 720;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1, SystemSetting = -2;
    }

    public static class Input
    {
        /// <summary>
        /// Nothing in this stub updates it, unlike Unity, where it follows the pointer each frame.
        /// </summary>
        public static Vector3 mousePosition;
    }

    public struct LayerMask
    {
        static readonly string[] builtin = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        static List<string> names = new List<string>(builtin);
        public static int NameToLayer(string layerName)
        {
            int i = names.IndexOf(layerName);
            // An unknown name is added as a new layer and its index returned, whereas Unity gives
            // -1 for a layer that is not defined.
            if (i < 0 && !string.IsNullOrEmpty(layerName) && names.Count < 32) { names.Add(layerName); i = names.Count - 1; }
            return i;
        }
    }

    public class Event { }

    [AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
}
