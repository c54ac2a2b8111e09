// Stand-in for Unity's player loop and its services: frames of 0.02 s (Start, FixedUpdate,
// physics, mouse, Update, coroutines, Invoke, tweens, LateUpdate), scene loading, Time, Input,
// Application, Screen, PlayerPrefs kept in a file, Debug lines. Engine is what the example
// program drives in Unity's place.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Call
        {
            public MonoBehaviour target;
            public string method;
            public double due;
            public float repeat;

            public Call(MonoBehaviour target, string method, float delay, float repeat)
            {
                this.target = target;
                this.method = method;
                this.repeat = repeat;
                due = now + delay;
            }
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<Call> invokes = new List<Call>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        static List<Action> later = new List<Action>();
        static Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        internal static double now;
        internal static int frame;
        internal static int activeScene;
        internal static int pendingScene = -1;
        static bool building;
        static GameObject tapped;

        /// <summary>True once Application.Quit was called.</summary>
        public static bool quit { get; internal set; }

        public static IEnumerable<GameObject> Objects { get { return objects.FindAll(o => !o.destroyed); } }

        public static void Configure(int seed, string prefsFile, string version, int width, int height)
        {
            Random.InitState(seed);
            PlayerPrefs.Open(prefsFile);
            Application.version = version;
            Screen.width = width;
            Screen.height = height;
        }

        /// <summary>The builder that creates the objects of scene index.</summary>
        public static void AddScene(int index, Action build) { scenes[index] = build; }

        public static void Load(int index)
        {
            pendingScene = index;
            SwitchScene();
        }

        /// <summary>A key held down for the next frame.</summary>
        public static void Key(KeyCode key) { Input.key = key; }

        /// <summary>A tap on the object for the next frame: mouse down at its screen point and OnMouseDown.</summary>
        public static void Tap(GameObject target)
        {
            Vector3 point = target.transform.position;
            BoxCollider box = target.GetComponent<BoxCollider>();
            if (box != null) point = target.transform.TransformPoint(box.center);
            Input.mousePosition = Camera.main.WorldToScreenPoint(point);
            Input.mouseDown = true;
            tapped = target;
        }

        /// <summary>Runs the action at the next frame (outside services answer so, never at once).</summary>
        internal static void Later(Action action) { later.Add(action); }

        // Awake and OnEnable for every script that is active and not yet awake, in creation order.
        internal static void Wake()
        {
            if (building) return;
            for (int i = 0; i < behaviours.Count; i++)
            {
                MonoBehaviour b = behaviours[i];
                if (!b.awoken && !b.destroyed && b.gameObject.activeInHierarchy)
                {
                    b.awoken = true;
                    b.Send("Awake");
                    if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) b.Send("OnEnable");
                }
            }
        }

        static void Subtree(GameObject go, List<MonoBehaviour> found)
        {
            if (!go.m_Active) return;
            found.AddRange(go.GetComponents<MonoBehaviour>());
            foreach (Transform child in go.transform.children) Subtree(child.gameObject, found);
        }

        internal static void Activated(GameObject go)
        {
            if (building) return;
            var found = new List<MonoBehaviour>();
            Subtree(go, found);
            foreach (MonoBehaviour b in found)
            {
                if (b.awoken && b.enabled) b.Send("OnEnable");
            }
            Wake();
        }

        internal static void Deactivated(GameObject go)
        {
            var found = new List<MonoBehaviour>();
            Subtree(go, found);
            foreach (MonoBehaviour b in found)
            {
                if (b.awoken && b.enabled && !building) b.Send("OnDisable");
                coroutines.RemoveAll(c => c.owner == b);
            }
        }

        static bool Live(MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

        static void Each(string message)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.started && Live(b)) b.Send(message);
            }
        }

        /// <summary>One frame of 0.02 s.</summary>
        public static void Frame()
        {
            bool more = true;
            while (more)
            {
                more = false;
                foreach (MonoBehaviour b in behaviours.ToArray())
                {
                    if (b.awoken && !b.started && Live(b))
                    {
                        b.started = true;
                        more = true;
                        b.Send("Start");
                    }
                }
            }
            if (Time.timeScale > 0)
            {
                Each("FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
            }
            if (tapped)
            {
                foreach (MonoBehaviour b in tapped.GetComponents<MonoBehaviour>()) b.Send("OnMouseDown");
            }
            Each("Update");
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.owner.destroyed)
                {
                    coroutines.Remove(c);
                }
                else if (c.Ready())
                {
                    c.Resume();
                    if (c.done) coroutines.Remove(c);
                }
            }
            foreach (Call call in invokes.ToArray())
            {
                if (call.target.destroyed)
                {
                    invokes.Remove(call);
                }
                else if (invokes.Contains(call) && now + 1e-6 >= call.due)
                {
                    if (call.repeat > 0) call.due += call.repeat;
                    else invokes.Remove(call);
                    call.target.Send(call.method);
                }
            }
            Action[] answers = later.ToArray();
            later.Clear();
            foreach (Action a in answers) a();
            iTween.Step(Time.deltaTime);
            Each("LateUpdate");
            Input.key = KeyCode.None;
            Input.mouseDown = false;
            tapped = null;
            frame++;
            now += Time.deltaTime;
            behaviours.RemoveAll(b => b.destroyed);
            objects.RemoveAll(o => o.destroyed);
            if (pendingScene >= 0) SwitchScene();
        }

        // Destroys all but the objects kept by DontDestroyOnLoad, then builds the new scene.
        static void SwitchScene()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.destroyed && go.transform.parent == null && !go.keep) Object.Destroy(go);
            }
            objects.RemoveAll(o => o.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
            activeScene = pendingScene;
            pendingScene = -1;
            building = true;
            scenes[activeScene]();
            building = false;
            Wake();
        }
    }

    public class Coroutine
    {
        internal readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> routines = new Stack<IEnumerator>();
        Func<bool> ready;
        int yieldFrame;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            routines.Push(routine);
        }

        // Ready on a later frame than the one it waited in, once its wait is over.
        internal bool Ready() { return Engine.frame > yieldFrame && (ready == null || ready()); }

        internal void Resume()
        {
            while (routines.Count > 0)
            {
                IEnumerator top = routines.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogError(e.GetType().Name + ": " + e.Message);
                    break;
                }
                if (!more)
                {
                    routines.Pop();
                    continue;
                }
                object wait = top.Current;
                yieldFrame = Engine.frame;
                if (wait is IEnumerator)
                {
                    routines.Push((IEnumerator)wait);
                    continue;
                }
                if (wait is WaitForSeconds)
                {
                    double due = Engine.now + ((WaitForSeconds)wait).seconds;
                    ready = () => Engine.now + 1e-6 >= due;
                }
                else if (wait is WaitUntil)
                {
                    ready = ((WaitUntil)wait).predicate;
                }
                else if (wait is Coroutine)
                {
                    var other = (Coroutine)wait;
                    ready = () => other.done;
                }
                else
                {
                    ready = null;
                }
                return;
            }
            done = true;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitUntil
    {
        internal readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public const float fixedDeltaTime = 0.02f;
        public static float deltaTime { get { return fixedDeltaTime * timeScale; } }
    }

    public enum KeyCode { None, Escape }

    public static class Input
    {
        internal static KeyCode key;
        internal static bool mouseDown;

        public static Vector3 mousePosition { get; internal set; }
        public static bool GetKeyDown(KeyCode k) { return k != KeyCode.None && key == k; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
    }

    public static class Application
    {
        public static string version { get; internal set; } = "1.0";
        public static int targetFrameRate;
        public static void Quit() { Engine.quit = true; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1280;
        public static int height { get; internal set; } = 720;
        public static int sleepTimeout;
    }

    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static string path;
        static Store store = new Store();

        internal static void Open(string file)
        {
            path = file;
            store = File.Exists(file) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(file)) : new Store();
        }

        static void Save()
        {
            if (path != null) File.WriteAllText(path, JsonSerializer.Serialize(store));
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return store.ints.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            string value;
            return store.strings.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            store.strings.Remove(key);
            store.ints[key] = value;
            Save();
        }

        public static void SetString(string key, string value)
        {
            store.ints.Remove(key);
            store.strings[key] = value;
            Save();
        }

        public static void DeleteKey(string key)
        {
            store.ints.Remove(key);
            store.strings.Remove(key);
            Save();
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("error: " + message); }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class DynamicGI
    {
        public static void UpdateEnvironment() { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        // Takes effect at the end of the frame.
        public static void LoadScene(int sceneBuildIndex) { Engine.pendingScene = sceneBuildIndex; }
        public static Scene GetActiveScene() { return new Scene { buildIndex = Engine.activeScene }; }
    }
}
