// Stand-in for Unity's player loop, Time, scene loading and serializer (the host engine is not
// rebuilt). Awake and OnEnable run when an object is built, added or activated; a frame runs Start,
// FixedUpdate, Update, Invokes and coroutine waits, LateUpdate, end-of-frame waits, then a scene
// load that was asked for.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForSecondsRealtime
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame
    {
    }

    public static class Host
    {
        sealed class Routine
        {
            public MonoBehaviour owner;
            public string name;
            public IEnumerator body;
            public bool stopped, atEndOfFrame;
            public double scaledAt, realAt;
            public int frame;
        }

        internal static readonly List<GameObject> roots = new List<GameObject>();
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(MonoBehaviour owner, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
        static readonly List<MonoBehaviour> pending = new List<MonoBehaviour>();
        static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
        static bool building, inFrame, inEndOfFrame;
        static int? sceneToLoad;
        static int frameCount;
        /// <summary>Frames of 0.02 s add up to whole seconds in spite of float rounding.</summary>
        const double Epsilon = 1e-5;
        internal static double time, realtime;
        internal static int activeScene;

        /// <summary>Registers the builder of a scene, as a build index in Unity's build settings.</summary>
        public static void RegisterScene(int buildIndex, Action build) => scenes[buildIndex] = build;

        /// <summary>Builds objects as a scene file does: fields first, then Awake and OnEnable.</summary>
        public static void Build(Action build)
        {
            building = true;
            try { build(); }
            finally { building = false; }
            var added = pending.ToList();
            pending.Clear();
            foreach (var mb in added) Wake(mb);
        }

        /// <summary>Forgets every object, routine, wait, stored PlayerPref and the clock.</summary>
        public static void Reset()
        {
            roots.Clear(); routines.Clear(); invokes.Clear(); pending.Clear();
            sceneToLoad = null; frameCount = 0; time = realtime = 0; activeScene = 0;
            Time.timeScale = 1f; Time.deltaTime = 0;
            PlayerPrefs.DeleteAll();
            RenderSettings.fog = false;
            Application.lastURL = null;
        }

        /// <summary>Runs frames of the given length for the given number of (unscaled) seconds.</summary>
        public static void Run(float seconds, float frame = 0.02f)
        {
            for (int i = (int)Math.Round(seconds / frame); i > 0; i--) Frame(frame);
        }

        /// <summary>Runs one frame lasting the given (unscaled) seconds.</summary>
        public static void Frame(float seconds = 0.02f)
        {
            inFrame = true;
            frameCount++;
            realtime += seconds;
            Time.deltaTime = seconds * Time.timeScale;
            time += Time.deltaTime;
            foreach (var mb in Live())
                if (!mb.started && Alive(mb)) { mb.started = true; Call(mb, "Start"); }
            // Each frame runs FixedUpdate exactly once, with Time.deltaTime the frame's length;
            // Unity runs it on a fixed step, zero or more times a frame, and gives that step as
            // deltaTime there.
            foreach (var mb in Live()) if (mb.started && Alive(mb)) Call(mb, "FixedUpdate");
            foreach (var mb in Live()) if (mb.started && Alive(mb)) Call(mb, "Update");
            foreach (var inv in invokes.Where(i => i.at <= time + Epsilon).ToList())
            {
                invokes.Remove(inv);
                if (inv.owner) Call(inv.owner, inv.method);
            }
            foreach (var r in routines.ToList())
                if (!r.atEndOfFrame && frameCount > r.frame && time + Epsilon >= r.scaledAt && realtime + Epsilon >= r.realAt) Step(r);
            foreach (var mb in Live()) if (mb.started && Alive(mb)) Call(mb, "LateUpdate");
            inEndOfFrame = true;
            foreach (var r in routines.ToList())
                if (r.atEndOfFrame && frameCount >= r.frame) Step(r);
            inEndOfFrame = inFrame = false;
            if (sceneToLoad is int index) { sceneToLoad = null; Load(index); }
        }

        internal static void LoadScene(int buildIndex)
        {
            // Outside a frame the scene is replaced at once, inside one at the frame's end;
            // Unity's LoadScene finishes in the next frame either way.
            if (inFrame) sceneToLoad = buildIndex;
            else Load(buildIndex);
        }

        static void Load(int buildIndex)
        {
            // The old objects get no OnDisable or OnDestroy here, which Unity calls when a scene
            // is unloaded.
            foreach (var go in roots.ToList()) go.MarkDestroyed();
            roots.Clear(); routines.Clear(); invokes.Clear();
            activeScene = buildIndex;
            Build(scenes[buildIndex]);
        }

        internal static IEnumerable<GameObject> AllObjects()
        {
            foreach (var root in roots.ToList())
                foreach (var go in Tree(root.transform)) yield return go;
        }

        static IEnumerable<GameObject> Tree(Transform t)
        {
            yield return t.gameObject;
            foreach (var child in t.children.ToList())
                foreach (var go in Tree(child)) yield return go;
        }

        /// <summary>The enabled behaviours of active objects, as they are now.</summary>
        static List<MonoBehaviour> Live() =>
            AllObjects().Where(go => go.activeInHierarchy)
                .SelectMany(go => go.components.OfType<MonoBehaviour>())
                .Where(mb => mb.awoken && mb.enabled).ToList();

        static bool Alive(MonoBehaviour mb) => mb && mb.enabled && mb.gameObject.activeInHierarchy;

        internal static void Added(MonoBehaviour mb)
        {
            if (building) pending.Add(mb);
            else Wake(mb);
        }

        internal static void Awaken(GameObject go)
        {
            if (building) return;
            foreach (var mb in Tree(go.transform).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
                Wake(mb);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb || !mb.gameObject.activeInHierarchy) return;
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
            if (mb.enabled) Call(mb, "OnEnable");
        }

        /// <summary>Calls a method by name, with the value when it takes one; null when it has none.</summary>
        internal static object Call(MonoBehaviour mb, string name, object value = null)
        {
            var key = (mb.GetType(), name);
            if (!methods.TryGetValue(key, out var found))
            {
                var list = new List<MethodInfo>();
                for (var t = mb.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                    list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && m.GetParameters().Length <= 1));
                methods[key] = found = list.OrderByDescending(m => m.GetParameters().Length).ToArray();
            }
            if (found.Length == 0) return null;
            var method = found[0];
            object result;
            try { result = method.Invoke(mb, method.GetParameters().Length == 1 ? new[] { value } : null); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
            if (result is IEnumerator routine && (name == "Start" || name == "OnEnable" || name == "Awake"))
                StartCoroutine(mb, routine, null);
            return result;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body, string name)
        {
            var r = new Routine { owner = owner, body = body, name = name };
            routines.Add(r);
            Step(r);
            return new Coroutine();
        }

        static void Step(Routine r)
        {
            if (r.stopped || !r.owner || !r.body.MoveNext() || r.stopped)
            {
                routines.Remove(r);
                return;
            }
            // Any other yielded value, a nested IEnumerator or Coroutine included, resumes next
            // frame here, whereas Unity waits for the nested routine to finish.
            r.atEndOfFrame = r.body.Current is WaitForEndOfFrame;
            r.frame = r.atEndOfFrame && inFrame && !inEndOfFrame ? frameCount : frameCount + (r.atEndOfFrame ? 1 : 0);
            r.scaledAt = r.body.Current is WaitForSeconds w ? time + w.seconds : 0;
            r.realAt = r.body.Current is WaitForSecondsRealtime rt ? realtime + rt.seconds : 0;
        }

        internal static void StopCoroutine(MonoBehaviour owner, string name)
        {
            foreach (var r in routines.Where(r => r.owner == owner && r.name == name)) r.stopped = true;
        }

        internal static void StopCoroutinesUnder(Transform t)
        {
            foreach (var r in routines)
                for (var p = r.owner ? r.owner.transform : null; p != null; p = p.parent)
                    if (p == t) r.stopped = true;
        }

        internal static void Invoke(MonoBehaviour owner, string method, float seconds) => invokes.Add((owner, method, time + seconds));
    }

    /// <summary>Fills fields as Unity's serializer leaves them, and points copies at copies.</summary>
    static class Serializer
    {
        static IEnumerable<FieldInfo> Fields(Type t)
        {
            for (; t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return f;
        }

        internal static void Fill(Component c)
        {
            foreach (var f in Fields(c.GetType()))
            {
                // A public field marked NonSerialized is filled here too; Unity's serializer
                // leaves it alone.
                if (f.IsInitOnly || f.GetValue(c) != null || !(f.IsPublic || f.IsDefined(typeof(SerializeField)))) continue;
                var t = f.FieldType;
                if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(t));
                else if (t.IsClass && t.IsSerializable && t != typeof(string) && !typeof(Object).IsAssignableFrom(t)
                         && !typeof(Delegate).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null)
                    f.SetValue(c, Activator.CreateInstance(t));
            }
        }

        internal static void Remap(Component c, Dictionary<Object, Object> map)
        {
            foreach (var f in Fields(c.GetType()))
                if (f.GetValue(c) is Object o && map.TryGetValue(o, out var copy)) f.SetValue(c, copy);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>Removes the current objects and builds the scene that the host registered.</summary>
        public static void LoadScene(int sceneBuildIndex) => Host.LoadScene(sceneBuildIndex);
        public static Scene GetActiveScene() => new Scene { buildIndex = Host.activeScene };
    }
}
