// Stand-in for Unity's player loop (UnityEngine, UnityEngine.SceneManagement): scenes built by the
// start program, Awake, Start, FixedUpdate with physics, Update, coroutines and invokes in Unity's
// order, with a fixed frame length, scaled and unscaled time, and the mouse button.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float frameLength = 0.02f;
        /// <summary>The folder for PlayerPrefs and the Play Games stand-in; the GAME_DATA_DIR setting names it.</summary>
        public static string dataFolder = Environment.GetEnvironmentVariable("GAME_DATA_DIR") ?? "data";
        /// <summary>Builds each scene by its build index; the start program fills it.</summary>
        public static readonly List<Action> scenes = new List<Action>();
        public static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<GameObject> destroyed = new List<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static int activeScene, pendingScene = -1;
        static float fixedTime;

        internal class Invocation { public MonoBehaviour behaviour; public string method; public float due, rate; }
        internal class Coroutine { public MonoBehaviour behaviour; public IEnumerator routine; }

        /// <summary>Starts anew: no objects, time at zero, the prefs read again, then scene 0.</summary>
        public static void Start()
        {
            roots.Clear(); destroyed.Clear(); invokes.Clear(); coroutines.Clear();
            Time.time = Time.unscaledTime = fixedTime = 0f;
            Time.timeScale = 1f;
            PlayerPrefs.prefs = null;
            Load(0);
        }

        public static IEnumerable<GameObject> Walk(GameObject o, bool activeOnly)
        {
            if (activeOnly && !o.activeSelf) yield break;
            yield return o;
            foreach (Transform child in o.transform)
                foreach (GameObject g in Walk(child.gameObject, activeOnly)) yield return g;
        }

        /// <summary>The scene's active objects, parents before their children.</summary>
        public static List<GameObject> Active() { return roots.ToList().SelectMany(r => Walk(r, true)).ToList(); }

        /// <summary>
        /// Behaviours ignores a script's enabled flag, so a disabled script still gets Start,
        /// FixedUpdate and Update in this stub. Unity sends these only to enabled ones.
        /// </summary>
        static List<MonoBehaviour> Behaviours() { return Active().SelectMany(o => o.components).OfType<MonoBehaviour>().ToList(); }

        static bool Live(MonoBehaviour b) { return !b.gameObject.dead && b.gameObject.activeInHierarchy; }

        /// <summary>Calls a method of that name, of any access, as Unity sends a message; an exception is logged and play goes on.</summary>
        public static void Send(Component target, string method, params object[] args)
        {
            MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            try { m.Invoke(target, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + target.GetType().Name + "." + method); }
        }

        static void Awake()
        {
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.awoken)) { b.awoken = true; Send(b, "Awake"); }
        }

        public static void Frame()
        {
            Awake();
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.started && Live(b)))
            {
                b.started = true;
                Send(b, "Start");
                Send(b, "OnApplicationFocus", true);
            }
            Time.deltaTime = frameLength * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.unscaledTime += frameLength;
            for (; fixedTime + frameLength / 2 <= Time.time; fixedTime += frameLength)
            {
                foreach (MonoBehaviour b in Behaviours()) Send(b, "FixedUpdate");
                Physics2D.Step(frameLength);
            }
            foreach (MonoBehaviour b in Behaviours()) Send(b, "Update");
            RunCoroutines(false);
            foreach (Invocation i in invokes.ToList().Where(i => i.due <= Time.time && invokes.Contains(i)))
            {
                if (i.rate > 0) i.due += i.rate; else invokes.Remove(i);
                if (Live(i.behaviour)) Send(i.behaviour, i.method);
            }
            RunCoroutines(true);
            foreach (GameObject o in destroyed.ToList()) Remove(o);
            destroyed.Clear();
            if (pendingScene >= 0) Load(pendingScene);
        }

        static void RunCoroutines(bool endOfFrame)
        {
            coroutines.RemoveAll(c => c.behaviour.gameObject.dead);
            foreach (Coroutine c in coroutines.ToList())
            {
                // Only WaitForEndOfFrame and CustomYieldInstruction are waited on; any other
                // yielded value resumes next frame. Unity runs a yielded nested routine to its end
                // first. Also, a coroutine of an inactive object is only skipped here and resumes
                // when the object is active again, unlike Unity, which stops it on deactivation.
                object wait = c.routine.Current;
                if (!Live(c.behaviour) || (wait is WaitForEndOfFrame) != endOfFrame) continue;
                if (wait is CustomYieldInstruction y && y.keepWaiting) continue;
                if (!c.routine.MoveNext()) coroutines.Remove(c);
            }
        }

        static void Remove(GameObject o)
        {
            foreach (GameObject g in Walk(o, false)) g.dead = true;
            if (o.transform.parent != null) o.transform.SetParent(null);
            roots.Remove(o);
        }

        static void Load(int index)
        {
            pendingScene = -1;
            foreach (GameObject o in roots.Where(o => !o.keptOnLoad).ToList()) Remove(o);
            invokes.RemoveAll(i => i.behaviour.gameObject.dead);
            activeScene = index;
            scenes[index]();
            Awake();
        }
    }

    public static class Time
    {
        public static float time, deltaTime, unscaledTime, timeScale = 1f;
    }

    /// <summary>Mouse button 0 only, set by the start program frame by frame.</summary>
    public static class Input
    {
        public static bool held, down, up;

        public static bool GetMouseButton(int button) { return held; }
        public static bool GetMouseButtonDown(int button) { return down; }
        public static bool GetMouseButtonUp(int button) { return up; }
    }

    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    public class WaitForEndOfFrame { }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly float until;
        public WaitForSecondsRealtime(float time) { until = Time.unscaledTime + time; }
        public override bool keepWaiting { get { return Time.unscaledTime < until; } }
    }

    public class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return !predicate(); } }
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
        /// <summary>The load takes effect at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) { Engine.pendingScene = sceneBuildIndex; }

        public static Scene GetActiveScene() { return new Scene { buildIndex = Engine.activeScene }; }
    }
}
