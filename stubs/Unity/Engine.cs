// Stand-in for the Unity engine: the frame loop run by the host, scene wiring, lifecycle messages, clock, input, scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Host API. A frame (Step) runs: Start of new behaviours, FixedUpdate once per elapsed fixed step,
    /// Update, due Invoke calls, coroutines, LateUpdate, then tweens. Exceptions thrown by engine-called
    /// code are caught and logged ("Exception: ...") like Unity does.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> Scripts = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour target, string method, double at)> Invokes = new List<(MonoBehaviour, string, double)>();
        internal static double Now;
        internal const double Eps = 1e-4;
        private static double _fixedTime;
        private static int _frame;
        private static bool _stepping;
        private static string _pendingScene;
        private static readonly List<Type> _wiring = new List<Type>();
        private static readonly List<Component> _waking = new List<Component>();
        private static readonly string[] FrameMessages = { "Start", "FixedUpdate", "Update", "LateUpdate" };

        /// <summary>The engine clock in seconds (Time.time).</summary>
        public static float Time => (float)Now;

        public static void Step(float deltaTime)
        {
            _stepping = true;
            _frame++;
            Now += deltaTime;
            UnityEngine.Time.deltaTime = deltaTime;
            Input.BeginFrame();
            var scripts = Scripts.ToArray();
            foreach (var b in scripts)
                if (!b.started && b.awoken && b.isActiveAndEnabled)
                {
                    b.started = true;
                    if (Send(b, "Start") is IEnumerator routine) b.StartCoroutine(routine);
                }
            for (_fixedTime += deltaTime; _fixedTime >= UnityEngine.Time.fixedDeltaTime - Eps; _fixedTime -= UnityEngine.Time.fixedDeltaTime)
                Call(scripts, "FixedUpdate");
            Call(scripts, "Update");
            foreach (var inv in Invokes.Where(i => i.at <= Now + Eps).ToList())
            {
                Invokes.Remove(inv);
                if (inv.target != null) Send(inv.target, inv.method);
            }
            foreach (var c in Coroutines.ToArray())
                if (!c.done && c.frame < _frame && (c.waitFor == null || c.waitFor.done) && c.resumeAt <= Now + Eps) Advance(c);
            Call(scripts, "LateUpdate");
            DG.Tweening.DOTween.Update();
            Input.EndFrame();
            _stepping = false;
            if (_pendingScene != null) LoadScene(_pendingScene);
        }

        /// <summary>Runs frames of 0.1 s until that many seconds have passed.</summary>
        public static void Run(float seconds)
        {
            for (double left = seconds; left > Eps; left -= 0.1) Step((float)Math.Min(0.1, left));
        }

        /// <summary>Destroys every object and clears the clock, input, logs, opened links, sounds and the loaded PlayerPrefs.</summary>
        public static void Reset()
        {
            DestroyAll();
            Now = _fixedTime = 0;
            _frame = 0;
            _pendingScene = null;
            Input.Clear();
            Debug.Logs.Clear();
            Application.OpenedUrls.Clear();
            Application.QuitRequested = false;
            AudioSource.PlayedSounds.Clear();
            PlayerPrefs.Unload();
        }

        internal static void LoadScene(string sceneName)
        {
            _pendingScene = _stepping ? sceneName : null;
            if (_pendingScene != null) return;
            DestroyAll();
            SceneManagement.SceneManager.SceneBuilder?.Invoke();
        }

        private static void DestroyAll()
        {
            foreach (var g in Objects.ToArray())
                if (!g.destroyed && g.transform._parent is null) Kill(g, g.activeInHierarchy);
            Objects.Clear();
            Scripts.Clear();
            Coroutines.Clear();
            Invokes.Clear();
            DG.Tweening.DOTween.Clear();
        }

        private static void Call(MonoBehaviour[] scripts, string message)
        {
            foreach (var b in scripts)
                if (b.started && b.isActiveAndEnabled) Send(b, message);
        }

        #region Messages

        private static readonly Dictionary<(Type, string), MethodInfo> _messages = new Dictionary<(Type, string), MethodInfo>();

        private static MethodInfo Find(Type type, string name)
        {
            if (_messages.TryGetValue((type, name), out var m)) return m;
            for (var t = type; m == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            return _messages[(type, name)] = m;
        }

        /// <summary>Calls the parameterless method of that name (any access) on a MonoBehaviour, as Unity's messages do.</summary>
        internal static object Send(Component c, string name)
        {
            if (!(c is MonoBehaviour)) return null;
            try { return Find(c.GetType(), name)?.Invoke(c, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }

        internal static void Broadcast(string name)
        {
            foreach (var c in Objects.ToArray().SelectMany(g => g.components.ToArray())) Send(c, name);
        }

        private static bool HasFrameMessages(Component c) => c is MonoBehaviour && FrameMessages.Any(n => Find(c.GetType(), n) != null);

        private static void Awaken(Component c)
        {
            c.awoken = true;
            Send(c, "Awake");
            if (c is Behaviour b && b.isActiveAndEnabled) Send(b, "OnEnable");
        }

        internal static void ActivationChanged(GameObject g, bool was)
        {
            bool now = g.activeInHierarchy;
            if (!was && now) Activate(g);
            else if (was && !now) Deactivate(g);
        }

        private static void Activate(GameObject g)
        {
            foreach (var c in g.components.ToArray())
                if (!c.awoken) { if (_wiring.Count == 0) Awaken(c); }
                else if (c is Behaviour b && b.enabled) Send(b, "OnEnable");
            foreach (var t in g.transform.children.ToArray())
                if (t.gameObject.activeSelf) Activate(t.gameObject);
        }

        private static void Deactivate(GameObject g)
        {
            foreach (var c in g.components.ToArray())
            {
                if (c is Behaviour b && b.awoken && b.enabled) Send(b, "OnDisable");
                if (c is MonoBehaviour m) StopCoroutines(m);
            }
            foreach (var t in g.transform.children.ToArray())
                if (t.gameObject.activeSelf) Deactivate(t.gameObject);
        }

        internal static void Destroy(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is GameObject g)
            {
                Kill(g, g.activeInHierarchy);
                g.transform._parent?.children.Remove(g.transform);
                Objects.RemoveAll(x => x.destroyed);
            }
            else if (obj is Component c && !(c is Transform))
            {
                c.go.components.Remove(c);
                KillComponent(c, c.go.activeInHierarchy);
            }
            else obj.destroyed = true;
            Scripts.RemoveAll(x => x.destroyed);
        }

        private static void Kill(GameObject g, bool active)
        {
            foreach (var t in g.transform.children.ToArray()) Kill(t.gameObject, active && t.gameObject.activeSelf);
            foreach (var c in g.components.ToArray()) KillComponent(c, active);
            g.destroyed = true;
        }

        private static void KillComponent(Component c, bool active)
        {
            if (c is Behaviour b && active && b.awoken && b.enabled) Send(b, "OnDisable");
            if (c.awoken) Send(c, "OnDestroy");
            c.destroyed = true;
            if (c is MonoBehaviour m) StopCoroutines(m);
        }

        #endregion

        #region Coroutines

        internal static void Advance(Coroutine c)
        {
            c.frame = _frame;
            c.waitFor = null;
            c.resumeAt = 0;
            while (!c.done)
            {
                if (c.owner.destroyed || !c.owner.go.activeInHierarchy) { End(c); return; }
                var top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); End(c); return; }
                if (!more)
                {
                    c.stack.Pop();
                    if (c.stack.Count > 0) continue;
                    End(c);
                    foreach (var waiting in Coroutines.Where(x => x.waitFor == c).ToList()) Advance(waiting);
                    return;
                }
                switch (top.Current)
                {
                    case IEnumerator nested: c.stack.Push(nested); continue;
                    case WaitForSeconds w: c.resumeAt = Now + w.seconds; return;
                    case WaitForSecondsRealtime w: c.resumeAt = Now + w.seconds; return;
                    case Coroutine other: c.waitFor = other; return;
                    default: return;
                }
            }
        }

        private static void End(Coroutine c)
        {
            c.done = true;
            Coroutines.Remove(c);
        }

        internal static void StopCoroutines(MonoBehaviour m)
        {
            foreach (var c in Coroutines.Where(x => x.owner == (object)m).ToList()) End(c);
        }

        #endregion

        #region Scene wiring and cloning

        private static readonly Dictionary<Type, FieldInfo[]> _sceneFields = new Dictionary<Type, FieldInfo[]>();
        private static readonly Dictionary<Type, FieldInfo[]> _cloneFields = new Dictionary<Type, FieldInfo[]>();

        private static bool Serialized(FieldInfo f) => !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField)));

        private static FieldInfo[] Fields(Type type, Dictionary<Type, FieldInfo[]> cache, Func<FieldInfo, bool> keep)
        {
            if (cache.TryGetValue(type, out var fields)) return fields;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                list.InsertRange(0, t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(keep));
            return cache[type] = list.ToArray();
        }

        /// <summary>
        /// Called by AddComponent. Wires the scene fields, then (once the outermost wiring is done) wakes
        /// every component it made, parents first, when its object is active.
        /// </summary>
        internal static void Added(Component c)
        {
            if (HasFrameMessages(c)) Scripts.Add((MonoBehaviour)c);
            _waking.Add(c);
            if (_wiring.Count < 6)
            {
                _wiring.Add(c.GetType());
                Wire(c);
                _wiring.RemoveAt(_wiring.Count - 1);
            }
            if (_wiring.Count > 0) return;
            var waking = _waking.ToArray();
            _waking.Clear();
            foreach (var x in waking)
                if (!x.destroyed && !x.awoken && x.go.activeInHierarchy) Awaken(x);
        }

        /// <summary>
        /// Fills each empty public or [SerializeField] field of GameObject / Component type with a new blank
        /// child object (a GameObject inactive, a component active), and each empty List of them with 16.
        /// A field whose type is already being wired up the chain stays null.
        /// </summary>
        private static void Wire(Component c)
        {
            foreach (var f in Fields(c.GetType(), _sceneFields, Serialized))
            {
                var ft = f.FieldType;
                if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
                {
                    var et = ft.GetGenericArguments()[0];
                    if (!Wirable(et)) continue;
                    var list = (IList)(f.GetValue(c) ?? Activator.CreateInstance(ft));
                    if (list.Count == 0)
                        for (int i = 0; i < 16; i++) list.Add(Make(et, c, $"{f.Name}[{i}]"));
                    f.SetValue(c, list);
                }
                else if (Wirable(ft) && f.GetValue(c) is null) f.SetValue(c, Make(ft, c, f.Name));
            }
        }

        private static bool Wirable(Type t) => (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t)) && !t.IsAbstract && !_wiring.Contains(t);

        private static object Make(Type t, Component owner, string name)
        {
            var g = new GameObject(name);
            g.transform.SetParent(owner.transform, false);
            if (t == typeof(GameObject)) { g.SetActive(false); return g; }
            return typeof(Transform).IsAssignableFrom(t) ? g.transform : g.AddComponent(t);
        }

        /// <summary>
        /// Copies the object tree of original. Engine types keep all their state; game scripts get their
        /// serialized fields copied (private fields start from their initializers), with references into the
        /// copied tree pointing to the copies.
        /// </summary>
        internal static Object Clone(Object original, Transform parent)
        {
            var root = original as GameObject ?? ((Component)original).go;
            var map = new Dictionary<Object, Object>();
            var order = new List<Object>();
            Shell(root, map, order);
            foreach (var pair in map)
                foreach (var f in Fields(pair.Key.GetType(), _cloneFields, x => x.DeclaringType.Assembly == typeof(Object).Assembly || Serialized(x)))
                    f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
            var clone = (GameObject)map[root];
            clone.name = root.name + "(Clone)";
            clone.transform._parent = parent;
            parent?.children.Add(clone.transform);
            foreach (var o in order)
                if (o is GameObject g) Objects.Add(g);
                else
                {
                    var c = (Component)o;
                    c.awoken = c.started = false;
                    if (HasFrameMessages(c)) Scripts.Add((MonoBehaviour)c);
                }
            foreach (var c in order.OfType<Component>().ToList())
                if (!c.destroyed && !c.awoken && c.go.activeInHierarchy) Awaken(c);
            return map[original];
        }

        private static void Shell(GameObject g, Dictionary<Object, Object> map, List<Object> order)
        {
            var ng = (GameObject)RuntimeHelpers.GetUninitializedObject(typeof(GameObject));
            map[g] = ng;
            order.Add(ng);
            foreach (var c in g.components)
            {
                var t = c.GetType();
                var nc = (Object)(t.Assembly == typeof(Object).Assembly ? RuntimeHelpers.GetUninitializedObject(t) : Activator.CreateInstance(t, true));
                map[c] = nc;
                order.Add(nc);
            }
            foreach (var child in g.transform.children) Shell(child.gameObject, map, order);
        }

        private static object Remap(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out var copy) ? copy : o;
            if (v is Array a)
            {
                var n = (Array)a.Clone();
                for (int i = 0; i < n.Length; i++) n.SetValue(Remap(a.GetValue(i), map), i);
                return n;
            }
            if (v is IList list && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var n = (IList)Activator.CreateInstance(v.GetType());
                foreach (var e in list) n.Add(Remap(e, map));
                return n;
            }
            return v;
        }

        #endregion
    }

    public static class Time
    {
        public static float time => Engine.Time;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime => deltaTime;
        public static float fixedDeltaTime { get; set; } = 0.02f;
    }

    public enum KeyCode { None = 0, Escape = 27 }

    public static class Input
    {
        private static HashSet<KeyCode> _pressed = new HashSet<KeyCode>();
        private static HashSet<KeyCode> _down = new HashSet<KeyCode>();

        /// <summary>Host API: GetKeyDown(key) is true during the next frame.</summary>
        public static void PressKey(KeyCode key) => _pressed.Add(key);

        public static bool GetKeyDown(KeyCode key) => _down.Contains(key);

        internal static void BeginFrame()
        {
            _down = _pressed;
            _pressed = new HashSet<KeyCode>();
        }

        internal static void EndFrame() => _down.Clear();

        internal static void Clear()
        {
            _pressed.Clear();
            _down.Clear();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Builds the scene's objects; set by the scene stand-in.</summary>
        public static Action SceneBuilder;

        /// <summary>Destroys every object and calls SceneBuilder: at once between frames, at the end of the frame during one.</summary>
        public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName);
    }
}
