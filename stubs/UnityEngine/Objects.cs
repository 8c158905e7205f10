// Stand-in for the Unity engine (UnityEngine), which cannot run here: objects, components,
// transforms and the messages Unity sends to scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var source = original is Component c ? c.gameObject : original as GameObject;
            // The copy keeps the original's name in this stub, whereas Unity adds "(Clone)" to the
            // name of an instantiated object.
            var copy = source.Clone(null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.Activate();
            return (T)(original is Component oc ? copy.GetComponent(oc.GetType()) : (Object)copy);
        }

        public static void Destroy(Object obj) { if (obj) Engine.pendingDestroy.Add(obj); }

        public static void DestroyImmediate(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go) go.DestroyNow();
            else if (obj is Component c) c.gameObject.RemoveComponent(c);
        }

        public static T[] FindObjectsOfType<T>() where T : Component =>
            Engine.AllObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

        public override string ToString() => name;
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal bool active = true;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.Attach(this);
            components.Add(transform);
            Engine.roots.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool before = activeInHierarchy;
            active = value;
            if (before && !activeInHierarchy) Deactivate();
            else if (!before && activeInHierarchy) Activate();
        }

        // Awake and OnEnable, parent first, for every object that has just become active.
        internal void Activate()
        {
            if (!Engine.loaded || !activeInHierarchy) return;
            foreach (var c in components.OfType<MonoBehaviour>().ToList())
            {
                if (!c.awoken) { c.awoken = true; c.Send("Awake"); }
                if (c.enabled && !c.destroyed) c.Send("OnEnable");
            }
            foreach (var child in transform.children.ToList()) child.gameObject.Activate();
        }

        void Deactivate()
        {
            if (!Engine.loaded) return;
            foreach (var c in components.OfType<MonoBehaviour>().ToList())
            {
                Engine.StopCoroutines(c, null);
                if (c.enabled && c.awoken) c.Send("OnDisable");
            }
            foreach (var child in transform.children.ToList())
                if (child.gameObject.active) child.gameObject.Deactivate();
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();
        internal Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            c.Attach(this);
            components.Add(c);
            if (c is MonoBehaviour mb && Engine.loaded && activeInHierarchy)
            {
                mb.awoken = true;
                mb.Send("Awake");
                if (mb.enabled) mb.Send("OnEnable");
            }
            return c;
        }

        internal void RemoveComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (Engine.loaded && activeInHierarchy && mb.enabled && mb.awoken) mb.Send("OnDisable");
                Engine.StopCoroutines(mb, null);
                Engine.CancelInvokes(mb, null);
            }
            c.destroyed = true;
            components.Remove(c);
        }

        internal void DestroyNow()
        {
            SetActive(false);
            foreach (var child in transform.children.ToList()) child.gameObject.DestroyNow();
            foreach (var c in components.ToList()) RemoveComponent(c);
            destroyed = true;
            transform.SetParent(null);
            Engine.roots.Remove(this);
        }

        internal GameObject Clone(Transform parent)
        {
            var copy = new GameObject(name) { tag = tag, layer = layer, active = active };
            copy.transform.SetParent(parent);
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            foreach (var c in components.Where(c => c is not Transform))
            {
                var cc = c.CloneFor(copy);
                copy.components.Add(cc);
            }
            foreach (var child in transform.children.ToList()) child.gameObject.Clone(copy.transform);
            return copy;
        }

        /// <summary>
        /// Only an exact name match counts in this stub, whereas Unity's GameObject.Find also takes
        /// a path such as "Parent/Child" when the name contains a slash.
        /// </summary>
        public static GameObject Find(string name) => Engine.AllObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, while Unity throws a
        /// UnityException for it.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.AllObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();

        /// <summary>
        /// Nothing is reported when no component has the method, whereas Unity's SendMessage by
        /// default logs an error for a message with no receiver.
        /// </summary>
        public void SendMessage(string method)
        {
            foreach (var c in components.OfType<MonoBehaviour>().ToList()) c.Send(method);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; private set; }
        public Transform transform => gameObject.transform;

        internal virtual void Attach(GameObject owner) { gameObject = owner; name = owner.name; }

        internal virtual Component CloneFor(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.Attach(owner);
            copy.OnCloned();
            return copy;
        }

        internal virtual void OnCloned() { }

        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
        /// <summary>
        /// Any string is compared as it is here, while Unity logs an error when CompareTag is given
        /// a tag that is not defined.
        /// </summary>
        public bool CompareTag(string t) => gameObject.tag == t;
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour mb && Engine.loaded && gameObject.activeInHierarchy && mb.awoken)
                    mb.Send(value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal override void OnCloned() { awoken = false; started = false; }

        internal static MethodInfo Find(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out var m))
            {
                for (var t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
                    m = t.GetMethods(Any | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
                methods[(type, name)] = m;
            }
            return m;
        }

        internal bool Handles(string name) => Find(GetType(), name) != null;

        /// <summary>Calls a message the way Unity does: private methods too, exceptions logged.</summary>
        internal object Send(string name, params object[] args)
        {
            var m = Find(GetType(), name);
            if (m == null || destroyed) return null;
            try
            {
                var values = new object[m.GetParameters().Length];
                Array.Copy(args, values, Math.Min(args.Length, values.Length));
                return m.Invoke(this, values);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        public void print(object message) => Debug.Log(message);

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);
        public Coroutine StartCoroutine(string methodName) =>
            Send(methodName) is IEnumerator e ? Engine.StartCoroutine(this, e, methodName) : null;
        public void StopCoroutine(string methodName) => Engine.StopCoroutines(this, methodName);

        public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.Invocation(this, methodName, Time.time + time, -1));
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.invokes.Add(new Engine.Invocation(this, methodName, Time.time + time, repeatRate));
        public void CancelInvoke() => Engine.CancelInvokes(this, null);
        public bool IsInvoking() => Engine.invokes.Any(i => i.owner == this);
        public bool IsInvoking(string methodName) => Engine.invokes.Any(i => i.owner == this && i.method == methodName);
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal string name;
        internal IEnumerator routine;
        internal float resumeAt;
        internal int resumeFrame;
        internal bool stopped;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent => parentTransform;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// The local position and rotation are kept, so the world pose changes with the new parent;
        /// Unity's SetParent(parent) keeps the world position and rotation by default.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            if (parentTransform != null) parentTransform.children.Remove(this);
            else Engine.roots.Remove(gameObject);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
            else if (!gameObject.destroyed) Engine.roots.Add(gameObject);
        }

        public Vector3 position
        {
            // World position ignores scale because this Transform has none; in Unity the parent's
            // scale also multiplies localPosition.
            get => parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
            set => localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * Vector3.forward;

        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(Vector3 translation) => position += rotation * translation;

        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));

        public void LookAt(Transform target)
        {
            var dir = target.position - position;
            if (dir.magnitude > 1e-6f) rotation = Quaternion.LookRotation(dir);
        }
    }
}
