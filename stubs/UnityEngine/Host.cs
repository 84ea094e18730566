// Stand-in for Unity's player loop: the scene's roots, Awake/Start/Update/OnDestroy, coroutines,
// Invoke and game time. The host (example/, tests/) drives it with Frame and Run; each frame
// advances game time by one step of 1 / Application.targetFrameRate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Host
    {
        internal static List<GameObject> roots = new List<GameObject>();
        internal static List<Component> components = new List<Component>();
        static List<Routine> routines = new List<Routine>();
        static List<Timed> timed = new List<Timed>();
        internal static List<Task> downloads = new List<Task>();
        static int frame;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public string methodName;
            public object wait;
            public float resumeAt;
            public int yieldedFrame;
            public bool done;
        }

        class Timed
        {
            public Action action;
            public float at;
            public int postedFrame;
        }

        /// <summary>Runs the action on a later frame, once delaySeconds of game time have passed.</summary>
        public static void Post(Action action, float delaySeconds = 0f)
        {
            timed.Add(new Timed { action = action, at = Time.time + delaySeconds, postedFrame = frame });
        }

        /// <summary>The scene's root objects, in order.</summary>
        public static IEnumerable<GameObject> Roots { get { return roots.ToArray(); } }

        static float Step { get { return 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30); } }

        /// <summary>Runs frames for the given span of game time (at time scale 1).</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / Step - 0.001);
            for (int i = 0; i < frames; i++) Frame();
        }

        public static void Frame()
        {
            float step = Step;
            downloads.RemoveAll(t => t.IsCompleted);
            // A pending download ends within the frame, however slow the machine, so a run
            // doesn't depend on its speed (a request times out after 10 s).
            if (downloads.Count > 0) Task.WaitAll(downloads.ToArray());
            frame++;
            Time.realtimeSinceStartup += step;
            Time.deltaTime = step * Time.timeScale;
            Time.time += Time.deltaTime;

            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.started && Live(mb))
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            }
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb && mb.started && Live(mb)) Call(mb, "Update");

            foreach (Timed t in timed.ToArray())
            {
                if (t.postedFrame < frame && Time.time >= t.at)
                {
                    timed.Remove(t);
                    Guard(t.action);
                }
            }

            foreach (Routine r in routines.ToArray())
            {
                if (r.done || !Ready(r)) continue;
                Advance(r);
            }
            routines.RemoveAll(r => r.done);

            foreach (Component c in components.ToArray())
                if (c is Animation anim && anim.gameObject.activeInHierarchy) anim.Tick(Time.deltaTime);
        }

        static bool Live(MonoBehaviour mb)
        {
            return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;
        }

        static bool Ready(Routine r)
        {
            if (r.wait is WaitForSeconds) return Time.time >= r.resumeAt;
            if (r.wait is WWW www) return www.isDone;
            return r.yieldedFrame < frame;
        }

        static void Advance(Routine r)
        {
            bool more = false;
            Guard(() => more = r.body.MoveNext());
            if (!more)
            {
                r.done = true;
                return;
            }
            r.wait = r.body.Current;
            r.yieldedFrame = frame;
            if (r.wait is WaitForSeconds w) r.resumeAt = Time.time + w.seconds;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body, string methodName)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var r = new Routine { owner = owner, body = body, methodName = methodName };
            routines.Add(r);
            Advance(r);
            return new Coroutine();
        }

        internal static void StopCoroutines(MonoBehaviour owner, string methodName)
        {
            foreach (Routine r in routines)
                if (r.owner == owner && (methodName == null || r.methodName == methodName)) r.done = true;
        }

        internal static void AddInvoke(MonoBehaviour owner, string methodName, float time)
        {
            Post(() =>
            {
                if (!owner.destroyed) Call(owner, methodName);
            }, time);
        }

        /// <summary>Finds a method by name at any access level, through the base classes.</summary>
        internal static MethodInfo FindMethod(Type type, string name)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1) return m;
            }
            return null;
        }

        static void Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindMethod(mb.GetType(), name);
            if (m == null || m.GetParameters().Length > 0) return;
            Guard(() =>
            {
                if (m.Invoke(mb, null) is IEnumerator body) StartCoroutine(mb, body, null);
            });
        }

        /// <summary>What the scripts threw while the loop ran them; a test expects none.</summary>
        public static List<Exception> Errors = new List<Exception>();

        /// <summary>As in Unity, an exception in one script is logged and the loop goes on.</summary>
        static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Errors.Add(e);
                Debug.LogError(e);
            }
        }

        internal static void Awake(Component c)
        {
            if (c is MonoBehaviour mb && !mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
        }

        internal static void CallDestroy(Component c)
        {
            if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Call(mb, "OnDestroy");
        }

        /// <summary>An object and its subtree became active or inactive in the hierarchy.</summary>
        internal static void OnActiveChanged(GameObject root, bool active)
        {
            foreach (GameObject go in root.Tree())
            {
                if (go != root && !go.activeSelf) continue;
                if (go != root && go.transform.parent.gameObject.activeInHierarchy != active) continue;
                foreach (Component c in go.components.ToArray())
                {
                    if (active)
                    {
                        Awake(c);
                        if (c is Animation anim) anim.OnActivated();
                    }
                    else
                    {
                        if (c is MonoBehaviour mb) StopCoroutines(mb, null);
                        if (c is Animation anim) anim.Stop();
                    }
                }
            }
        }

        /// <summary>Clears the scene, the timers and the clock, for a new run in the same process.</summary>
        public static void Reset()
        {
            roots.Clear();
            components.Clear();
            routines.Clear();
            timed.Clear();
            downloads.Clear();
            Errors.Clear();
            frame = 0;
            Time.time = 0;
            Time.deltaTime = 0;
            Time.realtimeSinceStartup = 0;
            Time.timeScale = 1;
        }
    }

    public static class Time
    {
        public static float time;
        public static float deltaTime;
        public static float realtimeSinceStartup;
        public static float timeScale = 1;
    }

    public sealed class Coroutine { }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
}
