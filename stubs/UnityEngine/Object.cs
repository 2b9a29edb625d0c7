// Stand-in for the Unity engine (not Unity's code): the object model, its lifecycle and the frame
// loop that the game's scripts run on. It draws nothing; a host program builds the scenes and
// drives the frames through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public string name { get; set; }

        public static implicit operator bool(Object o) { return !IsNull(o); }
        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object other ? this == other : (o == null && IsNull(this)); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        /// <summary>
        /// Returns the name alone in this stub, unlike Unity, whose ToString also gives the type in
        /// brackets after the name.
        /// </summary>
        public override string ToString() { return name; }

        internal Object CloneShallow() { return (Object)MemberwiseClone(); }

        public static void Destroy(Object obj) { Destroy(obj, 0); }
        public static void Destroy(Object obj, float t) { if (obj) Engine.ScheduleDestroy(obj, t); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // This stub marks the root above any target as kept, so a child takes its whole
            // hierarchy along, unlike Unity, which keeps only root objects and logs a warning for
            // a child.
            if (go) go.transform.root.gameObject.keep = true;
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Clone(original, position, rotation); }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool asset, keep, activeSelfValue = true;
        /// <summary>
        /// Any string is accepted as a tag in this stub, unlike Unity, which throws when a tag is
        /// not defined in its tag list, also in CompareTag and FindGameObjectsWithTag.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.objects.Add(this);
            foreach (Type t in types) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        public bool activeSelf { get { return activeSelfValue; } }
        public bool activeInHierarchy { get { return activeSelfValue && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public void SetActive(bool value)
        {
            if (value == activeSelfValue) return;
            bool was = activeInHierarchy;
            activeSelfValue = value;
            if (was != activeInHierarchy) Engine.ActiveChanged(this, !was);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type t)
        {
            Component c = (Component)Activator.CreateInstance(t);
            c.gameObject = this;
            components.Add(c);
            Engine.Added(c);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public Component GetComponent(Type t) { return components.FirstOrDefault(t.IsInstanceOfType); }
        public T GetComponentInChildren<T>() { return transform.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return transform.GetComponentsInChildren<T>(); }
        public bool CompareTag(string t) { return tag == t; }
        public void SendMessage(string method) { foreach (Component c in components.ToArray()) Engine.Call(c, method); }

        /// <summary>
        /// Matches the exact name only, unlike Unity, whose Find also takes a path of names joined
        /// by slashes.
        /// </summary>
        public static GameObject Find(string name) { return Engine.Live().FirstOrDefault(g => g.activeInHierarchy && g.name == name); }
        public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.Live().Where(g => g.activeInHierarchy && g.tag == tag).ToArray(); }
    }

    public class Component : Object
    {
        GameObject owner;
        public GameObject gameObject { get { return owner; } internal set { owner = value; } }
        public Transform transform { get { return owner.transform; } }
        public new string name { get { return owner.name; } set { owner.name = value; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }
        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public Component GetComponent(Type t) { return owner.GetComponent(t); }
        public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
        /// <summary>
        /// Checks every ancestor whatever its active state, unlike Unity, which by default skips
        /// inactive GameObjects here.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent) { T c = t.gameObject.GetComponent<T>(); if (c != null) return c; }
            return default(T);
        }
        public bool CompareTag(string t) { return owner.tag == t; }
    }

    public class Behaviour : Component
    {
        bool enabledValue = true;
        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (value == enabledValue) return;
                enabledValue = value;
                if (gameObject != null && gameObject.activeInHierarchy && this is MonoBehaviour mb && mb.awoken)
                    Engine.Call(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class Coroutine
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal readonly MonoBehaviour owner;
        internal readonly string method;
        internal float waitUntil = -1;
        internal int resumeFrame;
        internal bool done;
        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string method) { this.owner = owner; this.method = method; stack.Push(routine); }
    }

    public class YieldInstruction { }
    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal List<Coroutine> coroutines = new List<Coroutine>();
        internal List<Engine.Pending> invokes = new List<Engine.Pending>();

        public static void print(object message) { Debug.Log(message); }

        public void Invoke(string method, float time) { invokes.Add(new Engine.Pending { method = method, due = Time.time + time, repeat = -1 }); }
        public void InvokeRepeating(string method, float time, float repeatRate) { invokes.Add(new Engine.Pending { method = method, due = Time.time + time, repeat = repeatRate }); }
        public void CancelInvoke() { invokes.Clear(); }

        public Coroutine StartCoroutine(IEnumerator routine) { return StartCoroutine(routine, null); }
        /// <summary>
        /// The coroutine starts even when the GameObject is inactive, unlike Unity, which refuses
        /// to start it there and logs an error.
        /// </summary>
        Coroutine StartCoroutine(IEnumerator routine, string method)
        {
            Coroutine c = new Coroutine(this, routine, method);
            coroutines.Add(c);
            Engine.Step(c);
            return c;
        }
        public Coroutine StartCoroutine(string method, object value)
        {
            MethodInfo m = Engine.Method(GetType(), method, 1);
            return StartCoroutine((IEnumerator)m.Invoke(this, new[] { value }), method);
        }
        public void StopCoroutine(string method) { foreach (Coroutine c in coroutines.Where(c => c.method == method)) c.done = true; }
        public void StopAllCoroutines() { foreach (Coroutine c in coroutines) c.done = true; }
    }
}
