// Stand-in for the Unity engine's player loop: frames, coroutines, time and destroys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The stand-in's own host calls (Unity has no public ones): run a frame, keep a prefab out of
    /// the scene, clear the scene.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(Object target, double due)> destroys = new List<(Object, double)>();
        static double clock;

        /// <summary>
        /// One frame of the given seconds: Awake once, Start once, Update, the coroutines,
        /// LateUpdate, then the destroys that are due.
        /// </summary>
        public static void RunFrame(float seconds)
        {
            // The frame's seconds are used without a cap, whereas Unity limits deltaTime to
            // Time.maximumDeltaTime, so long frames here advance time further than Unity would.
            Time.deltaTime = seconds * Time.timeScale;
            clock += Time.deltaTime;
            foreach (MonoBehaviour script in Scripts(false).Where(s => !s.awoken))
            {
                script.awoken = true;
                Call(script, "Awake", null);
            }
            foreach (MonoBehaviour script in Scripts(true).Where(s => !s.started))
            {
                script.started = true;
                Call(script, "Start", null);
            }
            foreach (MonoBehaviour script in Scripts(true)) { Call(script, "Update", null); }
            foreach (Routine routine in routines.ToArray())
            {
                if (routine.owner.destroyed || !routine.owner.gameObject.activeInHierarchy) { routines.Remove(routine); }
                else if (routine.Ready()) { routine.Advance(); }
            }
            foreach (MonoBehaviour script in Scripts(true)) { Call(script, "LateUpdate", null); }
            foreach (var entry in destroys.Where(d => d.due <= clock + 1e-6).ToArray())
            {
                destroys.Remove(entry);
                Remove(entry.target);
            }
        }

        /// <summary>Takes an object and its children out of the scene, to serve as a prefab.</summary>
        public static void MakePrefab(GameObject prefab)
        {
            objects.Remove(prefab);
            foreach (Transform child in prefab.transform.children) { MakePrefab(child.gameObject); }
        }

        /// <summary>Drops every object, coroutine and pending destroy, and resets time and the platform's state.</summary>
        public static void Clear()
        {
            objects.Clear();
            routines.Clear();
            destroys.Clear();
            clock = 0;
            Time.timeScale = 1f;
            Time.deltaTime = 0f;
            AudioListener.volume = 1f;
            Application.platform = RuntimePlatform.LinuxPlayer;
            Application.openedURL = null;
        }

        static List<MonoBehaviour> Scripts(bool enabledOnly)
        {
            return objects.ToArray().Where(o => o.activeInHierarchy)
                .SelectMany(o => o.components.OfType<MonoBehaviour>())
                .Where(s => !enabledOnly || (s.enabled && s.awoken)).ToList();
        }

        internal static void Call(Component target, string methodName, object value)
        {
            MethodInfo method = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length <= 1);
            if (method == null || target.destroyed) { return; }
            method.Invoke(target, method.GetParameters().Length == 1 ? new[] { value } : null);
        }

        internal static void Destroy(Object target, float t) { destroys.Add((target, clock + t)); }

        static void Remove(Object target)
        {
            target.destroyed = true;
            if (target is Component component)
            {
                component.gameObject.components.Remove(component);
                return;
            }
            var gameObject = (GameObject)target;
            objects.Remove(gameObject);
            gameObject.transform.SetParent(null, false);
            foreach (Component item in gameObject.components) { item.destroyed = true; }
            foreach (Transform child in gameObject.transform.children.ToArray()) { Remove(child.gameObject); }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            routine.Advance();
        }

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            object wait;
            double resumeAt;

            public void Advance()
            {
                if (!body.MoveNext())
                {
                    routines.Remove(this);
                    return;
                }
                wait = body.Current;
                if (wait is WaitForSeconds seconds) { resumeAt = clock + seconds.seconds; }
            }

            public bool Ready()
            {
                if (wait is WaitForSeconds) { return clock + 1e-6 >= resumeAt; }
                if (wait is WaitUntil until) { return until.predicate(); }
                return true;
            }
        }
    }

    public static class Time
    {
        /// <summary>The frame's seconds times timeScale.</summary>
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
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
}
