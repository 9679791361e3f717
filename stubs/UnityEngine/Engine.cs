// Stand-in for the Unity engine's player loop. The host (the example, the tests) registers scenes,
// loads one and runs frames; the engine calls the scripts' messages by name, as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs the player loop that the host drives. Load removes every object, timer and coroutine,
    /// then builds a registered scene and wakes its scripts. Each Frame starts new scripts,
    /// advances time, steps physics, calls Update, fires due Invoke timers and resumes coroutines,
    /// then applies a pending scene load and removes queued objects.
    /// </summary>
    public static class Engine
    {
        internal class Timer { public MonoBehaviour owner; public string method; public double due; }
        internal class Routine { public MonoBehaviour owner; public IEnumerator body; public object wait; public int frame; public double until; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Timer> invokes = new List<Timer>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string pendingScene;
        internal static bool building;
        internal static double gameTime, realTime;
        static int frame;

        public static IEnumerable<GameObject> Objects { get { return objects; } }

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        // A prefab: an object kept out of the scene, to be copied by Instantiate.
        public static GameObject Prefab(string name)
        {
            var prefab = new GameObject(name);
            objects.Remove(prefab);
            return prefab;
        }

        // Starts afresh, as a new run of the game: every object goes, time and volume are reset, and
        // the named scene is built.
        public static void Load(string scene)
        {
            foreach (var o in objects.ToArray()) o.Remove();
            destroyQueue.Clear();
            invokes.Clear();
            routines.Clear();
            pendingScene = null;
            gameTime = realTime = 0;
            Time.timeScale = 1;
            AudioListener.volume = 1;
            Build(scene);
        }

        static void Build(string scene)
        {
            int first = objects.Count;
            building = true;
            try { scenes[scene](); }
            finally { building = false; }
            foreach (var o in objects.GetRange(first, objects.Count - first))
                foreach (var c in o.components.ToArray()) Awake(c);
        }

        // Input for the next frame.
        public static void PressKey(string name) { Input.keys.Add(name); }
        public static void AddTouch(Vector2 position, TouchPhase phase) { Input.touches.Add(new Touch { position = position, phase = phase }); }

        // One frame: 1/60 s of real time and timeScale/60 s of game time.
        public static void Frame()
        {
            foreach (var m in Scripts()) if (!m.started && Alive(m)) { m.started = true; Call(m, "Start"); }
            frame++;
            double dt = Time.timeScale / 60.0;
            gameTime += dt;
            realTime += 1 / 60.0;
            // Physics steps exactly once per frame with that frame's game time, unlike Unity,
            // which runs its fixed physics step zero or more times per frame.
            Physics2D.Step((float)dt);
            foreach (var m in Scripts()) if (m.started && Alive(m)) Call(m, "Update");
            foreach (var t in invokes.ToArray())
            {
                if (t.due > gameTime + 1e-6) continue;
                invokes.Remove(t);
                if (!t.owner.destroyed) Call(t.owner, t.method);
            }
            // Only null, WaitForSecondsRealtime and WaitForEndOfFrame yields ever resume here,
            // unlike Unity: a coroutine that yields anything else, such as WaitForSeconds or a
            // nested coroutine, never resumes.
            Resume(r => r.wait == null && r.frame < frame || r.wait is WaitForSecondsRealtime && r.until <= realTime + 1e-6);
            Input.keys.Clear();
            Input.touches.Clear();
            Resume(r => r.wait is WaitForEndOfFrame);
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                foreach (var o in objects.ToArray()) if (!o.kept) o.Remove();
                Build(scene);
            }
            while (destroyQueue.Count > 0)
            {
                var queue = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (var o in queue) o.Remove();
            }
        }

        public static void Frames(int count) { for (int i = 0; i < count; i++) Frame(); }

        static bool Alive(MonoBehaviour m) { return !m.destroyed && m.enabled && m.gameObject.activeInHierarchy; }

        static List<MonoBehaviour> Scripts() { return Live<MonoBehaviour>().ToList(); }

        internal static IEnumerable<T> Live<T>() where T : class
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>());
        }

        internal static void Awake(Component c)
        {
            if (c is MonoBehaviour m && !m.awoken && m.gameObject.activeInHierarchy)
            {
                m.awoken = true;
                Call(m, "Awake");
            }
        }

        // Sends a message to every script on the object, as the engine does for physics events.
        internal static void Send(GameObject target, string method, object arg)
        {
            if (target.destroyed) return;
            foreach (var m in target.components.OfType<MonoBehaviour>().ToArray()) Call(m, method, arg);
        }

        static void Call(MonoBehaviour m, string method, params object[] args)
        {
            var info = m.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info == null) return;
            try { info.Invoke(m, info.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
        }

        // Runs a coroutine to its next yield and notes what it waits for.
        internal static void Step(Routine r)
        {
            try { if (!r.body.MoveNext()) return; }
            catch (Exception e) { Debug.Log(e); return; }
            r.wait = r.body.Current;
            r.frame = frame;
            if (r.wait is WaitForSecondsRealtime w) r.until = realTime + w.seconds;
            routines.Add(r);
        }

        static void Resume(Func<Routine, bool> due)
        {
            foreach (var r in routines.ToArray())
            {
                if (!due(r)) continue;
                routines.Remove(r);
                if (!r.owner.destroyed && r.owner.gameObject.activeInHierarchy) Step(r);
            }
        }
    }
}
