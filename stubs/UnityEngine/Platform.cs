// Stand-in for Unity's platform services (UnityEngine is not available here): time, input, screen,
// application, scenes, player prefs, the log, the social API and the Android Java bridge, with only
// what the game's scripts and the host example call. The host sets input, screen and platform.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;

        /// <summary>
        /// Scaled time since the start; it stops while timeScale is 0.
        /// </summary>
        public static float time { get; internal set; }

        public static float deltaTime { get; internal set; }

        public static float realtimeSinceStartup { get; internal set; }
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>
    /// Touches and keys hold for the next frame only; axes hold until changed.
    /// </summary>
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float value) ? value : 0; }
    }

    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
        public static float dpi = 160;
    }

    public enum RuntimePlatform
    {
        WindowsEditor,
        Android
    }

    public static class Application
    {
        public static string persistentDataPath;
        public static RuntimePlatform platform = RuntimePlatform.Android;

        /// <summary>
        /// Set by Quit; the host's loop ends on it.
        /// </summary>
        public static bool quitting { get; private set; }

        public static int loadedLevel { get { return SceneManager.loaded; } }

        public static void LoadLevel(int index) { SceneManager.LoadScene(index); }

        public static void Quit() { quitting = true; }
    }

    /// <summary>
    /// Kept as key=value lines in a file under persistentDataPath.
    /// </summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, int> values;

        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

        private static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                    values = File.Exists(FilePath)
                        ? File.ReadAllLines(FilePath).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
                        : new Dictionary<string, int>();
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out int value) ? value : defaultValue; }

        public static void SetInt(string key, int value) { Values[key] = value; }

        public static void Save() { File.WriteAllLines(FilePath, Values.Select(pair => pair.Key + "=" + pair.Value)); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }

        public static void DrawLine(Vector3 start, Vector3 end) { }
    }

    /// <summary>
    /// Forwards to the active platform.
    /// </summary>
    public static class Social
    {
        public static ISocialPlatform Active { get; set; }

        public static ILocalUser localUser { get { return Active.localUser; } }

        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }

        public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
    }

    /// <summary>
    /// Stand-in for the Android device's Java side: it answers only the calls that read the display
    /// metrics, with the density the host sets.
    /// </summary>
    public class AndroidJavaObject
    {
        public static float density = 1;

        public T Call<T>(string methodName) { return (T)(object)new AndroidJavaObject(); }

        public T Get<T>(string fieldName) { return (T)(object)density; }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }

        public T GetStatic<T>(string fieldName) { return (T)(object)new AndroidJavaObject(); }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// What each build index builds; the host registers them.
        /// </summary>
        public static readonly Dictionary<int, Action> buildSettings = new Dictionary<int, Action>();

        internal static int loaded = -1;
        internal static int pending = -1;

        /// <summary>
        /// The load happens after this frame, before the next one runs.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) { pending = sceneBuildIndex; }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }

        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }

        void ReportScore(long score, string board, Action<bool> callback);

        void ShowAchievementsUI();
    }
}
