// Stand-in for the Unity engine: the player loop that runs the scripts frame by frame, with time and input.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal static List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<GameObject> destroyed = new List<GameObject>();
        internal static string sceneToLoad;
        private static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

        public static void Start(string firstScene)
        {
            Time.time = 0f;
            Input.keysDown.Clear();
            Input.axes.Clear();
            Screen.Reset();
            PlayerPrefs.Load();
            Application.isPlaying = true;
            SceneManager.LoadScene(firstScene);
            EndOfFrame();
        }

        public static IEnumerable<GameObject> Objects()
        {
            return roots.SelectMany(Hierarchy);
        }

        public static IEnumerable<GameObject> Hierarchy(GameObject root)
        {
            return new[] { root }.Concat(root.transform.children.SelectMany(child => Hierarchy(child.gameObject)));
        }

        public static void Frame()
        {
            Time.time += Time.fixedDeltaTime;
            // Each Frame runs exactly one FixedUpdate, one physics step and one Update with a
            // fixed 0.02 s step, while Unity may run several or no FixedUpdates per rendered
            // frame.
            var active = new HashSet<GameObject>(Objects().Where(o => o.activeInHierarchy));
            var scripts = active.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();
            Call(scripts, "FixedUpdate");
            Physics.Simulate(active.Select(o => o.GetComponent<Rigidbody>()).Where(body => body != null));
            Call(scripts, "Update");
            foreach (var coroutine in coroutines.ToList())
            {
                if (!active.Contains(coroutine.owner.gameObject) || (Time.time >= coroutine.resumeTime && !coroutine.MoveNext()))
                {
                    coroutines.Remove(coroutine);
                }
            }
            Input.keysDown.Clear();
            EndOfFrame();
        }

        private static void Call(List<MonoBehaviour> scripts, string method)
        {
            foreach (var script in scripts.Where(s => s.enabled && s.gameObject.activeInHierarchy && started.Contains(s)))
            {
                Call(script, method);
            }
        }

        private static void Call(MonoBehaviour script, string method)
        {
            // Only Start, FixedUpdate and Update are ever sent; Awake, OnEnable, LateUpdate and
            // Unity's other messages are not.
            script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        private static void EndOfFrame()
        {
            foreach (var obj in destroyed)
            {
                obj.transform.parent = null;
                roots.Remove(obj);
            }
            destroyed.Clear();
            if (sceneToLoad != null)
            {
                roots = SceneManager.Build(sceneToLoad);
                sceneToLoad = null;
                coroutines.Clear();
                started.Clear();
            }
            var toStart = Objects().Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>());
            foreach (var script in toStart.Where(s => s.enabled && started.Add(s)).ToList())
            {
                Call(script, "Start");
            }
        }
    }

    public static class Time
    {
        public static float fixedDeltaTime => 0.02f;
        public static float deltaTime => fixedDeltaTime;
        public static float time { get; internal set; }
    }

    public enum KeyCode
    {
        E,
        Space,
        Escape
    }

    public static class Input
    {
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        public static float GetAxis(string axisName)
        {
            return axes.TryGetValue(axisName, out var value) ? value : 0f;
        }
    }
}
