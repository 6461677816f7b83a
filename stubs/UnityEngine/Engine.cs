// Stand-in for the Unity engine's player loop (not Unity's code): the program that hosts the game
// gives the scenes, loads them and runs the frames; everything a player would see or hear outside
// the screen is printed, one line each, and kept in Log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 0.02f;
        /// <summary>Scene builders by build index; each creates and wires its objects.</summary>
        public static readonly List<Action> Scenes = new List<Action>();
        public static readonly List<string> Log = new List<string>();
        public static bool QuitRequested;

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<MonoBehaviour> toStart = new List<MonoBehaviour>();
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static int frame, stamp, sceneToLoad = -1;
        internal static double time, realTime;
        static bool loading;

        public static void Print(string line)
        {
            Log.Add(line);
            Console.WriteLine(line);
        }

        /// <summary>Runs a script callback; an exception is printed, as Unity's console does, and the game goes on.</summary>
        public static void Run(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Print("[Exception] " + e.GetType().Name + ": " + e.Message);
            }
        }

        /// <summary>Root objects of the loaded scene and those kept with DontDestroyOnLoad.</summary>
        public static IEnumerable<GameObject> Roots => roots.ToArray();

        /// <summary>Makes a built object a prefab: out of the scene, it never runs and is not found.</summary>
        public static GameObject Prefab(GameObject go)
        {
            go.asset = true;
            roots.Remove(go);
            return go;
        }

        public static void PressKey(KeyCode key) => keys.Add(key);
        internal static bool KeyUp(KeyCode key) => keys.Contains(key);

        /// <summary>Empties the world: every object, coroutine, tween, saved value and printed line.</summary>
        public static void Reset()
        {
            foreach (var go in roots.ToArray()) Object.Destroy(go);
            routines.Clear(); toStart.Clear(); keys.Clear(); Log.Clear();
            DG.Tweening.Tween.running.Clear();
            PlayerPrefs.values.Clear();
            Advertisements.Advertisement.ready = null;
            frame = stamp = 0; time = realTime = 0; sceneToLoad = -1;
            Time.timeScale = 1; QuitRequested = false;
        }

        /// <summary>Loads scene 0 and runs its first frame.</summary>
        public static void Start()
        {
            Load(0);
            Frame();
        }

        internal static void Load(int index)
        {
            foreach (var go in roots.Where(go => !go.kept).ToArray()) Object.Destroy(go);
            loading = true;
            try { Scenes[index](); }
            finally { loading = false; }
            Print("[Scene] loaded " + index);
            foreach (var go in roots.ToArray()) Wake(go);
        }

        public static void Wait(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameTime); i > 0 && !QuitRequested; i--) Frame();
        }

        public static void Frame()
        {
            frame++;
            stamp = frame * 2;
            time += FrameTime * Time.timeScale;
            realTime += FrameTime;
            foreach (var mb in toStart.ToArray())
            {
                if (mb == null) toStart.Remove(mb);
                else if (mb.gameObject.activeInHierarchy && mb.enabled)
                {
                    toStart.Remove(mb);
                    mb.started = true;
                    Call(mb, "Start");
                }
            }
            foreach (var mb in Objects(roots).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToArray())
                if (mb.started && mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, "Update");
            Resume(false);
            DG.Tweening.Tween.UpdateAll(Time.deltaTime);
            stamp++;
            Resume(true);
            if (sceneToLoad >= 0)
            {
                int index = sceneToLoad;
                sceneToLoad = -1;
                Load(index);
            }
            keys.Clear();
        }

        static void Resume(bool endOfFrame)
        {
            foreach (var r in routines.ToArray())
            {
                if (r.done || r.owner == null || !r.owner.gameObject.activeInHierarchy) { routines.Remove(r); continue; }
                bool due = r.at < stamp && (r.wait is WaitForEndOfFrame ? endOfFrame
                    : !endOfFrame && (!(r.wait is WaitForSeconds) || time >= r.until - 1e-4));
                if (due) Step(r);
            }
        }

        internal static void Step(Coroutine r)
        {
            bool more = false;
            Run(() => more = r.it.MoveNext());
            if (!more) r.done = true;
            if (r.done) { routines.Remove(r); return; }
            r.wait = r.it.Current;
            r.at = stamp;
            if (r.wait is WaitForSeconds w) r.until = time + w.seconds;
            if (!routines.Contains(r)) routines.Add(r);
        }

        /// <summary>Active scene objects, depth first.</summary>
        internal static IEnumerable<GameObject> Objects(IEnumerable<GameObject> from) =>
            from.Where(go => go.activeInHierarchy).SelectMany(go =>
                new[] { go }.Concat(Objects(go.transform.children.Select(t => t.gameObject).ToArray())));

        static void Call(Component c, string name)
        {
            var key = (c.GetType(), name);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = c.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            if (m != null) Run(() => m.Invoke(c, null));
        }

        /// <summary>Awake for every component of an object that is now active in the scene; Start waits for the next frame.</summary>
        internal static void Wake(GameObject go)
        {
            if (loading || !go.activeInHierarchy) return;
            foreach (var c in go.components.ToArray())
            {
                if (go.dead) return;
                if (!(c is MonoBehaviour mb) || mb.awake) continue;
                mb.awake = true;
                Call(mb, "Awake");
                toStart.Add(mb);
            }
            foreach (var t in go.transform.children.ToArray()) Wake(t.gameObject);
        }

        /// <summary>OnDisable and the end of coroutines for an object that leaves the active scene.</summary>
        internal static void Disable(GameObject go)
        {
            foreach (var mb in go.components.OfType<MonoBehaviour>().Where(mb => mb.awake).ToArray())
            {
                mb.StopAllCoroutines();
                if (mb.enabled) Call(mb, "OnDisable");
            }
            foreach (var t in go.transform.children.ToArray())
                if (t.gameObject.active) Disable(t.gameObject);
        }
    }

    public sealed class Coroutine
    {
        internal IEnumerator it;
        internal MonoBehaviour owner;
        internal object wait;
        internal double until;
        internal int at;
        internal bool done;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame { }
}
