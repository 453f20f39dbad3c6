// Stand-in for Unity's player loop (not Unity): the scene, the life cycle (Awake, Start,
// FixedUpdate, Update, OnDestroy), Invoke, coroutines, animators, deferred Destroy and scene
// loading, on a fixed step. host/ and the tests drive it: Start, register scenes, prefabs and
// assets, LoadScene, then Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float Step = 1f / 30f;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public float until;
            public bool end_of_frame;
        }

        internal static List<GameObject> roots = new List<GameObject>();
        static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();
        static Dictionary<string, Object> assets = new Dictionary<string, Object>();
        static List<(MonoBehaviour who, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        static List<(Object what, float due)> destroys = new List<(Object, float)>();
        static List<Routine> routines = new List<Routine>();
        static int building;
        static string next_scene;

        public static string scene;
        public static bool quit;
        public static float time;
        public static TextWriter Out = Console.Out;
        internal static bool mouse, mouse_down, mouse_up, escape;
        internal static System.Random random = new System.Random(0);

        /// <summary>A new run: an empty scene, time 0, PlayerPrefs kept in prefs_file.</summary>
        public static void Start(string prefs_file, TextWriter output)
        {
            roots = new List<GameObject>();
            scenes.Clear(); prefabs.Clear(); assets.Clear();
            invokes.Clear(); destroys.Clear(); routines.Clear();
            building = 0; next_scene = null; scene = null; quit = false; time = 0;
            mouse = mouse_down = mouse_up = escape = false;
            random = new System.Random(0);
            AudioListener.pause = false;
            Out = output;
            PlayerPrefs.Open(prefs_file);
        }

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }
        public static void RegisterPrefab(string path, Func<GameObject> build) { prefabs[path] = build; }
        public static void RegisterAsset(string path, Object asset) { asset.name = path; assets[path] = asset; }

        /// <summary>Builds every object of a scene first, then wakes them all.</summary>
        public static void LoadScene(string name)
        {
            foreach (var root in roots.ToArray()) DestroyNow(root);
            scene = name;
            building++;
            try { scenes[name](); }
            finally { building--; }
            foreach (var root in roots.ToArray()) Wake(root);
        }

        /// <summary>One frame; the player's input, if any, is handled after the Starts, as Unity's
        /// event system does.</summary>
        public static void Frame(Action input = null, bool down = false, bool held = false, bool up = false, bool esc = false)
        {
            mouse_down = down; mouse = held || down; mouse_up = up; escape = esc;
            var all = Active<Behaviour>();
            foreach (var b in all)
            {
                if (b is MonoBehaviour && Live(b) && !b.started)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            input?.Invoke();
            foreach (var b in all) if (b.started && Live(b)) Call(b, "FixedUpdate");
            foreach (var b in all) if (b.started && Live(b)) Call(b, "Update");
            foreach (var i in invokes.Where(i => i.due <= time + 1e-4f).ToList())
            {
                invokes.Remove(i);
                if (!i.who.destroyed) Call(i.who, i.method);
            }
            foreach (var r in routines.Where(r => !r.end_of_frame && r.until <= time + 1e-4f).ToList()) Resume(r);
            foreach (var a in Active<Animator>()) if (a.enabled) a.Advance(Step);
            foreach (var r in routines.Where(r => r.end_of_frame).ToList()) Resume(r);
            foreach (var d in destroys.Where(d => d.due <= time + 1e-4f).ToList())
            {
                destroys.Remove(d);
                DestroyNow(d.what);
            }
            if (next_scene != null)
            {
                string s = next_scene;
                next_scene = null;
                LoadScene(s);
            }
            time += Step;
        }

        internal static void LoadLater(string name) { next_scene = name; }

        static bool Live(Behaviour b) { return b.enabled && !b.destroyed && b.gameObject.activeInHierarchy; }

        /// <summary>Components of type T on active objects in the scene, in hierarchy order.</summary>
        internal static List<T> Active<T>()
        {
            var res = new List<T>();
            foreach (var root in roots.ToArray()) Collect(root.transform, res);
            return res;
        }

        static void Collect<T>(Transform t, List<T> res)
        {
            if (!t.gameObject.activeSelf || t.destroyed) return;
            foreach (var c in t.gameObject.components) if (c is T x) res.Add(x);
            foreach (var child in t.children.ToArray()) Collect(child, res);
        }

        /// <summary>Awake for every component of an active object not yet woken, children too.</summary>
        internal static void Wake(GameObject go)
        {
            if (building > 0 || !go.activeInHierarchy) return;
            foreach (var c in go.components.ToArray())
            {
                if (c is Behaviour b && !b.awoken)
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
            }
            foreach (var child in go.transform.children.ToArray()) if (child.gameObject.activeSelf) Wake(child.gameObject);
        }

        internal static Object Load(string path, Type type)
        {
            // Only a GameObject path with no registered prefab gives null here; Unity's
            // Resources.Load gives null for any path it cannot find.
            if (assets.TryGetValue(path, out var found) && type.IsInstanceOfType(found)) return found;
            if (type == typeof(GameObject))
            {
                if (!prefabs.ContainsKey(path)) return null;
                var prefab = Build(prefabs[path]);
                roots.Remove(prefab);
                prefab.prefab = path;
                assets[path] = prefab;
                return prefab;
            }
            // Art and sound the host did not register: a blank placeholder named by its path.
            var blank = (Object)Activator.CreateInstance(type);
            RegisterAsset(path, blank);
            return blank;
        }

        static GameObject Build(Func<GameObject> builder)
        {
            building++;
            try { return builder(); }
            finally { building--; }
        }

        /// <summary>A prefab's copy: its builder runs again, then the copy wakes where it lands.</summary>
        internal static GameObject Clone(GameObject original, Transform parent, Vector3? position)
        {
            var copy = Build(prefabs[original.prefab]);
            copy.name = original.name + "(Clone)";
            if (parent != null) copy.transform.parent = parent;
            if (position.HasValue) copy.transform.position = position.Value;
            Wake(copy);
            return copy;
        }

        internal static void Destroy(Object obj, float t)
        {
            if ((object)obj != null) destroys.Add((obj, time + t));
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is Component c)
            {
                Ending(c);
                c.gameObject.components.Remove(c);
                return;
            }
            var go = (GameObject)obj;
            foreach (var child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
            foreach (var comp in go.components.ToArray()) Ending(comp);
            go.destroyed = true;
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            else roots.Remove(go);
        }

        static void Ending(Component c)
        {
            if (c is Behaviour b && b.awoken) Call(b, "OnDestroy");
            c.destroyed = true;
        }

        internal static void Invoke(MonoBehaviour who, string method, float delay)
        {
            invokes.Add((who, method, time + delay));
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            var r = new Routine { owner = owner, steps = steps };
            routines.Add(r);
            Resume(r);
            return new Coroutine();
        }

        static void Resume(Routine r)
        {
            bool more = false;
            // Only destroying the owner ends a routine here, whereas Unity also stops a
            // MonoBehaviour's coroutines when its GameObject is deactivated.
            if (!r.owner.destroyed)
            {
                try { more = r.steps.MoveNext(); }
                catch (Exception e) { Console.Error.WriteLine(e); }
            }
            if (!more)
            {
                routines.Remove(r);
                return;
            }
            r.end_of_frame = r.steps.Current is WaitForEndOfFrame;
            r.until = r.steps.Current is WaitForSeconds w ? time + w.seconds : time + Step;
        }

        /// <summary>Calls a method by name on one component (private too), as Unity's messages do.</summary>
        internal static void Call(Component c, string method)
        {
            for (var type = c.GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType)
            {
                var m = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m == null) continue;
                try { m.Invoke(c, null); }
                catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
                return;
            }
        }

        /// <summary>Every component of the object that has the method gets the call (SendMessage).</summary>
        internal static void SendMessage(GameObject go, string method)
        {
            foreach (var c in go.components.ToArray()) if (c is MonoBehaviour) Call(c, method);
        }
    }
}
