// Stand-in for the Unity engine, not the engine: the loaded scene, the frame loop (Start,
// FixedUpdate at the timeScale-driven rate with velocity physics, Update, audio and particle
// clocks, destroys, scene loads), Time, Debug, Application and SceneManager.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>Host-side: the engine's frame loop. One frame is 0.02 s of real time.</summary>
    public static class Loop
    {
        /// <summary>
        /// Each frame is exactly 0.02 s, whereas Unity's frame time varies with the machine.
        /// </summary>
        internal const float Step = 0.02f;
        internal static readonly List<GameObject> Roots = new List<GameObject>();
        internal static readonly List<GameObject> Doomed = new List<GameObject>();
        internal static string SceneName, PendingLoad;
        static bool awake;
        static double fixedTime;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>True once a script has called Application.Quit.</summary>
        public static bool QuitCalled { get; internal set; }

        /// <summary>Starts the game on a scene at once, with time running at scale 1.</summary>
        public static void Load(string scene)
        {
            Time.timeScale = 1f;
            fixedTime = 0;
            QuitCalled = false;
            PendingLoad = null;
            LoadNow(scene);
        }

        static void LoadNow(string scene)
        {
            foreach (GameObject root in Roots.ToList())
                if (root.activeSelf) Activate(root, false);
            Roots.Clear();
            Doomed.Clear();
            awake = false;
            SceneManager.Builders[scene]();
            SceneName = scene;
            awake = true;
            foreach (GameObject root in Roots.ToList())
                if (root.activeSelf) Activate(root, true);
        }

        public static void Frame()
        {
            foreach (MonoBehaviour b in All<MonoBehaviour>()) Begin(b);
            fixedTime += Step * Time.timeScale;
            while (fixedTime >= Step - 1e-6)
            {
                fixedTime -= Step;
                Time.deltaTime = Step;
                Run("FixedUpdate");
                // Bodies move by velocity alone. Unlike Unity's 2D physics there is no gravity,
                // drag or collision here, so trigger messages come only from the host.
                foreach (Rigidbody2D body in All<Rigidbody2D>()) body.Move(Step);
            }
            Time.deltaTime = Step * Time.timeScale;
            Run("Update");
            foreach (AudioSource source in All<AudioSource>()) source.Advance(Step);
            foreach (ParticleSystem system in All<ParticleSystem>()) system.Advance(Time.deltaTime);
            foreach (GameObject go in Doomed.Distinct().ToList()) Remove(go);
            Doomed.Clear();
            if (PendingLoad != null)
            {
                string scene = PendingLoad;
                PendingLoad = null;
                LoadNow(scene);
            }
        }

        static void Run(string method)
        {
            foreach (MonoBehaviour b in All<MonoBehaviour>())
                if (b.enabled && b.gameObject.activeInHierarchy)
                {
                    Begin(b);
                    Call(b, method);
                }
        }

        static void Begin(MonoBehaviour b)
        {
            if (b.started || !b.enabled || !b.gameObject.activeInHierarchy) return;
            b.started = true;
            Call(b, "Start");
        }

        static void Remove(GameObject go)
        {
            if (!IsLive(go)) return;
            if (go.activeInHierarchy) Activate(go, false);
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            else Roots.Remove(go);
        }

        /// <summary>Runs Awake and OnEnable (on) or OnDisable down the active part of the tree.</summary>
        internal static void Activate(GameObject go, bool on)
        {
            foreach (Component c in go.components.ToList())
                if (on) c.Wake();
                else if (c.awoken && c.On) c.Enabled(false);
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.activeSelf) Activate(child.gameObject, on);
        }

        internal static bool IsLive(GameObject go)
        {
            while (go.transform.parent != null) go = go.transform.parent.gameObject;
            return awake && Roots.Contains(go);
        }

        /// <summary>The scene's objects that are active in the hierarchy, depth first.</summary>
        internal static IEnumerable<GameObject> Objects()
        {
            var stack = new Stack<GameObject>(Roots.AsEnumerable().Reverse());
            while (stack.Count > 0)
            {
                GameObject go = stack.Pop();
                if (!go.activeSelf) continue;
                yield return go;
                for (int i = go.transform.children.Count - 1; i >= 0; i--) stack.Push(go.transform.children[i].gameObject);
            }
        }

        internal static List<T> All<T>() => Objects().SelectMany(o => o.components.OfType<T>()).ToList();

        internal static void Call(object target, string name, object value = null)
        {
            if (!methods.TryGetValue((target.GetType(), name), out MethodInfo m))
                methods[(target.GetType(), name)] = m = target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            try
            {
                m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; } = Loop.Step;
        public static float timeScale { get; set; } = 1f;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        /// <summary>
        /// Unity's Quit closes the player; here it only sets QuitCalled, and frames keep running.
        /// </summary>
        public static void Quit() => Loop.QuitCalled = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal static readonly Dictionary<string, Action> Builders = new Dictionary<string, Action>();

        /// <summary>Host-side: what Unity loads from the scene file of that name.</summary>
        public static void Register(string name, Action build) => Builders[name] = build;

        /// <summary>Loads the scene at the end of the current frame.</summary>
        public static void LoadScene(string sceneName) => Loop.PendingLoad = sceneName;

        public static Scene GetActiveScene() => new Scene { name = Loop.SceneName };
    }
}
