// Stand-in for the Unity engine: the player loop (scene loading, the script lifecycle, frames,
// Invoke, trigger physics, navigation) and the host side that the example and the tests drive.
// Not the engine; see README.md.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        public const float FrameTime = 0.02f;

        internal class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public double time;
            public float rate;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static bool building;
        internal static string pendingScene;
        internal static float realTime;
        // Scaled time kept in double, so that frames add up to the delays that Invoke was given.
        static double clock;

        public static string Scene { get; private set; }

        /// <summary>Scene loads so far, reloads of the same scene included.</summary>
        public static int Loads { get; private set; }

        public static void Register(string scene, Action builder) { scenes[scene] = builder; }

        /// <summary>
        /// Destroys every object, persistent ones too, clears time and loads PlayerPrefs from the
        /// given file (none: empty prefs held in memory only).
        /// </summary>
        public static void Reset(string prefsFile)
        {
            foreach (GameObject go in objects.ToArray())
                Remove(go);
            invokes.Clear();
            touching.Clear();
            pendingScene = null;
            Time.timeScale = 1f;
            Time.time = realTime = 0f;
            clock = 0;
            PlayerPrefs.Load(prefsFile);
        }

        /// <summary>
        /// Destroys every object not kept by DontDestroyOnLoad, builds the scene, then wakes what it
        /// made.
        /// </summary>
        public static void Load(string scene)
        {
            foreach (GameObject go in objects.Where(g => g.transform.parentT == null && !g.persistent).ToArray())
                Remove(go);
            Scene = scene;
            Loads++;
            int kept = objects.Count;
            building = true;
            try { scenes[scene](); }
            finally { building = false; }
            foreach (GameObject go in objects.Skip(kept).Where(g => g.transform.parentT == null).ToArray())
                Wake(go);
        }

        /// <summary>Takes a built object out of the scene, as a prefab asset that Instantiate copies.</summary>
        public static GameObject Prefab(GameObject go)
        {
            foreach (Transform t in Tree(go.transform))
            {
                t.gameObject.asset = true;
                objects.Remove(t.gameObject);
            }
            return go;
        }

        /// <summary>An object by name, active ones first, inactive ones included; else the first active one with that tag.</summary>
        public static GameObject Find(string name)
        {
            return objects.OrderBy(g => !g.activeInHierarchy).FirstOrDefault(g => g.name == name) ?? GameObject.FindGameObjectWithTag(name);
        }

        /// <summary>Sets a serialized field, private ones included, as the engine's serializer does.</summary>
        public static void Set(Component target, string field, object value)
        {
            FieldInfo f = Object.Fields(target.GetType()).FirstOrDefault(x => x.Name == field);
            if (f == null)
                throw new MissingFieldException(target.GetType().Name, field);
            f.SetValue(target, value);
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--)
                Step();
        }

        /// <summary>One frame: Start, FixedUpdate, the physics step, Update, navigation, due Invokes, then a pending scene load.</summary>
        public static void Step()
        {
            realTime += FrameTime;
            Time.deltaTime = FrameTime * Time.timeScale;
            clock += (double)FrameTime * Time.timeScale;
            Time.time = (float)clock;
            foreach (MonoBehaviour b in Running())
                StartIfNeeded(b);
            foreach (MonoBehaviour b in Running())
                if (b.started && IsRunning(b))
                    Call(b, "FixedUpdate");
            Physics();
            foreach (MonoBehaviour b in Running())
            {
                StartIfNeeded(b);
                if (IsRunning(b))
                    Call(b, "Update");
            }
            foreach (AI.NavMeshAgent agent in Running<AI.NavMeshAgent>())
                agent.Move(Time.deltaTime);
            RunInvokes();
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                Load(scene);
            }
        }

        static IEnumerable<T> Running<T>() where T : Behaviour
        {
            return Object.FindObjectsOfType<T>().Where(b => b.enabled).ToArray();
        }

        static IEnumerable<MonoBehaviour> Running() { return Running<MonoBehaviour>(); }

        static bool IsRunning(Behaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

        static void StartIfNeeded(MonoBehaviour b)
        {
            if (!b.started && b.awoken && IsRunning(b))
            {
                b.started = true;
                Call(b, "Start");
            }
        }

        static IEnumerable<Transform> Tree(Transform t)
        {
            return new[] { t }.Concat(t.children.ToArray().SelectMany(Tree));
        }

        internal static void Remove(GameObject root)
        {
            foreach (Transform t in Tree(root.transform))
            {
                t.gameObject.destroyed = true;
                foreach (Component c in t.gameObject.components)
                    c.destroyed = true;
                objects.Remove(t.gameObject);
            }
        }

        /// <summary>
        /// Awake (once) then OnEnable for the scripts under an object that has become active; held
        /// back while a scene is being built and for prefab assets.
        /// </summary>
        internal static void Wake(GameObject go)
        {
            if (!building && !go.asset && go.activeInHierarchy)
                foreach (Transform t in Tree(go.transform).Where(t => t.gameObject.activeInHierarchy))
                    foreach (Component c in t.gameObject.components.ToArray())
                        Wake(c);
        }

        internal static void Wake(Component c)
        {
            if (building || c.gameObject.asset)
                return;
            if (!c.awoken)
            {
                c.awoken = true;
                Call(c, "Awake");
            }
            if (c is Behaviour b && b.enabled)
                Call(c, "OnEnable");
        }

        /// <summary>
        /// Calls a script's method by name, public or not, with the argument where it takes one;
        /// false when the script has no such method.
        /// </summary>
        internal static bool Call(Component c, string name, object arg = null)
        {
            if (!(c is MonoBehaviour) || c.destroyed)
                return false;
            Type type = c.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo[] found))
            {
                var list = new List<MethodInfo>();
                for (Type t = type; t != typeof(MonoBehaviour); t = t.BaseType)
                    list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && m.GetParameters().Length <= 1 && list.All(o => o.GetBaseDefinition() != m.GetBaseDefinition())));
                methods[(type, name)] = found = list.ToArray();
            }
            MethodInfo method = found.FirstOrDefault(m => m.GetParameters().Length == (arg == null ? 0 : 1)) ?? found.FirstOrDefault();
            if (method == null)
                return false;
            ParameterInfo[] ps = method.GetParameters();
            object[] args = ps.Length == 0 ? null
                : new[] { arg == null || ps[0].ParameterType.IsInstanceOfType(arg) ? arg : Convert.ChangeType(arg, ps[0].ParameterType) };
            try
            {
                method.Invoke(c, args);
            }
            catch (TargetInvocationException e)
            {
                // As the engine does, an exception in a script is logged and the frame goes on.
                Debug.LogError(e.InnerException);
            }
            return true;
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float delay, float rate)
        {
            invokes.Add(new Invocation { target = target, method = method, time = clock + delay, rate = rate });
        }

        static void RunInvokes()
        {
            Invocation next;
            while ((next = invokes.Where(i => i.time <= clock + 1e-5).OrderBy(i => i.time).FirstOrDefault()) != null)
            {
                if (next.rate > 0)
                    next.time += next.rate;
                else
                    invokes.Remove(next);
                if (next.target.destroyed)
                    invokes.Remove(next);
                else
                    Call(next.target, next.method);
            }
        }

        /// <summary>
        /// Where a trigger overlaps another collider (world boxes) and either side has a Rigidbody on
        /// its object or a parent, both sides get OnTriggerEnter once, OnTriggerStay while they
        /// overlap and OnTriggerExit after.
        /// </summary>
        static void Physics()
        {
            Collider[] cs = Object.FindObjectsOfType<Collider>().Where(c => c.Live).ToArray();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < cs.Length; i++)
                for (int j = i + 1; j < cs.Length; j++)
                    if ((cs[i].isTrigger || cs[j].isTrigger) && (cs[i].attachedRigidbody || cs[j].attachedRigidbody) && cs[i].Overlaps(cs[j]))
                        now.Add((cs[i], cs[j]));
            foreach (var pair in now)
                Touch(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (var pair in touching.Where(p => !now.Contains(p) && p.Item1.Live && p.Item2.Live))
                Touch(pair, "OnTriggerExit");
            touching = now;
        }

        static void Touch((Collider a, Collider b) pair, string message)
        {
            foreach (Component c in pair.a.gameObject.components.ToArray())
                Call(c, message, pair.b);
            foreach (Component c in pair.b.gameObject.components.ToArray())
                Call(c, message, pair.a);
        }
    }
}
