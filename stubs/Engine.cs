// Stand-in for the Unity engine's player loop: not the engine. It keeps the live objects, copies
// and destroys them, plays 0.02 s frames (Start, FixedUpdate, clicks, Update, coroutines, destruction),
// sends the engine's messages by name and delivers key presses and mouse clicks.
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
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<GameObject> doomed = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static double now;
        static GameObject clicked;

        public static int frame { get; private set; }

        /// <summary>The live objects that have no parent, in the order they came.</summary>
        public static GameObject[] roots { get { return objects.Where(g => g.transform.parent == null).ToArray(); } }

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public double until;
            public bool endOfFrame;
        }

        /// <summary>An empty scene at time 0, with no prefabs, no ads and the system cursor.</summary>
        public static void Reset()
        {
            objects.Clear();
            doomed.Clear();
            routines.Clear();
            Resources.prefabs.Clear();
            frame = 0;
            now = 0;
            Time.timeScale = 1;
            Time.fixedTime = 0;
            Cursor.current = null;
            Advertisements.Advertisement.gameId = null;
        }

        /// <summary>Takes an object and its children out of the scene, to serve as a prefab.</summary>
        public static GameObject Prefab(GameObject root)
        {
            objects.Remove(root);
            foreach (Transform child in root.transform) {
                Prefab(child.gameObject);
            }
            return root;
        }

        internal static GameObject Instantiate(GameObject original)
        {
            var copies = new Dictionary<Object, Object>();
            GameObject copy = Copy(original, null, copies);
            copy.name = original.name + "(Clone)";
            // References that lead inside the copied hierarchy are pointed at the copies.
            foreach (Component c in copies.Values.OfType<MonoBehaviour>()) {
                for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType) {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                        if (f.GetValue(c) is Object o && copies.TryGetValue(o, out Object inside)) {
                            f.SetValue(c, inside);
                        }
                    }
                }
            }
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            copy.transform.position = original.transform.position;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.parent = parent;
            foreach (Component c in original.components.Skip(1)) {
                copies[c] = copy.Attach((Component)c.Clone());
            }
            foreach (Transform child in original.transform) {
                Copy(child.gameObject, copy.transform, copies);
            }
            return copy;
        }

        internal static void Destroy(GameObject obj) { doomed.Add(obj); }

        static void Remove(GameObject obj)
        {
            if (obj.destroyed) {
                return;
            }
            foreach (Transform child in obj.transform) {
                Remove(child.gameObject);
            }
            foreach (MonoBehaviour b in obj.GetComponents<MonoBehaviour>()) {
                Send(b, "OnDisable");
                Send(b, "OnDestroy");
            }
            obj.destroyed = true;
            obj.components.ForEach(c => c.destroyed = true);
            objects.Remove(obj);
        }

        /// <summary>Calls the method of that name, private ones and those of base classes included.
        /// False when the script has none; an exception is printed, as the engine logs it.</summary>
        public static bool Send(Component target, string message, params object[] args)
        {
            var key = (target.GetType(), message, args.Length);
            if (!methods.TryGetValue(key, out MethodInfo m)) {
                for (Type t = key.Item1; t != null && m == null; t = t.BaseType) {
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == message && x.GetParameters().Length == args.Length);
                }
                methods[key] = m;
            }
            if (m != null) {
                Guard(() => m.Invoke(target, args));
            }
            return m != null;
        }

        static void Guard(Action action)
        {
            try {
                action();
            } catch (Exception e) {
                if (e is TargetInvocationException) {
                    e = e.InnerException;
                }
                Console.WriteLine("exception: " + e.GetType().Name + ": " + e.Message);
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            if (Step(r)) {
                routines.Add(r);
            }
        }

        /// <summary>Runs a coroutine to its next yield and notes what it waits for.</summary>
        static bool Step(Routine r)
        {
            bool more = false;
            Guard(() => more = r.body.MoveNext());
            object wait = r.body.Current;
            r.frame = frame;
            r.endOfFrame = wait is WaitForEndOfFrame;
            r.until = now + (wait is WaitForSeconds w ? w.seconds : 0);
            return more;
        }

        static void Resume(Func<Routine, bool> due)
        {
            foreach (Routine r in routines.Where(due).ToList()) {
                if (r.owner.destroyed || !Step(r)) {
                    routines.Remove(r);
                }
            }
        }

        /// <summary>Plays one frame.</summary>
        public static void Frame()
        {
            frame++;
            Time.deltaTime = FrameTime * Time.timeScale;
            now += Time.deltaTime;
            List<MonoBehaviour> scripts = objects.SelectMany(g => g.GetComponents<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour b in scripts.Where(b => !b.started)) {
                b.started = true;
                Send(b, "Start");
            }
            if (Time.timeScale != 0) {
                Time.fixedTime += FrameTime;
                scripts.ForEach(b => Send(b, "FixedUpdate"));
            }
            // A click reaches the object's scripts only where its Collider2D or BoxCollider is enabled.
            if (clicked != null && clicked.GetComponents<Behaviour>().Any(c => (c is Collider2D || c is BoxCollider) && c.enabled)) {
                foreach (string message in new[] { "OnMouseDown", "OnMouseUp" }) {
                    foreach (MonoBehaviour b in clicked.GetComponents<MonoBehaviour>()) {
                        Send(b, message);
                    }
                }
            }
            clicked = null;
            scripts.ForEach(b => Send(b, "Update"));
            Resume(r => !r.endOfFrame && r.frame < frame && now >= r.until - 1e-6);
            Resume(r => r.endOfFrame);
            while (doomed.Count > 0) {
                GameObject obj = doomed[0];
                doomed.RemoveAt(0);
                Remove(obj);
                obj.transform.parent = null;
            }
            routines.RemoveAll(r => r.owner.destroyed);
            Input.pressed = null;
        }

        /// <summary>Presses a key for one frame.</summary>
        public static void Press(KeyCode key)
        {
            Input.pressed = key;
            Frame();
        }

        /// <summary>A mouse click on the first live object of that name, in one frame. False when no
        /// live object has that name.</summary>
        public static bool Click(string name)
        {
            clicked = GameObject.Find(name);
            if (clicked == null) {
                return false;
            }
            Frame();
            return true;
        }
    }
}
