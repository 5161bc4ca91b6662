// Stand-in for the Unity player loop. Not Unity's API: the host-side entry that the example and the
// tests use to build scenes, register assets, feed input and step frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        static readonly List<Component> all = new List<Component>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour mb, string name, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
        static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
        static readonly HashSet<(int, int)> touching = new HashSet<(int, int)>();
        static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly HashSet<string> buttonsDown = new HashSet<string>();
        static int assetDepth, suspend, pendingLevel = -1;

        internal static bool BuildingAssets => assetDepth > 0;
        /// <summary>True once a script called Application.Quit.</summary>
        public static bool QuitRequested { get; internal set; }
        /// <summary>The text of the last GUI.Label drawn.</summary>
        public static string LastLabel { get; internal set; }
        /// <summary>The last texture GUI.DrawTexture drew, where, in which color and at which depth.</summary>
        public static (Texture texture, Rect position, Color color, int depth) LastTexture { get; internal set; }

        /// <summary>Objects made while the returned scope is open are assets (prefabs): outside the
        /// scene, never updated, cloned by Instantiate.</summary>
        public static IDisposable Assets() { assetDepth++; return new Scope(); }
        sealed class Scope : IDisposable { public void Dispose() => assetDepth--; }

        public static void AddResource(string path, Object asset) => resources[path] = asset;
        public static void RegisterScene(int index, string name, Action build) => scenes[index] = (name, build);
        public static void SetAxis(string name, float value) => axes[name] = value;
        public static void PressButton(string name) => buttonsDown.Add(name);

        public static void LoadScene(int index)
        {
            var (name, build) = scenes[index];
            foreach (var g in Objects.Where(g => g.transform.parent == null && !g.keepOnLoad).ToList()) DestroyNow(g);
            Time.timeSinceLevelLoad = 0;
            Application.loadedLevel = index;
            Application.loadedLevelName = name;
            // As a scene loads, every object gets its inspector values before any Awake.
            suspend++;
            try { build(); } finally { suspend--; }
            foreach (var mb in all.OfType<MonoBehaviour>().ToList())
                if (!mb.destroyed && mb.gameObject.activeInHierarchy) Awaken(mb);
            foreach (var mb in all.OfType<MonoBehaviour>().ToList()) Send(mb, "OnLevelWasLoaded", index, true);
        }
        public static void LoadScene(string name) => LoadScene(SceneIndex(name));
        internal static int SceneIndex(string name) => scenes.First(s => s.Value.name == name).Key;
        internal static void RequestLevel(int index) => pendingLevel = index;

        /// <summary>Destroys everything and sets time, input, assets and scenes back to their start.</summary>
        public static void Reset()
        {
            foreach (var g in Objects.Where(g => g.transform.parent == null).ToList()) DestroyNow(g);
            foreach (var r in resources.Values) if (r is GameObject g) DestroyNow(g);
            resources.Clear(); scenes.Clear(); coroutines.Clear(); invokes.Clear(); destroys.Clear();
            touching.Clear(); axes.Clear(); buttonsDown.Clear();
            pendingLevel = -1; QuitRequested = false; LastLabel = null; LastTexture = default; GUI.color = Color.white;
            Time.time = Time.timeSinceLevelLoad = Time.deltaTime = Time.unscaledTime = 0; Time.timeScale = 1; Time.frameCount = 0;
            QualitySettings.level = 0;
            RenderSettings.ambientSkyColor = Color.white;
            PlayerPrefs.Reload();
        }

        /// <summary>Runs one frame of dt seconds.</summary>
        public static void Step(float dt = 0.02f)
        {
            Time.unscaledDeltaTime = dt; Time.unscaledTime += dt;
            // Time.deltaTime here is dt times timeScale with no upper cap, so a long Step gives an
            // equally long frame; Unity limits Time.deltaTime to Time.maximumDeltaTime.
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime; Time.timeSinceLevelLoad += Time.deltaTime; Time.frameCount++;
            // Each Step runs exactly one FixedUpdate pass, whatever dt is, and none while
            // timeScale is 0. Unity instead runs FixedUpdate once for every fixed timestep that
            // fits into the elapsed scaled time, so a frame can have none, one or several.
            if (Time.timeScale > 0) Phase("FixedUpdate");
            Physics.Triggers(touching);
            Phase("Update");
            foreach (var a in Live<NavMeshAgent>()) a.Tick();
            foreach (var a in Live<Animator>()) if (a.isActiveAndEnabled) a.Tick();
            RunCoroutines();
            Phase("LateUpdate");
            var main = Camera.current = Camera.main;
            // Visibility is checked against Camera.main only. Unity's visibility callbacks
            // consider every camera that renders the object.
            foreach (var r in Live<Renderer>()) r.CheckVisibility(main);
            Camera.current = null;
            Phase("OnGUI");
            // Scheduled destroys, including those with no delay, happen only here, after
            // LateUpdate, the visibility check and OnGUI of this frame. Unity carries out a
            // pending destroy after the current Update loop but before rendering.
            foreach (var d in destroys.Where(d => d.at <= Time.time).ToList()) { destroys.Remove(d); DestroyNow(d.obj); }
            buttonsDown.Clear();
            if (pendingLevel >= 0) { int l = pendingLevel; pendingLevel = -1; LoadScene(l); }
        }

        /// <summary>Runs frames of dt seconds until the given seconds have passed.</summary>
        public static void Run(float seconds, float dt = 0.02f)
        {
            for (float t = 0; t < seconds - 1e-4f && !QuitRequested; t += dt) Step(dt);
        }

        /// <summary>Every object of the scene, active or not.</summary>
        public static IEnumerable<GameObject> SceneObjects => Objects.ToList();

        internal static List<T> Live<T>() => all.OfType<T>().ToList();
        internal static IEnumerable<Component> LiveComponents(Type t) => all.Where(c => t.IsInstanceOfType(c) && c.gameObject.activeInHierarchy);

        // Start comes before a behaviour's first FixedUpdate, Update or LateUpdate, also for one made
        // by another's Start.
        static void StartPending()
        {
            for (var pending = Pending(); pending.Count > 0; pending = Pending())
                foreach (var mb in pending)
                {
                    mb.started = true;
                    if (mb.isActiveAndEnabled && Send(mb, "Start") is IEnumerator e) StartCoroutine(mb, e);
                }
        }

        static List<MonoBehaviour> Pending() => all.OfType<MonoBehaviour>().Where(m => m.awoken && !m.started && m.isActiveAndEnabled).ToList();

        static void Phase(string message)
        {
            if (message != "OnGUI") StartPending();
            foreach (var mb in Live<MonoBehaviour>())
                if (mb.started && !mb.destroyed && mb.isActiveAndEnabled) Send(mb, message);
        }

        internal static void Register(GameObject g) { if (!g.isAsset) Objects.Add(g); }

        internal static void ComponentAdded(Component c)
        {
            if (c.gameObject.isAsset) return;
            all.Add(c);
            if (suspend == 0 && c is MonoBehaviour mb && c.gameObject.activeInHierarchy) Awaken(mb);
        }

        static void Awaken(MonoBehaviour mb)
        {
            if (mb.awoken) return;
            mb.awoken = true;
            Send(mb, "Awake");
            if (mb.isActiveAndEnabled && !mb.destroyed) Send(mb, "OnEnable");
        }

        internal static IEnumerable<GameObject> Hierarchy(GameObject g) =>
            new[] { g }.Concat(g.transform.children.ToList().SelectMany(c => Hierarchy(c.gameObject)));

        internal static List<(GameObject, bool)> ActiveStates(GameObject g) => Hierarchy(g).Select(x => (x, x.activeInHierarchy)).ToList();

        internal static void ActivationChanged(List<(GameObject go, bool was)> before)
        {
            foreach (var (go, was) in before)
            {
                bool now = go.activeInHierarchy;
                if (go.isAsset || was == now) continue;
                foreach (var mb in go.components.OfType<MonoBehaviour>().ToList())
                {
                    if (now) { if (!mb.awoken) { if (suspend == 0) Awaken(mb); } else if (mb.enabled) Send(mb, "OnEnable"); }
                    else if (mb.awoken)
                    {
                        if (mb.enabled) Send(mb, "OnDisable");
                        StopCoroutines(mb);
                    }
                }
            }
        }

        // ---- messages, found by name whether public or not, with or without their one parameter
        static MethodInfo Find(Type type, string name, bool hasArg)
        {
            if (methods.TryGetValue((type, name, hasArg), out var m)) return m;
            for (var t = type; t != null && m == null && t != typeof(Component); t = t.BaseType)
            {
                var found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name && x.GetParameters().Length <= (hasArg ? 1 : 0)).OrderByDescending(x => x.GetParameters().Length).ToList();
                m = found.FirstOrDefault();
            }
            return methods[(type, name, hasArg)] = m;
        }

        internal static object Send(object target, string name, object arg = null, bool hasArg = false)
        {
            if (!(target is MonoBehaviour)) return null;
            var m = Find(target.GetType(), name, hasArg);
            if (m == null) return null;
            try { return m.Invoke(target, m.GetParameters().Length == 1 ? new[] { arg } : null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
            catch (ArgumentException e) { Debug.LogException(e); return null; }
        }

        // ---- coroutines and Invoke, on scaled time
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner };
            if (routine == null) return co;
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var co in coroutines) if (co.owner == (object)owner) co.done = true;
        }

        static void Advance(Coroutine co)
        {
            co.steppedFrame = Time.frameCount;
            co.waitFor = null; co.resumeAt = 0;
            while (!co.done)
            {
                var top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co.done = true; break; }
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) co.done = true;
                    continue;
                }
                switch (top.Current)
                {
                    case IEnumerator nested: co.stack.Push(nested); continue;
                    case Coroutine other: co.waitFor = other; return;
                    case WaitForSeconds w: co.resumeAt = Time.time + w.seconds; return;
                    // Any other yielded value resumes at the next frame's coroutine pass, after
                    // Update, just like null. In Unity, WaitForFixedUpdate resumes after the next
                    // FixedUpdate and WaitForEndOfFrame resumes later in the same frame.
                    default: return;
                }
            }
        }

        static void RunCoroutines()
        {
            foreach (var co in coroutines.ToList())
            {
                if (co.done || co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
                if (co.steppedFrame == Time.frameCount || co.resumeAt > Time.time || (co.waitFor != null && !co.waitFor.done)) continue;
                Advance(co);
            }
            coroutines.RemoveAll(c => c.done);
            foreach (var inv in invokes.Where(i => i.at <= Time.time && Time.deltaTime > 0).ToList())
            {
                invokes.Remove(inv);
                if (inv.mb) Send(inv.mb, inv.name);
            }
        }

        internal static void Invoke(MonoBehaviour mb, string name, float delay) => invokes.Add((mb, name, Time.time + delay));
        internal static void CancelInvoke(MonoBehaviour mb, string name = null) => invokes.RemoveAll(i => i.mb == (object)mb && (name == null || i.name == name));

        // ---- destruction
        internal static void ScheduleDestroy(Object obj, float delay) => destroys.Add((obj, delay <= 0 ? float.NegativeInfinity : Time.time + delay));

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject g)
            {
                foreach (var x in Hierarchy(g).ToList())
                {
                    foreach (var c in x.components.ToList()) DestroyComponent(c, x.activeInHierarchy);
                    x.destroyed = true;
                    Objects.Remove(x);
                }
                g.transform.parent?.children.Remove(g.transform);
            }
            else if (obj is Component c) { DestroyComponent(c, c.gameObject.activeInHierarchy); c.gameObject.components.Remove(c); }
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c, bool active)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb && mb.awoken)
            {
                if (active && mb.enabled) Send(mb, "OnDisable");
                Send(mb, "OnDestroy");
                StopCoroutines(mb);
            }
            c.destroyed = true;
            all.Remove(c);
        }

        // ---- Instantiate: clones a hierarchy with its components' serialized fields; references into
        // the cloned hierarchy point at the clone.
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent)
        {
            var srcRoot = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var pairs = new List<(Component src, Component dst)>();
            var made = new List<GameObject>();
            suspend++;
            GameObject CloneObject(GameObject src, Transform into)
            {
                var g = new GameObject(src.name) { tag = src.tag, layer = src.layer };
                g.SetActiveRaw(src.activeSelf);
                made.Add(g);
                map[src] = g;
                foreach (var c in src.components)
                {
                    var d = c is Transform && c.GetType() == typeof(Transform) ? g.transform : g.AddRaw(c.GetType());
                    map[c] = d;
                    pairs.Add((c, d));
                }
                g.transform.SetParent(into, false);
                foreach (Transform child in src.transform) CloneObject(child.gameObject, g.transform);
                return g;
            }
            var root = CloneObject(srcRoot, null);
            foreach (var (s, d) in pairs) CopyFields(s, d, map);
            root.name = srcRoot.name + "(Clone)";
            if (parent != null) root.transform.SetParent(parent, false);
            if (position.HasValue) root.transform.position = position.Value;
            if (rotation.HasValue) root.transform.rotation = rotation.Value;
            suspend--;
            if (!root.isAsset && suspend == 0)
                foreach (var g in made)
                    if (g.activeInHierarchy)
                        foreach (var mb in g.components.OfType<MonoBehaviour>().ToList()) Awaken(mb);
            return original is GameObject ? root : map[original];
        }

        internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            for (var t = src.GetType(); t != null && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField))))
                        f.SetValue(dst, Remap(f.GetValue(src), map));
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case Object o: return !ReferenceEquals(o, null) && map.TryGetValue(o, out var m) ? m : v;
                case Array a:
                    var n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) n.SetValue(Remap(a.GetValue(i), map), i);
                    return n;
                case IList l when v.GetType().IsGenericType:
                    var list = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var e in l) list.Add(Remap(e, map));
                    return list;
                // Any other value is copied as the same reference, so a nested [Serializable]
                // class instance ends up shared by the original and the clone. Public fields of
                // types Unity cannot serialize, such as a Dictionary, are also copied by
                // reference. Unity's Instantiate deep-copies serializable class fields and leaves
                // non-serializable ones at their defaults.
                default: return v;
            }
        }
    }
}
