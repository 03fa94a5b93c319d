// Stand-in for Unity's player loop, the part of the engine that drives the scripts: scenes, frames,
// messages (Awake, Start, Update, LateUpdate, OnDisable, found by exact name), coroutines,
// invokes and destruction. Not a Unity class: the host that builds the scenes calls it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal sealed class Job
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public string method;
            public double due;
            public float rate;
            public int frame;
        }

        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Job> Jobs = new List<Job>();
        internal static readonly HashSet<KeyCode> KeysUp = new HashSet<KeyCode>();
        internal static double Clock;
        internal static Scene Active;
        static readonly List<(GameObject obj, double at)> doomed = new List<(GameObject, double)>();
        static string[] scenes;
        static Action<string> build;
        static string pending;
        static bool loading;
        static int frame;

        public static bool Quitting { get; internal set; }

        /// <summary>Starts a new run: forgets all saved prefs and loads the first scene of the build order.</summary>
        public static void Begin(string[] sceneNames, Action<string> buildScene)
        {
            scenes = sceneNames;
            build = buildScene;
            PlayerPrefs.Values.Clear();
            Time.timeScale = 1;
            AudioListener.volume = 1;
            Quitting = false;
            Load(scenes[0]);
        }

        public static void ReleaseKey(KeyCode key) => KeysUp.Add(key);

        internal static void LoadScene(string name)
        {
            if (BuildIndex(name) < 0) throw new ArgumentException("Scene '" + name + "' is not in the build");
            pending = name;
        }

        internal static int BuildIndex(string name) => Array.IndexOf(scenes, name);
        internal static string SceneName(int buildIndex) => scenes[buildIndex];

        /// <summary>Runs one frame of the given seconds; true when a scene was loaded at its end.</summary>
        public static bool Frame(float seconds)
        {
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            // Kept to 0.1 ms, so that frames of 0.02 s add up to whole seconds.
            Clock = Math.Round(Clock + Time.deltaTime, 4);
            var scripts = Objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (var s in Live(scripts).Where(s => !s.started))
            {
                s.started = true;
                Call(s, "Start");
            }
            foreach (var s in Live(scripts)) Call(s, "Update");
            KeysUp.Clear();
            foreach (var job in Jobs.ToList())
                if (Jobs.Contains(job) && Clock >= job.due && job.frame < frame) Step(job);
            foreach (var s in Live(scripts)) Call(s, "LateUpdate");
            foreach (var d in doomed.Where(d => Clock >= d.at).ToList())
            {
                doomed.Remove(d);
                Remove(d.obj);
            }
            if (pending == null) return false;
            Load(pending);
            return true;
        }

        static IEnumerable<MonoBehaviour> Live(List<MonoBehaviour> scripts) =>
            scripts.Where(s => s && s.awake && s.enabled && s.gameObject.activeInHierarchy);

        internal static void Step(Job job)
        {
            if (job.routine == null)
            {
                Call(job.owner, job.method);
                if (job.rate > 0) job.due += job.rate;
                else Jobs.Remove(job);
                return;
            }
            if (!job.routine.MoveNext())
            {
                Jobs.Remove(job);
                return;
            }
            job.due = Clock + (job.routine.Current is WaitForSeconds wait ? wait.seconds : 0);
            job.frame = frame;
            if (!Jobs.Contains(job)) Jobs.Add(job);
        }

        internal static void Call(MonoBehaviour script, string methodName, params object[] args)
        {
            var method = script.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
            try
            {
                method?.Invoke(script, args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        static IEnumerable<GameObject> Tree(GameObject root) =>
            new[] { root }.Concat(root.transform.children.SelectMany(c => Tree(c.gameObject)));

        static List<MonoBehaviour> Running(GameObject root) =>
            Tree(root).Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        internal static void Wake(GameObject root)
        {
            if (loading) return;
            foreach (var s in Running(root).Where(s => !s.awake))
            {
                s.awake = true;
                Call(s, "Awake");
            }
        }

        internal static void SetActive(GameObject obj, bool value)
        {
            if (obj.activeSelf == value) return;
            var running = Running(obj);
            obj.activeSelf = value;
            // Switching on wakes scripts that are not yet awake but calls no OnEnable, whereas
            // Unity calls OnEnable on each enabled script every time its object becomes active.
            if (value) Wake(obj);
            else Stop(running);
        }

        // Scripts of an object that is switched off or destroyed lose their coroutines and invokes.
        static void Stop(List<MonoBehaviour> scripts)
        {
            Jobs.RemoveAll(j => scripts.Contains(j.owner));
            foreach (var s in scripts.Where(s => s.awake && s.enabled)) Call(s, "OnDisable");
        }

        internal static void Destroy(GameObject obj, float t) => doomed.Add((obj, Clock + t));

        static void Remove(GameObject obj)
        {
            if (!obj) return;
            // No OnDestroy is sent here, whereas Unity calls OnDestroy on each destroyed script
            // that had woken.
            Stop(Running(obj));
            foreach (var g in Tree(obj).ToList())
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
                Objects.Remove(g);
            }
            obj.transform.SetParent(null);
        }

        static void Load(string name)
        {
            foreach (var root in Objects.Where(g => g.transform.parent is null).ToList()) Remove(root);
            Jobs.Clear();
            doomed.Clear();
            pending = null;
            Active = new Scene(name, BuildIndex(name));
            Console.WriteLine("Scene: " + name);
            loading = true;
            build(name);
            loading = false;
            foreach (var root in Objects.Where(g => g.transform.parent is null).ToList()) Wake(root);
        }
    }
}
