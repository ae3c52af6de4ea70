// Stand-in for Unity's object model: Object (with Instantiate and Destroy), GameObject, Component,
// Transform, Behaviour and MonoBehaviour, with the messages that Engine sends to the scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    /// <summary>
    /// Declares no == operator, so a destroyed object still compares unequal to null, unlike Unity,
    /// whose Object equality treats destroyed objects as null.
    /// </summary>
    public class Object
    {
        public string name;
        [NonSerialized] internal bool destroyed;

        public static T Instantiate<T>(T original) where T : Object => Clone(original, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Instantiate(original, position, rotation, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return Clone(original, go => { go.transform.parent = parent; go.transform.position = position; go.transform.rotation = rotation; });
        }

        /// <summary>
        /// Only a GameObject is queued for destruction; any other object, such as a component,
        /// stays as it is, unlike Unity, which removes it.
        /// </summary>
        public static void Destroy(Object obj) { if (obj is GameObject go) Engine.doomed.Add(go); }

        public static T[] FindObjectsOfType<T>() => Engine.Live<T>().ToArray();

        // Copies a GameObject's hierarchy (or any other object) with all its fields; references into the
        // copied hierarchy point at the copies, other engine objects are shared, everything else is copied.
        static T Clone<T>(T original, Action<GameObject> place) where T : Object
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root = original as GameObject ?? (original as Component)?.gameObject;
            var sources = root == null ? new List<Object> { original }
                : root.transform.Hierarchy().SelectMany(t => t.gameObject.components.Prepend<Object>(t.gameObject)).ToList();
            foreach (Object o in sources) map[o] = RuntimeHelpers.GetUninitializedObject(o.GetType());
            foreach (Object o in sources) CopyFields(o, map[o], map);
            T copy = (T)map[original];
            if (root == null) { copy.name = original.name + "(Clone)"; return copy; }
            var top = (GameObject)map[root];
            top.name = root.name + "(Clone)";
            top.prefab = false;
            top.transform.parentField = null;
            foreach (Object o in sources.OfType<GameObject>()) Engine.objects.Add((GameObject)map[o]);
            place?.Invoke(top);
            if (top.Live && !Engine.loading) Engine.Activate(top);
            return copy;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (Type t = from.GetType(); t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsDefined(typeof(NonSerializedAttribute), false)) f.SetValue(to, Copy(f.GetValue(from), map));
        }

        static object Copy(object v, Dictionary<object, object> map)
        {
            if (v == null || v is string || v is Delegate || v is Type || v.GetType().IsValueType) return v;
            if (map.TryGetValue(v, out object c)) return c;
            if (v is Object) return v;
            if (v is Array a)
            {
                var b = (Array)a.Clone();
                map[v] = b;
                for (int i = 0; i < b.Length; i++) b.SetValue(Copy(a.GetValue(i), map), i);
                return b;
            }
            map[v] = c = RuntimeHelpers.GetUninitializedObject(v.GetType());
            CopyFields(v, c, map);
            return c;
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal List<Component> components = new List<Component>();
        internal bool active = true, prefab;

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        // In the running scene: not destroyed, and not part of a prefab that the host keeps out of it.
        internal bool Live => activeInHierarchy && !destroyed && !transform.root.gameObject.prefab;

        // For the host: marks this hierarchy as a prefab, which is never updated, found or hit.
        public void KeepAsPrefab() => prefab = true;

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T t) return t;
            return default;
        }

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T GetComponentInParent<T>() => transform.GetComponentInParent<T>();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (Live && !Engine.loading) c.OnActivated();
            return c;
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            // Deactivating sends no OnDisable to the scripts, unlike Unity.
            if (value && Live && !Engine.loading) Engine.Activate(this);
        }

        /// <summary>
        /// Matches a whole name only, unlike Unity, which also takes a path with '/'.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.Live);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public bool CompareTag(string tag) => gameObject.tag == tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
                if (t.GetComponent<T>() is T c) return c;
            return default;
        }

        internal virtual void OnActivated() { }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        internal Transform parentField;
        internal List<Transform> children = new List<Transform>();

        // Like Unity, a new parent keeps the world position and rotation.
        public Transform parent
        {
            get => parentField;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentField?.children.Remove(this);
                parentField = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Transform root => parent == null ? this : parent.root;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value, Vector3.up); }
        public Vector3 up => rotation * Vector3.up;
        public void Translate(Vector3 v) => position += rotation * v;
        public void Rotate(Vector3 euler) => localRotation = localRotation * Quaternion.Euler(euler);
        public void LookAt(Vector3 point) => rotation = Quaternion.LookRotation(point - position, Vector3.up);
        public void LookAt(Transform target) => LookAt(target.position);
        public void LookAt(Transform target, Vector3 worldUp) => rotation = Quaternion.LookRotation(target.position - position, worldUp);
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

        internal IEnumerable<Transform> Hierarchy() => children.ToList().SelectMany(c => c.Hierarchy()).Prepend(this);
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field: changing it sends neither OnEnable nor OnDisable, unlike Unity's enabled
        /// property.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, started;
        [NonSerialized] internal List<Routine> routines;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal class Routine { public IEnumerator it; public float until; public int frame; }

        /// <summary>
        /// Only the string form exists, and it returns nothing, whereas Unity also takes an
        /// IEnumerator and returns a Coroutine.
        /// </summary>
        public void StartCoroutine(string methodName)
        {
            var r = new Routine { it = (IEnumerator)Method(methodName).Invoke(this, null) };
            (routines ??= new List<Routine>()).Add(r);
            Resume(r);
        }

        void Resume(Routine r)
        {
            if (!r.it.MoveNext()) { routines.Remove(r); return; }
            r.frame = Engine.frame;
            r.until = r.it.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
        }

        // Coroutines stop with their object; the others go on after a frame or their wait.
        internal void RunRoutines()
        {
            foreach (Routine r in routines?.ToList() ?? new List<Routine>())
                if (!gameObject.Live) routines.Remove(r);
                else if (Engine.frame > r.frame && Time.time >= r.until) Resume(r);
        }

        MethodInfo Method(string name)
        {
            if (!methods.TryGetValue((GetType(), name), out MethodInfo m))
                methods[(GetType(), name)] = m = GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return m;
        }

        internal void Send(string message, params object[] args)
        {
            MethodInfo m = Method(message);
            try { m?.Invoke(this, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        internal override void OnActivated()
        {
            if (!awoken) { awoken = true; Send("Awake"); }
            if (enabled) Send("OnEnable");
        }
    }

    public sealed class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored, so adding a script does not add the required component, unlike
        /// Unity.
        /// </summary>
        public RequireComponent(Type type) { }
    }
}
