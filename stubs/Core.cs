// Stand-in for UnityEngine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour, Transform)
// and for the engine's player loop behind it: messages looked up by name, coroutines, scene membership.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }

    public class Object
    {
        string objectName;
        internal bool destroyed;
        public virtual string name { get => objectName; set => objectName = value; }

        // A destroyed object tests false and equals null, as in the engine.
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);

        public static void DontDestroyOnLoad(Object target)
        {
            Engine.Root((target as GameObject) ?? ((Component)target).gameObject).kept = true;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject g = Engine.Clone((GameObject)(Object)original, null);
            g.name = original.name + "(Clone)";
            if (g.activeSelf && !Engine.loading) Engine.Activate(g);
            return (T)(Object)g;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept, prefab;
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; internal set; } = true;

        public GameObject(string name = "New Game Object", params Type[] types)
        {
            this.name = name;
            components.Add(types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            components[0].gameObject = this;
            prefab = Engine.prefabMode;
            if (!prefab) Engine.live.Add(this);
            foreach (Type t in types.Where(t => t != typeof(RectTransform))) AddComponent(t);
        }

        public Transform transform => (Transform)components[0];
        public bool activeInHierarchy => !destroyed && activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy);
        public bool CompareTag(string t) => tag == t;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour m && !prefab && !Engine.loading && activeInHierarchy) Engine.Wake(m);
            return c;
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was && !activeInHierarchy) Engine.Deactivate(this);
            if (!was && activeInHierarchy) Engine.Activate(this);
        }

        /// <summary>
        /// A tag that no active object carries gives null here, even if the tag is undefined; Unity
        /// throws for an undefined tag.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.live.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public bool CompareTag(string t) => gameObject.tag == t;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null;
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t; t = t.parent)
            {
                T c = t.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }

        internal Component CopyTo(GameObject g)
        {
            Component c = (Component)MemberwiseClone();
            c.gameObject = g;
            if (c is MonoBehaviour m)
            {
                m.awoken = m.started = false;
                m.running = new List<Coroutine>();
            }
            return c;
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting enabled calls neither OnEnable nor OnDisable in this stub, unlike Unity.
        /// </summary>
        public bool enabled { get; set; } = true;
        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal List<Coroutine> running = new List<Coroutine>();

        public Coroutine StartCoroutine(string methodName) => Engine.Start(this, methodName);

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in running.Where(c => c.name == methodName)) c.stopped = true;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in running) c.stopped = true;
        }
    }

    public sealed class Coroutine
    {
        internal string name;
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal bool stopped;
        internal int frame;
        internal float until;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;

        // Setting the parent keeps the world position and rotation.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Vector3 position
        {
            get => parentTransform is null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
            set => localPosition = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
        }

        public Quaternion rotation
        {
            get => parentTransform is null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * Vector3.forward;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
        public void Translate(Vector3 translation) => position += rotation * translation;
        public void Rotate(Vector3 axis, float angle) => localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
    }

    public class RectTransform : Transform { }

    public static class Time
    {
        /// <summary>
        /// Every frame lasts a fixed 0.02 seconds here, so time is the frame count times 0.02; in
        /// Unity deltaTime varies from frame to frame.
        /// </summary>
        public static float deltaTime => 0.02f;
        public static int frameCount { get; internal set; }
        public static float time => frameCount * deltaTime;
    }

    public static class Debug
    {
        /// <summary>
        /// Writes the message to standard output.
        /// </summary>
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        /// <summary>
        /// Only sets a flag that Host.Quit reads; the process keeps running until the input loop
        /// sees it.
        /// </summary>
        public static void Quit() => Engine.quit = true;
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        /// <summary>
        /// Values are kept in memory only and are cleared by Host.Reset, unlike Unity, which saves
        /// them to disk.
        /// </summary>
        public static int GetInt(string key) => ints.GetValueOrDefault(key);
        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public static class Resources
    {
        /// <summary>
        /// Only paths registered through Host.AddPrefab load; anything else gives null.
        /// </summary>
        public static T Load<T>(string path) where T : Object => Engine.prefabs.GetValueOrDefault(path) as T;
    }

    // The player loop: one frame is Start, physics, Update, coroutines, LateUpdate, then a pending scene load.
    internal static class Engine
    {
        internal static readonly List<GameObject> live = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static bool loading, prefabMode, quit;

        // A message is looked up by name on the script's class and its base classes, private ones included.
        internal static object Call(MonoBehaviour b, string message, params object[] args)
        {
            if (!methods.TryGetValue((b.GetType(), message), out MethodInfo m))
            {
                for (Type t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    m = t.GetMethod(message, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                }
                methods[(b.GetType(), message)] = m;
            }
            return m?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : args, null);
        }

        internal static void Send(GameObject g, string message, params object[] args)
        {
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
            {
                if (g.activeInHierarchy) Call(b, message, args);
            }
        }

        internal static void Wake(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (b.isActiveAndEnabled) Call(b, "OnEnable");
        }

        internal static void Activate(GameObject g)
        {
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
            {
                if (g.activeInHierarchy) Wake(b);
            }
            foreach (Transform c in g.transform)
            {
                if (c.gameObject.activeInHierarchy) Activate(c.gameObject);
            }
        }

        internal static void Deactivate(GameObject g)
        {
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>())
            {
                b.StopAllCoroutines();
                if (b.awoken && b.enabled) Call(b, "OnDisable");
            }
            foreach (Transform c in g.transform)
            {
                if (c.gameObject.activeSelf) Deactivate(c.gameObject);
            }
        }

        internal static GameObject Clone(GameObject o, Transform parent)
        {
            GameObject g = new GameObject(o.name) { tag = o.tag, layer = o.layer, activeSelf = o.activeSelf };
            g.transform.parent = parent;
            g.transform.localPosition = o.transform.localPosition;
            g.transform.localRotation = o.transform.localRotation;
            g.components.AddRange(o.components.Skip(1).Select(c => c.CopyTo(g)));
            foreach (Transform c in o.transform) Clone(c.gameObject, g.transform);
            return g;
        }

        internal static Coroutine Start(MonoBehaviour b, string name)
        {
            Coroutine c = new Coroutine { name = name, owner = b, routine = (IEnumerator)Call(b, name) };
            b.running.Add(c);
            coroutines.Add(c);
            Resume(c, true);
            return c;
        }

        // Runs a coroutine on to its next yield once the frame it waits for has come.
        static void Resume(Coroutine c, bool now = false)
        {
            if (!c.stopped && c.owner.gameObject.activeInHierarchy)
            {
                if (!now && (Time.frameCount <= c.frame || Time.time < c.until - 1e-4f)) return;
                if (c.routine.MoveNext() && !c.stopped)
                {
                    c.frame = Time.frameCount;
                    c.until = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
                    return;
                }
            }
            c.stopped = true;
            c.owner.running.Remove(c);
            coroutines.Remove(c);
        }

        static List<MonoBehaviour> Behaviours() => live.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        internal static void Frame()
        {
            Time.frameCount++;
            foreach (MonoBehaviour b in Behaviours())
            {
                if (!b.started && b.isActiveAndEnabled)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            Physics.Step();
            foreach (MonoBehaviour b in Behaviours()) if (b.started && b.isActiveAndEnabled) Call(b, "Update");
            foreach (Coroutine c in coroutines.ToList()) Resume(c);
            foreach (MonoBehaviour b in Behaviours()) if (b.started && b.isActiveAndEnabled) Call(b, "LateUpdate");
            SceneManager.LoadPending();
        }

        // Destroys every object that DontDestroyOnLoad does not keep, or all of them.
        internal static void Unload(bool all)
        {
            List<GameObject> doomed = live.Where(g => all || !Root(g).kept).ToList();
            if (!all)
            {
                foreach (MonoBehaviour b in doomed.SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.awoken))
                {
                    if (b.isActiveAndEnabled) Call(b, "OnDisable");
                    Call(b, "OnDestroy");
                }
            }
            foreach (GameObject g in doomed)
            {
                live.Remove(g);
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
            }
        }

        internal static GameObject Root(GameObject g) => g.transform.parent ? Root(g.transform.parent.gameObject) : g;

        // Builds a scene; its objects wake once it is whole.
        internal static void Build(Action build)
        {
            int first = live.Count;
            loading = true;
            build();
            loading = false;
            foreach (GameObject g in live.Skip(first).Where(g => !g.transform.parent).ToList())
            {
                if (g.activeSelf) Activate(g);
            }
        }
    }
}
