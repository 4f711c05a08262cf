// Stand-in for the game engine: its frame loop, messages, coroutines and scene loads. EngineHost is
// the host's side of it (not the engine's API): a start or a test registers scenes, runs frames of
// simulated time, sets the input and taps buttons through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static List<Repeating> invokes = new List<Repeating>();
        static List<Coroutine> coroutines = new List<Coroutine>();
        static Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static FrameScheduler scheduler = new FrameScheduler();
        static bool building;
        internal static int activeScene = -1;
        internal static AsyncOperation pendingLoad;
        internal static int pendingScene;
        static int frameCount;

        internal class Repeating { public MonoBehaviour owner; public string method; public float next, rate; }

        public static bool quitRequested { get; internal set; }

        public static void RegisterScene(int buildIndex, Action build) { scenes[buildIndex] = build; }

        /// <summary>Keeps a template out of the frame loop: only its clones take part.</summary>
        public static GameObject Prefab(GameObject template)
        {
            foreach (GameObject g in template.Tree()) { g.asset = true; objects.Remove(g); }
            return template;
        }

        /// <summary>Runs one frame of the given length in seconds, on the loop's own task scheduler.</summary>
        public static void Frame(float seconds)
        {
            Run(() => FrameBody(seconds));
        }

        /// <summary>Runs host code (a tap, a test's call) on the game's thread, then the continuations it queued.</summary>
        public static void Run(Action action)
        {
            var task = new Task(action);
            task.Start(scheduler);
            scheduler.Pump();
            if (task.IsFaulted) throw task.Exception.InnerException;
        }

        /// <summary>The active objects, each root followed by its children.</summary>
        public static GameObject[] ActiveObjects()
        {
            return objects.Where(g => g.transform.parent == null).SelectMany(g => g.Tree()).Where(g => g.activeInHierarchy && !g.destroyed).ToArray();
        }

        public static void Tap(Button button)
        {
            if (button.gameObject.activeInHierarchy && button.enabled && button.interactable)
                Run(() => button.onClick.Invoke());
        }

        /// <summary>Sends a message by name to every component of the object, as animation events do.</summary>
        internal static void Send(GameObject target, string message, params object[] args)
        {
            // A message that no component has a method for is passed over without a word; Unity
            // logs an error for an animation event with no receiver.
            foreach (Component c in target.components.ToArray()) Call(c, message, args);
        }

        static void FrameBody(float seconds)
        {
            frameCount++;
            Time.unscaledDeltaTime = seconds;
            Time.deltaTime = seconds * Time.timeScale;
            Time.realtimeSinceStartup += seconds;
            Time.time += Time.deltaTime;
            Input.BeginFrame();

            foreach (Behaviour b in Live())
                if (!b.started && b.enabled) { b.started = true; Call(b, "Start"); }
            if (Time.timeScale > 0)
            {
                // FixedUpdate runs once per frame whenever the time scale is above zero, unlike
                // Unity, which runs it on a fixed time step and so zero, one or several times in a
                // frame.
                foreach (Behaviour b in Live()) if (b.started && b.enabled) Call(b, "FixedUpdate");
                Physics.Triggers();
            }
            foreach (Behaviour b in Live()) if (b.started && b.enabled) Call(b, "Update");

            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.startFrame == frameCount) continue;
                if (c.done || !c.owner || !c.owner.gameObject.activeInHierarchy) { coroutines.Remove(c); continue; }
                if (c.waitUntil > Time.time || (c.operation != null && !c.operation.isDone)) continue;
                Step(c);
            }
            foreach (Repeating r in invokes.ToArray())
            {
                if (!r.owner) { invokes.Remove(r); continue; }
                if (Time.time >= r.next) { r.next += r.rate; Call(r.owner, r.method); }
            }
            foreach (Animator a in Live().OfType<Animator>().ToArray()) a.Advance(Time.deltaTime);

            DestroyQueued();
            if (pendingLoad != null) LoadPending();
            Input.EndFrame();
        }

        static IEnumerable<Behaviour> Live()
        {
            return objects.ToArray().Where(g => g.activeInHierarchy && !g.destroyed)
                .SelectMany(g => g.components.ToArray()).OfType<Behaviour>()
                .Where(b => b.awoken && !b.destroyed && b.gameObject.activeInHierarchy).ToArray();
        }

        static void DestroyQueued()
        {
            foreach (Object o in destroyQueue.ToArray())
            {
                GameObject go = o as GameObject;
                // A queued component is passed over, so destroying a component alone has no effect
                // in this stub, unlike Unity, which removes it at the end of the frame.
                if (go == null) continue;
                foreach (GameObject g in go.Tree().ToArray())
                {
                    foreach (Component c in g.components)
                    {
                        // Only OnDestroy is sent; Unity also sends OnDisable first to a component
                        // that was enabled.
                        if (c is Behaviour b && b.awoken) Call(c, "OnDestroy");
                        c.destroyed = true;
                    }
                    g.destroyed = true;
                    objects.Remove(g);
                }
                go.transform.SetParent(null);
            }
            destroyQueue.Clear();
        }

        static void LoadPending()
        {
            AsyncOperation op = pendingLoad;
            pendingLoad = null;
            foreach (GameObject g in objects.ToArray())
                if (g.transform.parent == null && !g.keptOnLoad) destroyQueue.Add(g);
            DestroyQueued();
            building = true;
            // The new scene is built at the end of the frame the load was asked in, and an index
            // no scene was registered under throws here, unlike Unity, which loads over later
            // frames and logs an error for a scene not in the build.
            scenes[pendingScene]();
            building = false;
            activeScene = pendingScene;
            foreach (GameObject g in objects.ToArray())
                if (g.transform.parent == null && !g.keptOnLoad) Activated(g);
            op.isDone = true;
        }

        internal static void Awaken(Component c)
        {
            if (building || !(c is Behaviour b) || b.awoken) return;
            b.awoken = true;
            Call(b, "Awake");
        }

        internal static void Activated(GameObject root)
        {
            if (building || root.asset) return;
            foreach (GameObject g in root.Tree().Where(g => g.activeInHierarchy).ToArray())
                foreach (Component c in g.components.ToArray())
                {
                    Awaken(c);
                    if (c is Animator a) a.Restart();
                }
        }

        internal static void Deactivated(GameObject g)
        {
            coroutines.RemoveAll(c => c.owner.gameObject == g);
            g.GetComponent<Animator>()?.Stop();
        }

        /// <summary>Points a clone's references to objects of the cloned tree at their clones.</summary>
        internal static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
                    else if (v is Object[] array && array.Any(e => e != null && map.ContainsKey(e)))
                    {
                        var copy = (Object[])array.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy[i] != null && map.TryGetValue(copy[i], out Object m)) copy[i] = m;
                        f.SetValue(c, copy);
                    }
                }
        }

        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        internal static void Call(Component c, string name, params object[] args)
        {
            var key = (c.GetType(), name, args.Length);
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = c.GetType(); m == null && t != null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
                methods[key] = m;
            }
            if (m == null) return;
            try { m.Invoke(c, args); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, startFrame = frameCount };
            c.stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            c.waitUntil = 0;
            c.operation = null;
            try
            {
                while (c.stack.Count > 0)
                {
                    IEnumerator top = c.stack.Peek();
                    if (!top.MoveNext()) { c.stack.Pop(); continue; }
                    object y = top.Current;
                    if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                    if (y is WaitForSeconds w) c.waitUntil = Time.time + w.seconds;
                    if (y is AsyncOperation op) c.operation = op;
                    // Any other yielded value, a Coroutine included, waits one frame; Unity waits
                    // for a yielded Coroutine to finish.
                    return;
                }
            }
            catch (Exception e) { Debug.LogError(e); }
            c.done = true;
        }

        /// <summary>Queues the game's task continuations and runs them between frames, on the loop's thread.</summary>
        class FrameScheduler : TaskScheduler
        {
            readonly Queue<Task> queue = new Queue<Task>();
            protected override void QueueTask(Task task) { lock (queue) queue.Enqueue(task); }
            protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued) { return false; }
            protected override IEnumerable<Task> GetScheduledTasks() { lock (queue) return queue.ToArray(); }

            public void Pump()
            {
                while (true)
                {
                    Task next;
                    lock (queue) { if (queue.Count == 0) return; next = queue.Dequeue(); }
                    TryExecuteTask(next);
                    if (next.IsFaulted && next.Exception != null) Debug.LogError(next.Exception.InnerException);
                }
            }
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal float waitUntil;
        internal AsyncOperation operation;
        internal bool done;
        internal int startFrame;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1f;
    }

    public enum KeyCode { None = 0, Escape = 27 }

    public enum TouchPhase { Began, Stationary }

    public struct Touch
    {
        public int fingerId;
        public TouchPhase phase;
    }

    public static class Input
    {
        static HashSet<KeyCode> keys = new HashSet<KeyCode>(), nextKeys = new HashSet<KeyCode>();
        static int touches, nextTouches;
        static bool held, nextOnUI;
        internal static bool touchOnUI;

        /// <summary>Host: the key goes down in the next frame.</summary>
        public static void PressKey(KeyCode key) { nextKeys.Add(key); }

        /// <summary>Host: one touch on the screen, or on a UI element, in the next frame; touches in
        /// frames one after another are one held finger.</summary>
        public static void TouchScreen(bool onUI = false) { nextTouches = 1; nextOnUI = onUI; }

        internal static void BeginFrame()
        {
            keys = nextKeys; nextKeys = new HashSet<KeyCode>();
            touches = nextTouches; nextTouches = 0;
            touchOnUI = nextOnUI; nextOnUI = false;
        }

        internal static void EndFrame() { keys.Clear(); held = touches > 0; touches = 0; }

        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
        public static int touchCount { get { return touches; } }
        /// <summary>
        /// The index is ignored and only Began or Stationary comes back, with finger id 0; Unity
        /// throws for an index out of range and also reports Moved, Ended and Canceled.
        /// </summary>
        public static Touch GetTouch(int index) { return new Touch { phase = held ? TouchPhase.Stationary : TouchPhase.Began }; }
    }

    public static class Application
    {
        static string dataPath;

        /// <summary>A per-user folder, made on first use; the host or a test may point it elsewhere.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (dataPath == null)
                    dataPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "TwinStickShooter");
                System.IO.Directory.CreateDirectory(dataPath);
                return dataPath;
            }
            // Settable here; in Unity this property is read-only.
            set { dataPath = value; }
        }

        /// <summary>
        /// Only raises the host's flag; Unity closes the player.
        /// </summary>
        public static void Quit() { EngineHost.quitRequested = true; }
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogWarning(object message) { Console.Error.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine(message); }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return new Scene { buildIndex = EngineHost.activeScene }; }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            // A second load asked for in the same frame replaces the first, unlike Unity, which
            // carries out both.
            EngineHost.pendingLoad = new AsyncOperation();
            EngineHost.pendingScene = sceneBuildIndex;
            return EngineHost.pendingLoad;
        }
    }
}
