// Stand-in for Unity's object model (a plain replacement, not Unity itself): Object, GameObject,
// Component, Behaviour, MonoBehaviour, Transform and RectTransform, with the lifetime rules the game
// relies on. The frame loop that drives them is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityStub;

namespace UnityEngine
{
    /// <summary>
    /// Models Unity objects as plain C# objects. A destroyed flag makes == and bool treat them as
    /// null, and a GameObject keeps its Transform first in its component list. Parentless
    /// transforms are kept in the Engine root list, and lifecycle calls go through the Engine*
    /// virtuals into Engine and Messages.
    /// </summary>
    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }
        public HideFlags hideFlags { get; set; }

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name;

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null);

        /// <summary>Copies the whole object with its children and components; references inside
        /// the copied tree point at the copy. The copy wakes at once if it is active.</summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = Cloner.CloneTree(source, map);
            copy.name = source.name + "(Clone)";
            if (parent != null) copy.transform.parent = parent;
            else Engine.AddRoot(copy);
            Cloner.Remap(map);
            Engine.WakeNew(copy);
            return (T)map[original];
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj) { Engine.QueueDestroy(obj); }
        public static void DontDestroyOnLoad(Object obj) { Engine.Keep(obj as GameObject ?? (obj as Component).gameObject); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset;
        internal bool kept;
        internal bool active = true;

        public Transform transform { get; internal set; }
        public GameObject gameObject => this;

        public GameObject(string name) : this(name, true) { }
        internal GameObject(string name, bool register)
        {
            this.name = name;
            Attach(new Transform());
            if (register) Engine.AddRoot(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (!t.gameObject.active) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool parentActive = transform.parent == null || transform.parent.gameObject.activeInHierarchy;
            if (!value && parentActive) Engine.Deactivate(this);
            active = value;
            if (value && parentActive) Engine.Activate(this);
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            if (c is Transform t)
            {
                if (transform != null)
                {
                    t.TakeOver(transform);
                    components.Remove(transform);
                }
                transform = t;
                components.Insert(0, c);
            }
            else components.Add(c);
        }

        public T AddComponent<T>() where T : Component
        {
            if (typeof(T) == typeof(RectTransform) && transform is RectTransform) return (T)(Component)transform;
            var c = (Component)Activator.CreateInstance(typeof(T), true);
            if (c is Graphic || c is Canvas || c is UI.Slider || c is UI.Button)
                if (!(transform is RectTransform)) Attach(new RectTransform());
            Attach(c);
            Engine.WakeComponent(c);
            return (T)c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (c is T found && !c.destroyed) return found;
            return default;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            Collect(this, list, includeInactive);
            return list.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> list, bool includeInactive)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            foreach (var c in go.components)
                if (c is T found && !c.destroyed) list.Add(found);
            foreach (var child in go.transform.children) Collect(child.gameObject, list, includeInactive);
        }

        /// <summary>Calls the named method on every enabled behaviour of this object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // Disabled behaviours and inactive objects get the message too, and a missing receiver
            // is silently ignored. Unity skips inactive objects and by default logs an error when
            // nothing receives it.
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) Messages.Call(mb, methodName, value);
        }

        /// <summary>The first active object of that name at any depth.</summary>
        public static GameObject Find(string name)
        {
            foreach (var root in Engine.Roots())
            {
                var hit = FindActive(root, name);
                if (hit != null) return hit;
            }
            return null;
        }

        static GameObject FindActive(GameObject go, string name)
        {
            if (!go.active) return null;
            // The whole name is compared, so a path with '/' only matches an object with that
            // literal name; Unity's GameObject.Find follows such a path.
            if (go.name == name) return go;
            foreach (var child in go.transform.children)
            {
                var hit = FindActive(child.gameObject, name);
                if (hit != null) return hit;
            }
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal bool awoken;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);

        /// <summary>A copy for Instantiate, not yet attached.</summary>
        internal virtual Component CloneComponent()
        {
            var c = (Component)MemberwiseClone();
            c.awoken = false;
            return c;
        }

        internal virtual void EngineAwake() { }
        internal virtual void EngineEnable() { }
        internal virtual void EngineDisable() { }
        internal virtual void EngineDestroy() { }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting enabled calls neither OnEnable nor OnDisable here, unlike Unity.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        internal Action updateCall, fixedUpdateCall;

        internal override Component CloneComponent() => Cloner.CloneBehaviour(this);
        internal override void EngineAwake() { Engine.Register(this); Messages.Call(this, "Awake", null); }
        internal override void EngineEnable() { if (enabled) Messages.Call(this, "OnEnable", null); }
        internal override void EngineDisable() { if (enabled) Messages.Call(this, "OnDisable", null); }
        internal override void EngineDestroy() { Messages.Call(this, "OnDestroy", null); }

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void StopCoroutine(IEnumerator routine) { Engine.StopCoroutine(this, routine); }
        public void Invoke(string methodName, float time) { Engine.QueueInvoke(this, methodName, time); }
        public static void print(object message) { Debug.Log(message); }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Vector3 eulerAngles { get; set; }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                if (parentTransform == value) return;
                if (parentTransform != null) parentTransform.children.Remove(this);
                else Engine.RemoveRoot(gameObject);
                parentTransform = value;
                if (value != null) value.children.Add(this);
                else Engine.AddRoot(gameObject);
            }
        }

        public Vector3 position
        {
            // World position is just the sum of local positions; parent rotation and scale are
            // ignored, unlike Unity.
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetSiblingIndex(int index)
        {
            if (parentTransform == null) return;
            var list = parentTransform.children;
            list.Remove(this);
            list.Insert(Math.Max(0, Math.Min(index, list.Count)), this);
        }

        /// <summary>A child by name or by a path "a/b"; inactive children too.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (var part in path.Split('/'))
            {
                Transform next = null;
                foreach (var c in t.children)
                    if (c.gameObject.name == part && !c.destroyed) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        public void Translate(Vector3 translation) { position = position + translation; }

        public void Rotate(Vector3 axis, float angle)
        {
            // Adds to the Euler angles and wraps each at 360 rather than composing rotations as
            // Unity does, so results differ when several axes change.
            Vector3 e = eulerAngles + axis.normalized * angle;
            eulerAngles = new Vector3(e.x % 360, e.y % 360, e.z % 360);
        }

        internal void TakeOver(Transform old)
        {
            localPosition = old.localPosition;
            localScale = old.localScale;
            eulerAngles = old.eulerAngles;
            parentTransform = old.parentTransform;
            children = old.children;
            foreach (var c in children) c.parentTransform = this;
            if (parentTransform != null)
                parentTransform.children[parentTransform.children.IndexOf(old)] = this;
        }

        internal override Component CloneComponent()
        {
            var t = (Transform)base.CloneComponent();
            t.parentTransform = null;
            t.children = new List<Transform>();
            return t;
        }

        internal void AttachChild(Transform child)
        {
            child.parentTransform = this;
            children.Add(child);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
        /// <summary>
        /// sizeDelta is centred on the origin, as if the pivot were centred; Unity also uses pivot
        /// and anchors.
        /// </summary>
        public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
    }
}
