// Stand-in for the Unity engine's player loop, driven by the host (example/ or the tests): scenes
// by build index and name, frames of 0.02 s, the lifecycle messages, coroutines, destroys and the
// input of taps, drags and keys. No rendering, no sound, no physics solving.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Routine
        {
            public string name;
            public IEnumerator body;
            public double resumeAt;
        }

        public static readonly List<GameObject> Objects = new List<GameObject>();
        // Raised before a loaded scene is replaced.
        public static event Action Unloading;
        internal static readonly List<Object> destroys = new List<Object>();
        internal static bool loading;
        internal static string pending;
        internal static int level;
        internal static string levelName;
        static readonly List<string> scenes = new List<string>();
        static readonly List<Action> builders = new List<Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static void AddScene(string name, Action build)
        {
            scenes.Add(name);
            builders.Add(build);
        }

        internal static string SceneName(int index) => scenes[index];

        // A prefab is an object outside the scene: never updated, never found.
        public static GameObject Prefab(string name) => new GameObject(name, true);

        // Every object is destroyed, then the scene is built anew.
        public static void Load(string name)
        {
            if (levelName != null)
                Unloading?.Invoke();
            foreach (GameObject go in Objects.ToArray())
                if (go.activeInHierarchy)
                    Activated(go, false);
            foreach (GameObject go in Objects)
                go.destroyed = true;
            Objects.Clear();
            destroys.Clear();
            level = scenes.IndexOf(name);
            levelName = name;
            loading = true;
            try { builders[level](); }
            finally { loading = false; }
            foreach (GameObject go in Objects.ToArray())
                if (go.activeInHierarchy)
                    Activated(go, true);
        }

        public static void Frame()
        {
            Time.deltaTime = 0.02f * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.unscaledDeltaTime = 0.02f;
            foreach (MonoBehaviour mb in Behaviours())
                if (!mb.started && Live(mb))
                {
                    mb.started = true;
                    Call(mb, "Start", null);
                }
            // Each frame here is a fixed 0.02 s of unscaled time, and FixedUpdate runs once per
            // frame unless time is stopped. In Unity, frame length varies and FixedUpdate may run
            // zero or several times in one frame.
            if (Time.timeScale != 0)
                Each("FixedUpdate");
            Each("Update");
            foreach (MonoBehaviour mb in Behaviours())
                foreach (Routine r in mb.routines.ToArray())
                    if (Live(mb) && mb.routines.Contains(r) && Time.time >= r.resumeAt - 1e-4 && !Step(r))
                        mb.routines.Remove(r);
            foreach (Object obj in destroys.ToArray())
                Remove(obj);
            destroys.Clear();
            Input.Clear();
            if (pending != null)
            {
                string name = pending;
                pending = null;
                Load(name);
            }
        }

        public static void Wait(float seconds)
        {
            for (long frames = (long)Math.Round(seconds / 0.02f); frames > 0; frames--)
                Frame();
        }

        // A tap sends OnMouseDown, then OnMouseUp, to the touched object.
        public static void Tap(GameObject go)
        {
            go.SendMessage("OnMouseDown");
            Frame();
            go.SendMessage("OnMouseUp");
            Frame();
        }

        // Button 0 down at one world point, moved to the other, and up there.
        public static void Drag(Vector3 from, Vector3 to)
        {
            Input.mousePosition = Camera.main.WorldToScreenPoint(from);
            Input.down = Input.held = true;
            Frame();
            Input.mousePosition = Camera.main.WorldToScreenPoint(to);
            Input.held = true;
            Frame();
            Input.up = true;
            Frame();
        }

        public static void Key(KeyCode key)
        {
            Input.key = key;
            Frame();
        }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in Objects)
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is MonoBehaviour mb)
                            list.Add(mb);
            return list;
        }

        /// <summary>
        /// Only the object's active state counts here, not the behaviour's own enabled flag; Unity
        /// skips Update on a behaviour that is disabled.
        /// </summary>
        static bool Live(MonoBehaviour mb) => mb.gameObject.components.Contains(mb) && mb.gameObject.activeInHierarchy;

        static void Each(string message)
        {
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.started && Live(mb))
                    Call(mb, message, null);
        }

        // Runs a coroutine to its next yield; false once it has ended.
        internal static bool Step(Routine r)
        {
            if (!r.body.MoveNext())
                return false;
            // Every yielded value except WaitForSeconds resumes on the next frame here, whereas
            // Unity waits on a yielded coroutine until that one finishes.
            r.resumeAt = Time.time + (r.body.Current is WaitForSeconds wait ? wait.seconds : 0);
            return true;
        }

        internal static void Enable(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake", null);
            }
            Call(mb, "OnEnable", null);
        }

        internal static void Activated(GameObject go, bool active)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb)
                {
                    if (active)
                        Enable(mb);
                    else
                        Call(mb, "OnDisable", null);
                }
        }

        static void Remove(Object obj)
        {
            if (obj is GameObject go)
            {
                if (go.destroyed)
                    return;
                List<GameObject> tree = new List<GameObject>();
                go.transform.Collect(tree);
                foreach (GameObject gone in tree.FindAll(g => g.activeInHierarchy))
                    Activated(gone, false);
                foreach (GameObject gone in tree)
                {
                    gone.destroyed = true;
                    Objects.Remove(gone);
                }
                go.transform.parent = null;
            }
            else if (obj is Component c && c.gameObject.components.Remove(c) && c is MonoBehaviour mb && c.gameObject.activeInHierarchy)
                Call(mb, "OnDisable", null);
        }

        // Finds a method by name, public or private, and calls it with the argument it takes.
        internal static object Call(object target, string name, object arg)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo method))
            {
                for (Type t = type; method == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly), m => m.Name == name);
                methods[(type, name)] = method;
            }
            if (method == null)
                return null;
            try
            {
                return method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                // Exceptions from a script escape Frame and stop the rest of it; Unity logs them
                // and carries on with the other scripts.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }
    }
}
