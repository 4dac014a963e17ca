// Stand-in for Unity's runtime services: Time, Input, PlayerPrefs, Application, Screen, Debug, Resources, attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get { return s_InFixed ? fixedDeltaTime : s_DeltaTime; } }
        public static float unscaledDeltaTime { get; private set; }
        /// <summary>
        /// Here realtimeSinceStartup is only the sum of the steps given to Advance, so it does not
        /// track the wall clock the way Unity's does.
        /// </summary>
        public static float realtimeSinceStartup { get; private set; }
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1f;
        public static int frameCount { get; private set; }
        static float s_DeltaTime;
        internal static bool s_InFixed;

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            s_DeltaTime = dt * timeScale;
            time += s_DeltaTime;
            realtimeSinceStartup += dt;
            frameCount++;
        }
        internal static void Reset()
        {
            time = 0f; s_DeltaTime = 0f; unscaledDeltaTime = 0f; realtimeSinceStartup = 0f; frameCount = 0;
            timeScale = 1f; fixedDeltaTime = 0.02f; s_InFixed = false;
        }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        Mouse0 = 323, Mouse1, Mouse2
    }


    public struct Touch
    {
        public Vector2 position;
        public float pressure;
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> s_Up = new HashSet<KeyCode>();
        internal static Touch[] s_Touches = new Touch[0];
        internal static bool s_PressureSupported;
        public static Vector3 mousePosition;

        public static bool GetKeyDown(KeyCode k) { return s_Down.Contains(k); }
        public static bool GetKeyUp(KeyCode k) { return s_Up.Contains(k); }
        public static bool GetMouseButton(int b) { return s_Held.Contains(KeyCode.Mouse0 + b); }
        public static int touchCount { get { return s_Touches.Length; } }
        public static Touch GetTouch(int i) { return s_Touches[i]; }
        public static Touch[] touches { get { return s_Touches; } }
        public static bool touchPressureSupported { get { return s_PressureSupported; } }

        internal static void Press(KeyCode k) { s_Held.Add(k); s_Down.Add(k); }
        internal static void Hold(KeyCode k, bool held) { if (held) s_Held.Add(k); else s_Held.Remove(k); }
        internal static void Release(KeyCode k) { s_Held.Remove(k); s_Up.Add(k); }
        internal static void EndFrame() { s_Down.Clear(); s_Up.Clear(); }
        internal static void Reset()
        {
            s_Held.Clear(); s_Down.Clear(); s_Up.Clear();
            s_Touches = new Touch[0]; s_PressureSupported = false; mousePosition = Vector3.zero;
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> s_Values = new Dictionary<string, object>();
        public static void SetInt(string key, int value) { s_Values[key] = value; }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int def) { object v; return s_Values.TryGetValue(key, out v) && v is int ? (int)v : def; }
        public static bool HasKey(string key) { return s_Values.ContainsKey(key); }
        public static void DeleteAll() { s_Values.Clear(); }
        /// <summary>
        /// Values live only in a dictionary in memory and Save does nothing, so nothing survives
        /// the process, unlike Unity, which writes PlayerPrefs to disk.
        /// </summary>
        public static void Save() { }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
        Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
        Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
        Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }

    public static class Application
    {
        internal static RuntimePlatform s_Platform = Host();
        static string s_DataPath;
        public static readonly List<string> openedURLs = new List<string>();
        public static bool quitRequested { get; private set; }

        /// <summary>
        /// Gives a player platform for the host OS, with Linux for any OS other than Windows or
        /// macOS, and never an Editor value, unlike Unity running in the editor.
        /// </summary>
        static RuntimePlatform Host()
        {
            if (OperatingSystem.IsWindows()) return RuntimePlatform.WindowsPlayer;
            if (OperatingSystem.IsMacOS()) return RuntimePlatform.OSXPlayer;
            return RuntimePlatform.LinuxPlayer;
        }
        public static RuntimePlatform platform { get { return s_Platform; } }
        public static SystemLanguage systemLanguage
        {
            get
            {
                CultureInfo c = CultureInfo.CurrentUICulture;
                switch (c.TwoLetterISOLanguageName)
                {
                    case "zh": return c.Name.Contains("TW") || c.Name.Contains("HK") || c.Name.Contains("Hant") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
                    case "fr": return SystemLanguage.French;
                    case "es": return SystemLanguage.Spanish;
                    case "pt": return SystemLanguage.Portuguese;
                    case "ko": return SystemLanguage.Korean;
                    case "en": return SystemLanguage.English;
                    case "de": return SystemLanguage.German;
                    case "ja": return SystemLanguage.Japanese;
                }
                // Only the eight languages above are mapped, so a culture such as Russian gives
                // Unknown here, where Unity would report that language.
                return SystemLanguage.Unknown;
            }
        }
        public static string persistentDataPath
        {
            get
            {
                if (s_DataPath == null)
                {
                    // A fresh temp folder is made per process ID, so files saved here do not carry
                    // over to the next run, unlike Unity's fixed per-application folder.
                    s_DataPath = Path.Combine(Path.GetTempPath(), "Assembly-CSharp-" + Environment.ProcessId);
                    Directory.CreateDirectory(s_DataPath);
                }
                return s_DataPath;
            }
        }
        /// <summary>
        /// Quit only sets quitRequested and logs, and OpenURL only records and logs the URL, where
        /// Unity exits the player or opens the URL.
        /// </summary>
        public static void Quit() { quitRequested = true; Engine.Log("Application.Quit"); }
        public static void OpenURL(string url) { openedURLs.Add(url); Engine.Log("Application.OpenURL " + url); }
        internal static void Reset()
        {
            s_Platform = Host(); openedURLs.Clear(); quitRequested = false;
        }
    }

    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public static class Screen
    {
        /// <summary>
        /// Fixed fields here, not the real display size Unity reports; setting sleepTimeout has no
        /// effect.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Log(message == null ? "Null" : message.ToString()); }
        public static void LogWarning(object message) { Engine.Log("Warning: " + message); }
        public static void LogError(object message) { Engine.Log("Error: " + message); }
        public static void LogException(Exception e) { Engine.Log("Exception: " + e); }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public class ResourceRequest : AsyncOperation
    {
        internal Object m_Asset;
        public Object asset { get { return m_Asset; } }
    }

    public static class Resources
    {
        public static Object Load(string path) { return Load(path, typeof(GameObject)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type type)
        {
            Object found;
            // A cached asset is returned whatever type was asked for, and a missing asset never
            // gives null, unlike Unity, which returns null when nothing of that type is at the
            // path.
            if (Engine.s_Resources.TryGetValue(path, out found)) return found;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            if (File.Exists(file))
            {
                JObject j = JObject.Parse(File.ReadAllText(file));
                string typeName = (string)j["$type"];
                j.Remove("$type");
                Type t = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName)).FirstOrDefault(x => x != null);
                if (t != null)
                {
                    Object o = (Object)j.ToObject(t);
                    o.name = Path.GetFileName(path);
                    Engine.s_Resources[path] = o;
                    return o;
                }
            }
            // missing art: a blank placeholder of the requested kind
            Object blank;
            if (type == typeof(Texture) || type == typeof(Texture2D)) blank = new Texture2D(1, 1);
            else if (typeof(Component).IsAssignableFrom(type)) blank = Engine.Prefab(Path.GetFileName(path)).AddComponent(type);
            else if (type == typeof(Object) || type == typeof(GameObject)) blank = Engine.Prefab(Path.GetFileName(path));
            else blank = (Object)Activator.CreateInstance(type);
            blank.name = Path.GetFileName(path);
            Engine.s_Resources[path] = blank;
            return blank;
        }
        public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(GameObject)); }
        public static ResourceRequest LoadAsync(string path, Type type)
        {
            // Completes at once: the load runs synchronously and isDone is already true, where
            // Unity finishes the request on a later frame.
            return new ResourceRequest { m_Asset = Load(path, type), isDone = true };
        }
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
    }

    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string h) { } }
    [AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : Attribute { public TooltipAttribute(string t) { } }
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float a, float b) { } }
    [AttributeUsage(AttributeTargets.Class)] public class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        internal Type m_Type0, m_Type1;
        public RequireComponent(Type t) { m_Type0 = t; }
        public RequireComponent(Type t, Type t1) { m_Type0 = t; m_Type1 = t1; }
    }
}

namespace UnityEngine
{
    public class PropertyAttribute : Attribute { }
}
