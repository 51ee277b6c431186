// Stand-in for Unity's engine core: objects, components, the lifecycle and the frame loop (plain, not Unity).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The host's side of the engine: it runs frames and can start an empty scene.</summary>
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();

        public static void NewScene()
        {
            foreach (var go in objects.ToList()) go.Destroy();
            // Every object is destroyed, whatever its hideFlags, and the clock resets to zero; in
            // Unity a scene load leaves DontSave objects alive and Time.time keeps running.
            Time.time = 0;
        }

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Time.frameCount++;
            foreach (var b in Live())
            {
                if (!b.started && b.isActiveAndEnabled) { b.started = true; b.Send("Start"); }
            }
            foreach (var b in Live()) if (b.isActiveAndEnabled) b.Send("Update");
            foreach (var b in Live()) b.RunRoutines();
            foreach (var b in objects.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList()) b.RunInvokes();
            foreach (var b in Live()) if (b.isActiveAndEnabled) b.Send("OnRenderObject");
            // Time grows without bound while isPlaying; in this stub nothing stops or wraps it at
            // the clip's end, as Unity does.
            foreach (var a in objects.SelectMany(g => g.components).OfType<AudioSource>()) if (a.isPlaying) a.time += deltaTime;
        }

        static List<MonoBehaviour> Live() =>
            objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
    }

    public class Object
    {
        public string name;
        public HideFlags hideFlags;
        internal bool destroyed;

        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();

        public static void DestroyImmediate(GameObject obj) => obj.Destroy();

        public static T Instantiate<T>(T original) where T : Component =>
            Copy(original.gameObject, null).components[original.gameObject.components.IndexOf(original)] as T;

        // Copies a GameObject with its children and components, at the scene's root as Unity does; fields keep the references they hold.
        static GameObject Copy(GameObject src, Transform parent)
        {
            bool root = parent == null;
            var go = (GameObject)src.MemberwiseClone();
            go.components = new List<Component>();
            go.active = !root && src.active;
            Engine.objects.Add(go);
            foreach (var c in src.components)
            {
                var copy = (Component)c.MemberwiseClone();
                copy.gameObject = go;
                copy.Reset();
                go.components.Add(copy);
                if (c == src.transform) go.transform = (Transform)copy;
            }
            go.transform.parentT = parent;
            parent?.children.Add(go.transform);
            foreach (var child in src.transform.children) Copy(child.gameObject, go.transform);
            if (root) go.SetActive(src.active);
            return go;
        }

        // Calls a message (Awake, Update, ...) declared on the class or its bases, private or not.
        internal void Send(string message)
        {
            for (var t = GetType(); t != typeof(Object); t = t.BaseType)
            {
                var m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null) { m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null); return; }
            }
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            var o = new T();
            o.Send("Awake");
            o.Send("OnEnable");
            return o;
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true;

        public Transform transform { get; internal set; }

        public GameObject(string name = "New Game Object", params Type[] components)
        {
            this.name = name;
            Engine.objects.Add(this);
            transform = (Transform)AddComponent(components.FirstOrDefault(typeof(Transform).IsAssignableFrom) ?? typeof(Transform));
            foreach (var t in components) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            c.name = name;
            components.Add(c);
            if (c is MonoBehaviour b && activeInHierarchy) b.Activate(true);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy) Changed(!was);
        }

        internal void Changed(bool on)
        {
            foreach (var b in components.OfType<MonoBehaviour>().ToList()) b.Activate(on);
            foreach (var child in transform.children.ToList()) if (child.gameObject.active) child.gameObject.Changed(on);
        }

        internal IEnumerable<T> InChildren<T>()
        {
            if (!activeInHierarchy) return Enumerable.Empty<T>();
            return components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.InChildren<T>()));
        }

        /// <summary>
        /// Marks the object and its children destroyed at once without sending OnDisable or
        /// OnDestroy, which Unity calls.
        /// </summary>
        internal void Destroy()
        {
            foreach (var child in transform.children.ToList()) child.gameObject.Destroy();
            destroyed = true;
            components.ForEach(c => c.destroyed = true);
            Engine.objects.Remove(this);
            transform.parent?.children.Remove(transform);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        internal virtual void Reset() { }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.InChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => gameObject.InChildren<T>().ToArray();

        /// <summary>
        /// Inactive ancestors are searched too, unlike Unity's GetComponentInParent, which by
        /// default skips inactive objects.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var c = t.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }
    }

    public class Behaviour : Component
    {
        bool on = true;

        public bool enabled
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                if (this is MonoBehaviour && gameObject.activeInHierarchy) Send(on ? "OnEnable" : "OnDisable");
            }
        }

        public bool isActiveAndEnabled => on && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        class Routine { public IEnumerator body; public float until; public int frame; }

        internal bool awoken, started;
        List<Routine> routines = new List<Routine>();
        List<(float time, string method)> invokes = new List<(float, string)>();

        internal override void Reset()
        {
            awoken = started = false;
            routines = new List<Routine>();
            invokes = new List<(float, string)>();
        }

        internal void Activate(bool on)
        {
            if (on)
            {
                if (!awoken) { awoken = true; Send("Awake"); }
                if (enabled && gameObject.activeInHierarchy) Send("OnEnable");
            }
            else
            {
                if (enabled) Send("OnDisable");
                StopAllCoroutines();
            }
        }

        /// <summary>
        /// Returns nothing and runs even on an inactive object, unlike Unity, which returns a
        /// Coroutine and refuses to start one on an inactive object.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            var r = new Routine { body = routine };
            routines.Add(r);
            Step(r);
        }

        public void StopAllCoroutines() => routines.Clear();

        void Step(Routine r)
        {
            r.frame = Time.frameCount;
            if (!r.body.MoveNext()) { routines.Remove(r); return; }
            // Only WaitForSeconds delays; any other yielded value, a nested IEnumerator included,
            // waits one frame, unlike Unity, which runs a nested IEnumerator to its end first.
            r.until = r.body.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
        }

        internal void RunRoutines()
        {
            foreach (var r in routines.ToList())
            {
                if (routines.Contains(r) && r.frame != Time.frameCount && Time.time >= r.until) Step(r);
            }
        }

        public void Invoke(string methodName, float time) => invokes.Add((Time.time + time, methodName));

        internal void RunInvokes()
        {
            foreach (var i in invokes.Where(i => Time.time >= i.time).ToList())
            {
                invokes.Remove(i);
                if (this) Send(i.method);
            }
        }

        public static void print(object message) => Debug.Log(message);
    }

    public sealed class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        internal override void Reset() => children = new List<Transform>();

        public Transform parent { get => parentT; set => SetParent(value); }

        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            bool was = gameObject.activeInHierarchy;
            parentT?.children.Remove(this);
            parentT = parent;
            parent?.children.Add(this);
            if (worldPositionStays) { position = pos; rotation = rot; }
            if (was != gameObject.activeInHierarchy) gameObject.Changed(!was);
        }

        Vector3 lossyScale => parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale);

        public Vector3 position
        {
            get => parentT == null ? localPosition : parentT.rotation * Vector3.Scale(parentT.lossyScale, localPosition) + parentT.position;
            set => localPosition = parentT == null ? value : Vector3.Scale(Quaternion.Inverse(parentT.rotation) * (value - parentT.position), Vector3.Inverse(parentT.lossyScale));
        }

        public Quaternion rotation
        {
            get => parentT == null ? localRotation : parentT.rotation * localRotation;
            set => localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }

        public Vector3 eulerAngles => rotation.eulerAngles;
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }

        public Matrix4x4 localToWorldMatrix => Matrix4x4.TRS(position, rotation, lossyScale);
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }

    [Flags]
    public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class FormerlySerializedAs : Attribute
    {
        public FormerlySerializedAs(string oldName) { }
    }
}
