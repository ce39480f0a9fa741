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
    /// Update, due Invoke calls, coroutines, then tweens. Exceptions thrown by engine-called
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
        private static readonly List<Type> _wiring = new List<Type>();
        private static readonly string[] FrameMessages = { "Start", "FixedUpdate", "Update" };

        public static void Step(float deltaTime)
        {
            _frame++;
            Now += deltaTime;
            UnityEngine.Time.deltaTime = deltaTime;
            Input.BeginFrame();
            var scripts = Scripts.ToArray();
            foreach (var b in scripts)
                if (!b.started && b.isActiveAndEnabled)
                {
                    b.started = true;
                    Send(b, "Start");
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
            DG.Tweening.DOTween.Update();
        }

        /// <summary>Runs frames of 0.1 s until that many seconds have passed.</summary>
        public static void Run(float seconds)
        {
            for (double left = seconds; left > Eps; left -= 0.1) Step((float)Math.Min(0.1, left));
        }

        /// <summary>Destroys every object and clears the clock, input, logs, opened links and the loaded PlayerPrefs.</summary>
        public static void Reset()
        {
            DestroyAll();
            Now = _fixedTime = 0;
            _frame = 0;
            Input.Clear();
            Debug.Logs.Clear();
            Application.OpenedUrls.Clear();
            PlayerPrefs.Unload();
        }

        internal static void LoadScene()
        {
            DestroyAll();
            SceneManagement.SceneManager.SceneBuilder?.Invoke();
        }

        private static void DestroyAll()
        {
            foreach (var g in Objects.ToArray())
                if (!g.destroyed && g.transform._parent is null) Kill(g);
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
        internal static void Send(Component c, string name)
        {
            try { Find(c.GetType(), name)?.Invoke(c, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        internal static void Broadcast(string name)
        {
            foreach (var c in Objects.ToArray().SelectMany(g => g.components.ToArray())) Send(c, name);
        }

        private static bool HasFrameMessages(Component c) => c is MonoBehaviour && FrameMessages.Any(n => Find(c.GetType(), n) != null);

        /// <summary>Ends the coroutines whose behaviour is destroyed or no longer active, as Unity does.</summary>
        internal static void StopInactive()
        {
            foreach (var c in Coroutines.Where(x => !x.owner.go.activeInHierarchy).ToList()) End(c);
        }

        /// <summary>
        /// The object and its children are destroyed at once, unlike Unity's Object.Destroy, which
        /// delays destruction until after the current frame's Update loop.
        /// </summary>
        internal static void Destroy(GameObject g)
        {
            if (g is null || g.destroyed) return;
            Kill(g);
            g.transform._parent?.children.Remove(g.transform);
            Objects.RemoveAll(x => x.destroyed);
            Scripts.RemoveAll(x => x.destroyed);
            StopInactive();
        }

        private static void Kill(GameObject g)
        {
            foreach (var t in g.transform.children) Kill(t.gameObject);
            foreach (var c in g.components) c.destroyed = true;
            g.destroyed = true;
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
                if (!c.owner.go.activeInHierarchy) { End(c); return; }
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
                    // The wait is measured on the engine's own clock (Now), which the host
                    // advances, not on real elapsed time as Unity's WaitForSecondsRealtime does.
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

        #endregion

        #region Scene wiring and cloning

        private static readonly Dictionary<Type, FieldInfo[]> _sceneFields = new Dictionary<Type, FieldInfo[]>();
        private static readonly Dictionary<Type, FieldInfo[]> _cloneFields = new Dictionary<Type, FieldInfo[]>();

        private static FieldInfo[] Fields(Type type, Dictionary<Type, FieldInfo[]> cache, Func<FieldInfo, bool> keep)
        {
            if (cache.TryGetValue(type, out var fields)) return fields;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                list.InsertRange(0, t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(keep));
            return cache[type] = list.ToArray();
        }

        /// <summary>Called by AddComponent: wires the scene fields.</summary>
        internal static void Added(Component c)
        {
            if (HasFrameMessages(c)) Scripts.Add((MonoBehaviour)c);
            if (_wiring.Count >= 6) return;
            _wiring.Add(c.GetType());
            Wire(c);
            _wiring.RemoveAt(_wiring.Count - 1);
        }

        /// <summary>
        /// Fills each empty public field of GameObject / Component type with a new blank
        /// child object (a GameObject inactive, a component active), and each empty List of them with 16.
        /// A field whose type is already being wired up the chain stays null.
        /// </summary>
        private static void Wire(Component c)
        {
            foreach (var f in Fields(c.GetType(), _sceneFields, f => f.IsPublic))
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
            return g.AddComponent(t);
        }

        /// <summary>
        /// Copies the object tree of original. Engine types keep all their state; game scripts get their
        /// serialized fields copied (private fields start from their initializers), with references into the
        /// copied tree pointing to the copies.
        /// </summary>
        internal static GameObject Clone(GameObject root, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            var order = new List<Object>();
            Shell(root, map, order);
            foreach (var pair in map)
                foreach (var f in Fields(pair.Key.GetType(), _cloneFields, x => x.IsPublic || x.DeclaringType.Assembly == typeof(Object).Assembly))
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
                    c.started = false;
                    if (HasFrameMessages(c)) Scripts.Add((MonoBehaviour)c);
                }
            return clone;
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
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// Fixed at 0.02 and read-only here; Unity also defaults to 0.02 but lets scripts set it.
        /// </summary>
        public static float fixedDeltaTime => 0.02f;
    }

    /// <summary>
    /// Only Escape is defined, while Unity's KeyCode covers every key.
    /// </summary>
    public enum KeyCode { Escape = 27 }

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

        internal static void Clear()
        {
            _pressed.Clear();
            _down.Clear();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// LoadScene ignores the scene name and rebuilds the scene at once, while Unity's LoadScene
    /// finishes loading in the next frame.
    /// </summary>
    public static class SceneManager
    {
        /// <summary>Builds the scene's objects; set by the scene stand-in.</summary>
        public static Action SceneBuilder;

        /// <summary>Destroys every object and calls SceneBuilder (the game loads scenes only from button handlers, between frames).</summary>
        public static void LoadScene(string sceneName) => Engine.LoadScene();
    }
}
