// Stand-in for the Unity engine: objects, game objects, components, transforms and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        private string _name;
        internal bool destroyed;

        public virtual string name { get => _name; set => _name = value; }

        /// <summary>Like Unity, a destroyed object compares equal to null.</summary>
        public static bool operator ==(Object a, Object b) => a is null ? b is null || b.destroyed : b is null ? a.destroyed : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>Copies the original's whole object (components, children), keeps local position under parent.</summary>
        public static GameObject Instantiate(GameObject original, Transform parent) => Engine.Clone(original, parent);

        public static void Destroy(GameObject obj) => Engine.Destroy(obj);
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        private bool _activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            // Unity gives a new game object a plain Transform; this stub gives every one a
            // RectTransform, so casting any transform to RectTransform succeeds.
            var t = new RectTransform { go = this };
            transform = t;
            components.Add(t);
            Engine.Objects.Add(this);
        }

        public Transform transform { get; private set; }
        public GameObject gameObject => this;
        public bool activeSelf => _activeSelf;
        public bool activeInHierarchy => _activeSelf && !destroyed && (transform._parent is null || transform._parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (_activeSelf == value || destroyed) return;
            _activeSelf = value;
            Engine.StopInactive();
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Tree(includeInactive).SelectMany(g => g.components.OfType<T>()).ToArray();

        internal IEnumerable<GameObject> Tree(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (var child in transform.children.ToList())
                foreach (var g in child.gameObject.Tree(includeInactive)) yield return g;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>Adds the component and wires its scene fields (see Engine.Wire).</summary>
        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return transform;
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            Engine.Added(c);
            return c;
        }

        /// <summary>
        /// Compares whole names only; Unity also accepts a '/'-separated hierarchy path, which this
        /// stub does not resolve.
        /// </summary>
        public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public T GetComponent<T>() => go.GetComponent<T>();
        public T GetComponentInChildren<T>() => go.GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        internal bool started;
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;

        public bool isActiveAndEnabled => enabled && !destroyed && go.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the routine at once up to its first yield; it stops when the object is destroyed or deactivated.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!go.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the game object '{name}' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = this };
            c.stack.Push(routine);
            Engine.Coroutines.Add(c);
            Engine.Advance(c);
            return c;
        }

        /// <summary>Calls the named parameterless method after time seconds of the engine clock.</summary>
        public void Invoke(string methodName, float time) => Engine.Invokes.Add((this, methodName, Engine.Now + time));
    }

    public class Transform : Component
    {
        internal Transform _parent;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Vector3 localEulerAngles { get; set; }

        public Vector3 position
        {
            // Adds up the ancestors' local positions only; Unity also applies each parent's
            // rotation and scale, which this stub ignores, so results match Unity only under
            // unrotated, unscaled parents.
            get => _parent is null ? localPosition : _parent.position + localPosition;
            set => localPosition = _parent is null ? value : value - _parent.position;
        }

        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            var world = position;
            _parent?.children.Remove(this);
            _parent = parent;
            parent?.children.Add(this);
            if (worldPositionStays) position = world;
            Engine.StopInactive();
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            get => new Vector2(localPosition.x, localPosition.y);
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }

        public Vector2 offsetMin { get; set; }
        public Vector2 offsetMax { get; set; }

        public Vector2 sizeDelta
        {
            get => offsetMax - offsetMin;
            // Grows both offsets by half the change, as Unity does for a centred pivot; this stub
            // has no pivot, and its offsets do not move with anchoredPosition as they do in Unity.
            set
            {
                var d = value - sizeDelta;
                offsetMin -= new Vector2(d.x / 2, d.y / 2);
                offsetMax += new Vector2(d.x / 2, d.y / 2);
            }
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal double resumeAt;
        internal int frame;
        internal Coroutine waitFor;
        internal bool done;
    }

    public sealed class WaitForSecondsRealtime
    {
        internal float seconds;
        public WaitForSecondsRealtime(float time) => seconds = time;
    }

    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public sealed class SpaceAttribute : Attribute { }
}
