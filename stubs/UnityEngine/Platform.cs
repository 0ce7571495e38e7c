// Stand-in for the engine's platform services (the engine is not available here): simulated time,
// input and screen set by a host, the application, PlayerPrefs in a text file, logging, resources
// that a host registers, and a social platform with no sign-in service behind it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// The host runs 60 frames a second of simulated real time.
    /// </summary>
    public static class Time
    {
        internal const float realDeltaTime = 1f / 60f;

        private static float scale = 1f;
        private static double realtime;

        internal static double exactTime { get; private set; }

        public static float timeScale
        {
            get { return scale; }
            set { scale = value; }
        }

        public static float deltaTime { get; private set; }

        public static float time
        {
            get { return (float)exactTime; }
        }

        public static float realtimeSinceStartup
        {
            get { return (float)realtime; }
        }

        internal static void Advance()
        {
            realtime += realDeltaTime;
            deltaTime = realDeltaTime * scale;
            exactTime += deltaTime;
        }

        internal static void Reset()
        {
            scale = 1f;
            realtime = 0;
            exactTime = 0;
            deltaTime = 0f;
        }
    }

    public enum KeyCode
    {
        None,
        Escape,
        Menu,
        E,
        N,
        Q,
        R
    }

    /// <summary>
    /// Keys are down for one frame; the axes and the acceleration hold what the host set.
    /// </summary>
    public static class Input
    {
        private static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static Vector3 acceleration { get; set; }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        public static float GetAxis(string axisName)
        {
            float value;
            // An axis the host never set reads 0 here; Unity throws for an axis name that its
            // input settings do not define.
            return axes.TryGetValue(axisName, out value) ? value : 0f;
        }

        public static void PressKey(KeyCode key)
        {
            keysDown.Add(key);
        }

        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        internal static void EndFrame()
        {
            keysDown.Clear();
        }

        internal static void Reset()
        {
            keysDown.Clear();
            axes.Clear();
            acceleration = Vector3.zero;
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public enum ScreenOrientation
    {
        Unknown,
        Portrait,
        PortraitUpsideDown,
        LandscapeLeft,
        LandscapeRight
    }

    public static class Screen
    {
        static Screen()
        {
            Reset();
        }

        public static int width { get; set; }
        public static int height { get; set; }
        public static float dpi { get; set; }
        public static int sleepTimeout { get; set; }
        public static ScreenOrientation orientation { get; set; }

        internal static void Reset()
        {
            width = 1024;
            height = 768;
            dpi = 132f;
            orientation = ScreenOrientation.LandscapeLeft;
        }
    }

    public enum RuntimePlatform
    {
        OSXPlayer,
        WindowsPlayer,
        IPhonePlayer,
        Android,
        LinuxPlayer
    }

    /// <summary>
    /// There is no browser or renderer here: OpenURL logs the address and a screenshot is a blank
    /// file.
    /// </summary>
    public static class Application
    {
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;

        public static int targetFrameRate { get; set; }

        public static void LoadLevel(string name)
        {
            Engine.LoadLevel(name);
        }

        public static void Quit()
        {
            Engine.QuitRequested = true;
        }

        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL: " + url);
        }

        public static void CaptureScreenshot(string filename)
        {
            File.WriteAllBytes(filename, new byte[0]);
            Debug.Log("Screenshot: " + filename);
        }
    }

    /// <summary>
    /// Kept in a text file, a key and its value a line, written at every change.
    /// </summary>
    public static class PlayerPrefs
    {
        private static string filePath = "PlayerPrefs.txt";
        private static Dictionary<string, string> values;

        public static string FilePath
        {
            get { return filePath; }
            set
            {
                filePath = value;
                values = null;
            }
        }

        private static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (File.Exists(filePath))
                    {
                        foreach (string line in File.ReadAllLines(filePath))
                        {
                            int tab = line.IndexOf('\t');
                            if (tab > 0)
                            {
                                values[line.Substring(0, tab)] = line.Substring(tab + 1);
                            }
                        }
                    }
                }
                return values;
            }
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            string value;
            // Stored values carry no type here, so GetInt on a key set by SetFloat to 1.5 makes
            // int.Parse throw a FormatException; Unity keeps each value's type and gives the
            // default 0 when the types do not match.
            return Values.TryGetValue(key, out value) ? int.Parse(value, CultureInfo.InvariantCulture) : 0;
        }

        public static float GetFloat(string key)
        {
            string value;
            return Values.TryGetValue(key, out value) ? float.Parse(value, CultureInfo.InvariantCulture) : 0f;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value.ToString(CultureInfo.InvariantCulture));
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value.ToString("R", CultureInfo.InvariantCulture));
        }

        private static void Set(string key, string value)
        {
            Values[key] = value;
            var lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in values)
            {
                lines.Add(pair.Key + "\t" + pair.Value);
            }
            File.WriteAllLines(filePath, lines);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        internal static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }

        /// <summary>
        /// Unity draws this line in the Scene view; neither overload here draws anything.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 direction)
        {
        }

        public static void DrawRay(Vector3 start, Vector3 direction, Color color)
        {
        }
    }

    /// <summary>
    /// Nothing is drawn: there is no renderer here.
    /// </summary>
    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawRay(Vector3 from, Vector3 direction)
        {
        }

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }

        public static void DrawSphere(Vector3 center, float radius)
        {
        }
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>
        /// Every component of the type, active or not.
        /// </summary>
        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            // Only components are searched here; Unity's FindObjectsOfTypeAll also returns assets
            // and other loaded objects that are not components, prefabs included.
            return Engine.ToArray(Engine.Components(type, true), type);
        }

        public static Object Load(string path, Type type)
        {
            Object asset;
            return assets.TryGetValue(path, out asset) && type.IsInstanceOfType(asset) ? asset : null;
        }

        /// <summary>
        /// Makes an asset loadable by its path, as the project's Resources folder would.
        /// </summary>
        public static void Register(string path, Object asset)
        {
            assets[path] = asset;
        }
    }

    public class LocalUser
    {
        /// <summary>
        /// Always answers false: there is no sign-in service here.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            callback(false);
        }
    }

    public static class Social
    {
        public static readonly LocalUser localUser = new LocalUser();

        public static void ShowLeaderboardUI()
        {
            Debug.Log("Social: there is no leaderboard service here");
        }
    }
}
