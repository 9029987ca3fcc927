// Stand-in for the Unity engine's platform services (Debug, Input, Screen, Application,
// PlayerPrefs) and UnityEngine.SceneManagement: own code written from the game's callers.
using System;
using System.Collections.Generic;
using System.IO;
using LitJson;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Log and LogWarning keep quiet; errors and exceptions go to stderr.
    /// </summary>
    public static class Debug
    {
        /// <summary>
        /// Unity writes Log and LogWarning messages to the console and player log, but this stub's
        /// empty bodies drop them.
        /// </summary>
        public static void Log(object message)
        {
        }

        public static void LogWarning(object message)
        {
        }

        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }

        public static void LogException(Exception exception) { Console.Error.WriteLine("Exception: " + exception); }
    }

    /// <summary>
    /// Only four of Unity's key codes are defined here, each with the same number it has in Unity.
    /// </summary>
    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        C = 99,
        Z = 122,
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled,
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    /// <summary>
    /// The caller sets the state for the next frame; each frame takes it over and derives the
    /// down and up edges from the frame before. Touches set for a frame go on in the frames after
    /// as Stationary (Ended and Canceled ones end) until touches are set again.
    /// </summary>
    public static class Input
    {
        private static readonly HashSet<KeyCode> nextKeys = new HashSet<KeyCode>();
        private static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        private static HashSet<KeyCode> lastKeys = new HashSet<KeyCode>();
        private static readonly bool[] nextButtons = new bool[3];
        private static bool[] buttons = new bool[3];
        private static bool[] lastButtons = new bool[3];
        private static Vector3 nextMousePosition;
        private static Touch[] nextTouches;
        private static Touch[] touches = new Touch[0];

        /// <summary>
        /// Unity's Input has no setters and reads real devices; the Set methods here exist only in
        /// this stub, and their values take effect at the next NextFrame.
        /// </summary>
        public static void SetKey(KeyCode key, bool held)
        {
            if (held)
            {
                nextKeys.Add(key);
            }
            else
            {
                nextKeys.Remove(key);
            }
        }

        public static void SetMouseButton(int button, bool held) { nextButtons[button] = held; }

        public static void SetMousePosition(Vector3 position) { nextMousePosition = position; }

        public static void SetTouches(params Touch[] touches) { nextTouches = touches; }

        internal static void NextFrame()
        {
            lastKeys = keys;
            keys = new HashSet<KeyCode>(nextKeys);
            lastButtons = buttons;
            buttons = (bool[])nextButtons.Clone();
            mousePosition = nextMousePosition;
            if (nextTouches != null)
            {
                touches = nextTouches;
                nextTouches = null;
            }
            else
            {
                touches = Array.FindAll(touches, t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled);
                for (int i = 0; i < touches.Length; i++)
                {
                    touches[i].phase = TouchPhase.Stationary;
                }
            }
        }

        internal static void Reset()
        {
            nextKeys.Clear();
            keys.Clear();
            lastKeys.Clear();
            Array.Clear(nextButtons, 0, 3);
            buttons = new bool[3];
            lastButtons = new bool[3];
            nextMousePosition = Vector3.zero;
            mousePosition = Vector3.zero;
            nextTouches = null;
            touches = new Touch[0];
        }

        public static bool GetKey(KeyCode key) { return keys.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key) && !lastKeys.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return !keys.Contains(key) && lastKeys.Contains(key); }
        public static bool GetMouseButton(int button) { return buttons[button]; }
        public static bool GetMouseButtonDown(int button) { return buttons[button] && !lastButtons[button]; }
        public static bool GetMouseButtonUp(int button) { return !buttons[button] && lastButtons[button]; }

        /// <summary>
        /// In screen pixels, (0,0) at the bottom left.
        /// </summary>
        public static Vector3 mousePosition { get; private set; }

        public static int touchCount { get { return touches.Length; } }

        public static Touch GetTouch(int index) { return touches[index]; }
    }

    public static class Screen
    {
        /// <summary>
        /// Unity reports the real window or display size; this stub always gives a fixed 1920 by
        /// 1080.
        /// </summary>
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }

    public static class Application
    {
        /// <summary>
        /// The UNITY_PERSISTENT_DATA_PATH environment variable, read on every call; ./PersistentData
        /// under the current directory without it. The folder is made if missing.
        /// </summary>
        public static string persistentDataPath
        {
            // Unity chooses a platform-specific folder for this and ignores environment variables.
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Directory.GetCurrentDirectory(), "PersistentData");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// Unity returns the bundle identifier from the player settings; this stub returns a fixed
        /// string.
        /// </summary>
        public static string identifier { get { return "com.example.archery"; } }
    }

    /// <summary>
    /// Kept in PlayerPrefs.json in the persistentDataPath, written on every change.
    /// </summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> values;

        private static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                {
                    Load();
                }
                return values;
            }
        }

        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        /// <summary>
        /// The file holds {"int":{..},"float":{..},"string":{..}}.
        /// </summary>
        internal static void Load()
        {
            values = new Dictionary<string, object>();
            if (!File.Exists(FilePath))
            {
                return;
            }
            JsonData data = JsonMapper.ToObject(File.ReadAllText(FilePath));
            foreach (string kind in data.Keys)
            {
                foreach (string key in data[kind].Keys)
                {
                    JsonData v = data[kind][key];
                    values[key] = kind == "int" ? (int)v : kind == "float" ? (float)(v.IsDouble ? (double)v : (int)v) : (object)(string)v;
                }
            }
        }

        /// <summary>
        /// Unity writes PlayerPrefs to disk on PlayerPrefs.Save or at quit, but this stub rewrites
        /// the whole file on every Set, DeleteKey and DeleteAll and has no public Save.
        /// </summary>
        private static void Save()
        {
            Dictionary<string, Dictionary<string, object>> data = new Dictionary<string, Dictionary<string, object>>
            {
                { "int", new Dictionary<string, object>() },
                { "float", new Dictionary<string, object>() },
                { "string", new Dictionary<string, object>() },
            };
            foreach (KeyValuePair<string, object> pair in values)
            {
                data[pair.Value is int ? "int" : pair.Value is float ? "float" : "string"][pair.Key] = pair.Value;
            }
            File.WriteAllText(FilePath, JsonMapper.ToJson(data));
        }

        private static void Set(string key, object value)
        {
            Values[key] = value;
            Save();
        }

        private static T Get<T>(string key, T defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetString(string key, string value) { Set(key, value); }

        public static void DeleteKey(string key)
        {
            Values.Remove(key);
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(string name)
        {
            this.name = name;
        }

        public string name { get; private set; }
    }

    public enum LoadSceneMode
    {
        Single,
        Additive,
    }

    public static class SceneManager
    {
        internal static Scene activeScene = new Scene(string.Empty);

        /// <summary>
        /// The host creates each scene's start object in a handler; handlers stay over Host.Reset.
        /// </summary>
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return activeScene; }

        /// <summary>
        /// Takes effect at the end of the frame (at once outside a frame): every root object that is
        /// not DontDestroyOnLoad is destroyed, then sceneLoaded runs.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            if (Host.InFrame)
            {
                Host.pendingScene = sceneName;
            }
            else
            {
                Load(sceneName);
            }
        }

        internal static void Load(string sceneName)
        {
            foreach (GameObject root in Host.Roots)
            {
                if (!root.dontDestroy)
                {
                    Host.DestroyNow(root);
                }
            }
            activeScene = new Scene(sceneName);
            if (sceneLoaded != null)
            {
                sceneLoaded(activeScene, LoadSceneMode.Single);
            }
        }
    }
}
