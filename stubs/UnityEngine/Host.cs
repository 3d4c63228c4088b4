// Part of the stand-in for the Unity engine; not Unity API. The host that the start and the tests
// use: it registers and loads scenes, runs frames (lifecycle messages, coroutines, plain physics,
// IMGUI), takes touches and a pending click, and reads back what the last frame drew.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>
        /// Every frame advances a fixed 0.02 s times timeScale, so 50 frames make one second; Unity
        /// measures the real time of each frame instead.
        /// </summary>
        public const float FrameTime = 0.02f;

        public static readonly List<GameObject> Objects = new List<GameObject>();
        /// <summary>What the last frame drew, a line a call, and where.</summary>
        public static readonly List<KeyValuePair<Rect, string>> Drawn = new List<KeyValuePair<Rect, string>>();
        /// <summary>A click in GUI coordinates, taken by the first GUI.Button that it lies in.</summary>
        public static Vector2? Click;
        public static string PendingScene;
        public static string PendingScreenshot;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public float until;
        }

        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static readonly HashSet<Tuple<GameObject, GameObject>> touching = new HashSet<Tuple<GameObject, GameObject>>();
        static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        public static void LoadScene(string name)
        {
            Objects.Clear();
            routines.Clear();
            started.Clear();
            touching.Clear();
            PendingScene = null;
            scenes[name]();
        }

        public static void Frame()
        {
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Drawn.Clear();
            List<MonoBehaviour> live = Objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour b in live)
                if (b.isActiveAndEnabled && started.Add(b)) Call(b, "Start");
            Physics();
            Send(live, "Update");
            foreach (Routine r in routines.ToList())
            {
                if (!r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (Time.time >= r.until && !Step(r)) routines.Remove(r);
            }
            Send(live, "LateUpdate");
            GUI.matrix = new Matrix4x4();
            GUI.color = Color.white;
            // OnGUI is sent once per frame here, whereas Unity sends it once for each GUI event,
            // at least a layout and a repaint pass per frame.
            Send(live, "OnGUI");
            Click = null;
            if (PendingScreenshot != null)
            {
                Directory.CreateDirectory(Application.persistentDataPath);
                // This stub writes the screenshot as an empty file, whereas Unity's screen capture
                // writes a PNG image.
                File.WriteAllBytes(Path.Combine(Application.persistentDataPath, PendingScreenshot), new byte[0]);
                PendingScreenshot = null;
            }
            if (PendingScene != null) LoadScene(PendingScene);
        }

        static void Send(List<MonoBehaviour> live, string message)
        {
            foreach (MonoBehaviour b in live)
                if (b.isActiveAndEnabled && started.Contains(b)) Call(b, message);
        }

        internal static void Draw(Rect position, string what) { Drawn.Add(new KeyValuePair<Rect, string>(position, what)); }

        /// <summary>Awake once, then OnEnable, for the scripts of an object and its children as they become active.</summary>
        internal static void Activated(Transform t)
        {
            if (!t.gameObject.activeInHierarchy) return;
            foreach (MonoBehaviour b in t.gameObject.components.OfType<MonoBehaviour>().ToList()) Wake(b);
            foreach (Transform child in t) Activated(child);
        }

        internal static void Wake(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (b.enabled) Call(b, "OnEnable");
        }

        /// <summary>Calls a script's message method, public or not, with or without the argument; a
        /// method that returns IEnumerator runs as a coroutine. False when the script has none.</summary>
        public static bool Call(MonoBehaviour b, string method, object arg = null)
        {
            MethodInfo m = Find(b.GetType(), method);
            if (m == null) return false;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { arg == null || ps[0].ParameterType.IsInstanceOfType(arg) ? arg : Convert.ChangeType(arg, ps[0].ParameterType) };
            object result;
            try
            {
                result = m.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
            if (result is IEnumerator) StartCoroutine(b, (IEnumerator)result);
            return true;
        }

        static MethodInfo Find(Type type, string method)
        {
            Tuple<Type, string> key = Tuple.Create(type, method);
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(m => m.Name == method && m.GetParameters().Length <= 1)
                    .OrderByDescending(m => m.GetParameters().Length).FirstOrDefault();
            return methods[key] = found;
        }

        /// <summary>Runs at once up to its first yield, as Unity does.</summary>
        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            Routine r = new Routine { owner = owner, steps = steps };
            if (Step(r)) routines.Add(r);
        }

        static bool Step(Routine r)
        {
            if (!r.steps.MoveNext()) return false;
            WaitForSeconds wait = r.steps.Current as WaitForSeconds;
            r.until = wait == null ? Time.time : Time.time + wait.seconds;
            return true;
        }

        /// <summary>Bodies move by their velocity; a box that starts to overlap another sends
        /// OnTriggerEnter (either a trigger) or OnCollisionEnter (both solid: the mover stops) to the
        /// scripts of both. Boxes are axis-aligned around the position; a pair needs a Rigidbody.</summary>
        static void Physics()
        {
            Dictionary<GameObject, Vector3> before = new Dictionary<GameObject, Vector3>();
            foreach (GameObject o in Objects.Where(o => o.activeInHierarchy && o.rigidbody).ToList())
            {
                before[o] = o.transform.position;
                o.transform.position += o.rigidbody.velocity * Time.deltaTime;
            }
            List<BoxCollider> boxes = Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<BoxCollider>()).Where(c => c && c.enabled).ToList();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider a = boxes[i], b = boxes[j];
                    if (Root(a.gameObject) == Root(b.gameObject) || (!a.rigidbody && !b.rigidbody)) continue;
                    Tuple<GameObject, GameObject> pair = Tuple.Create(a.gameObject, b.gameObject);
                    if (!Overlap(a, b)) touching.Remove(pair);
                    else if (touching.Add(pair)) Contact(a, b, pair, before);
                }
        }

        static void Contact(BoxCollider a, BoxCollider b, Tuple<GameObject, GameObject> pair, Dictionary<GameObject, Vector3> before)
        {
            if (a.isTrigger || b.isTrigger)
            {
                Message(a.gameObject, "OnTriggerEnter", b);
                Message(b.gameObject, "OnTriggerEnter", a);
                return;
            }
            GameObject mover = a.rigidbody ? a.gameObject : b.gameObject, other = mover == a.gameObject ? b.gameObject : a.gameObject;
            Vector3 relative = mover.rigidbody.velocity - (other.rigidbody ? other.rigidbody.velocity : Vector3.zero);
            mover.rigidbody.velocity = Vector3.zero;
            // Only one body is stopped and put back where it stood before this frame's move, the
            // first box's body when it has one, unlike Unity, whose physics engine resolves the
            // contact for both bodies.
            mover.transform.position = before[mover];
            touching.Remove(pair);
            Collision collision = new Collision { relativeVelocity = relative };
            Message(a.gameObject, "OnCollisionEnter", collision);
            Message(b.gameObject, "OnCollisionEnter", collision);
        }

        static void Message(GameObject o, string method, object arg)
        {
            foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList())
                if (b.isActiveAndEnabled) Call(b, method, arg);
        }

        static Transform Root(GameObject o)
        {
            Transform t = o.transform;
            while (t.parent != null) t = t.parent;
            return t;
        }

        static bool Overlap(BoxCollider a, BoxCollider b)
        {
            Vector3 d = a.transform.position - b.transform.position;
            Vector3 s = (a.size + b.size) / 2;
            // Overlap ignores rotation, testing boxes that are axis-aligned and centred on the
            // position, whereas Unity's box colliders turn with their object.
            return Math.Abs(d.x) < s.x && Math.Abs(d.y) < s.y && Math.Abs(d.z) < s.z;
        }
    }
}
