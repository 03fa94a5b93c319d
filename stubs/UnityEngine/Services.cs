// Stand-in for the engine's services that the game calls: time, saved prefs, the application,
// sound volume, the back key, scenes, the UI's Slider and Text, and Android's Java bridge. There is
// no phone, browser or speaker here: what would reach them is printed, one line each.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    // Kept in memory for the run, across scene loads.
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> Values = new Dictionary<string, int>();
        public static int GetInt(string key) => Values.TryGetValue(key, out var value) ? value : 0;
        public static void SetInt(string key, int value) => Values[key] = value;
    }

    public static class Application
    {
        public static void OpenURL(string url) => Console.WriteLine("Opened URL: " + url);

        public static void Quit()
        {
            Console.WriteLine("The game quits.");
            Engine.Quitting = true;
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        // True during the one frame after the host releases the key.
        public static bool GetKeyUp(KeyCode key) => Engine.KeysUp.Contains(key);
    }

    // An android.content.Intent keeps its action, type and extras; the current activity prints the
    // intent that it is asked to start.
    public class AndroidJavaObject
    {
        static readonly Dictionary<string, string> statics = new Dictionary<string, string>
        {
            ["ACTION_SEND"] = "android.intent.action.SEND",
            ["EXTRA_SUBJECT"] = "android.intent.extra.SUBJECT",
            ["EXTRA_TEXT"] = "android.intent.extra.TEXT",
        };
        readonly string className;
        string action, type;
        readonly List<string> extras = new List<string>();

        public AndroidJavaObject(string className, params object[] args) => this.className = className;

        public T GetStatic<T>(string fieldName) => fieldName == "currentActivity"
            ? (T)(object)new AndroidJavaObject("android.app.Activity")
            : (T)(object)statics[fieldName];

        public T Call<T>(string methodName, params object[] args)
        {
            if (methodName == "setAction") action = (string)args[0];
            else if (methodName == "setType") type = (string)args[0];
            else if (methodName == "putExtra") extras.Add(args[0] + "=" + args[1]);
            else throw new NotSupportedException(className + "." + methodName);
            return (T)(object)this;
        }

        public void Call(string methodName, params object[] args)
        {
            if (methodName != "startActivity") throw new NotSupportedException(className + "." + methodName);
            var intent = (AndroidJavaObject)args[0];
            Console.WriteLine($"Started activity: {intent.action} {intent.type} {string.Join(" ", intent.extras)}");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; }
        public int buildIndex { get; }

        internal Scene(string name, int buildIndex)
        {
            this.name = name;
            this.buildIndex = buildIndex;
        }
    }

    // One scene is loaded at a time; a load takes effect at the end of the frame.
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
        public static void LoadScene(int sceneBuildIndex) => Engine.LoadScene(Engine.SceneName(sceneBuildIndex));
        public static Scene GetActiveScene() => Engine.Active;
        public static Scene GetSceneAt(int index) => Engine.Active;
    }
}

namespace UnityEngine.UI
{
    public class Slider : Behaviour { public float value; }
    public class Text : Behaviour { public string text; }
}
