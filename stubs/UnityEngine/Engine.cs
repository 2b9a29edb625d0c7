// Stand-in for the Unity engine (not Unity's code): the frame loop, copies of objects, messages,
// contacts that the host reports, and scene loading handed to the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Pending { public string method; public float due, repeat; }
        class Contact { public GameObject a, b; public Vector2 point; }
        class Doomed { public Object obj; public float due; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> awakeQueue = new List<MonoBehaviour>();
        static readonly List<Contact> contacts = new List<Contact>();
        static readonly List<Doomed> doomed = new List<Doomed>();
        static readonly List<Action> later = new List<Action>();
        static bool building;
        internal static float frameTime = 0.02f;

        /// <summary>Called with the name of each scene the code loads; the host builds it.</summary>
        public static Action<string> sceneBuilder;
        static string pendingScene;
        public static bool quit { get; internal set; }

        internal static IEnumerable<GameObject> Live() { return objects.Where(g => !g.asset && !g.destroyed).ToList(); }

        /// <summary>Ends every object, kept ones too, and resets the clock: a fresh start of the game.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.ToList()) Kill(g);
            objects.Clear(); awakeQueue.Clear(); contacts.Clear(); doomed.Clear(); later.Clear();
            Time.Reset(); Input.Clear(); pendingScene = null; quit = false;
        }

        /// <summary>Marks an object and its children as an asset (a prefab): it never runs, and Instantiate copies it.</summary>
        public static GameObject Prefab(GameObject go)
        {
            foreach (Transform t in go.transform.Hierarchy()) t.gameObject.asset = true;
            return go;
        }

        /// <summary>Ends the current scene, lets the host build the named one, then wakes what it built.</summary>
        public static void LoadScene(string name)
        {
            pendingScene = null;
            foreach (GameObject g in Live().Where(g => g.transform.parent == null && !g.keep)) Kill(g);
            contacts.Clear();
            objects.RemoveAll(g => g.asset);
            Application.loadedLevelName = name;
            building = true;
            try { sceneBuilder?.Invoke(name); }
            finally { building = false; }
            Wake();
        }

        internal static void RequestScene(string name) { pendingScene = name; }

        /// <summary>Runs a service's answer at the start of the next frame, as a callback from outside the frame.</summary>
        internal static void Later(Action answer) { later.Add(answer); }

        static void Wake()
        {
            while (awakeQueue.Count > 0)
            {
                MonoBehaviour mb = awakeQueue[0];
                awakeQueue.RemoveAt(0);
                if (!mb.awoken && !mb.destroyed && !mb.gameObject.asset && mb.gameObject.activeInHierarchy) Awaken(mb);
            }
        }

        static void Awaken(MonoBehaviour mb)
        {
            mb.awoken = true;
            Call(mb, "Awake");
            if (mb.enabled && !mb.destroyed) Call(mb, "OnEnable");
        }

        internal static void Added(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || c.gameObject.asset) return;
            if (building) awakeQueue.Add(mb);
            else if (c.gameObject.activeInHierarchy) Awaken(mb);
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (go.asset) return;
            foreach (Transform t in go.transform.Hierarchy())
            {
                if (t != go.transform && !t.gameObject.activeSelf) continue;
                foreach (MonoBehaviour mb in t.gameObject.components.OfType<MonoBehaviour>().ToList())
                {
                    if (nowActive) { if (!mb.awoken) Awaken(mb); else if (mb.enabled) Call(mb, "OnEnable"); }
                    else if (mb.awoken)
                    {
                        foreach (Coroutine c in mb.coroutines) c.done = true;
                        if (mb.enabled) Call(mb, "OnDisable");
                    }
                }
            }
        }

        // ---- messages

        internal static MethodInfo Method(Type t, string name, int args)
        {
            for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
                if (m != null) return m;
            }
            return null;
        }

        internal static void Call(Component c, string method, params object[] args)
        {
            if (!(c is MonoBehaviour)) return;
            MethodInfo m = Method(c.GetType(), method, args.Length);
            if (m == null) return;
            try
            {
                object r = m.Invoke(c, args);
                // Any message that returns an IEnumerator becomes a coroutine here, Awake and
                // Update too, which Unity does not run as coroutines.
                if (r is IEnumerator e) ((MonoBehaviour)c).StartCoroutine(e);
            }
            catch (TargetInvocationException ex) { Debug.LogError(c.GetType().Name + "." + method + ": " + ex.InnerException); }
        }

        // ---- contacts the host reports

        /// <summary>A contact begins between a and b at point: trigger messages where either has a trigger collider, else collision messages.</summary>
        public static void BeginContact(GameObject a, GameObject b, Vector2 point)
        {
            Contact c = new Contact { a = a, b = b, point = point };
            contacts.Add(c);
            Message(c, "Enter");
        }

        public static void EndContact(GameObject a, GameObject b)
        {
            foreach (Contact c in contacts.Where(c => (c.a == a && c.b == b) || (c.a == b && c.b == a)).ToList())
            {
                contacts.Remove(c);
                Message(c, "Exit");
            }
        }

        static void Message(Contact c, string phase)
        {
            if (!c.a || !c.b) return;
            bool trigger = c.a.components.Concat(c.b.components).OfType<Collider2D>().Any(x => x.isTrigger);
            Send(c.a, c.b, c.point, phase, trigger);
            Send(c.b, c.a, c.point, phase, trigger);
        }

        static void Send(GameObject to, GameObject other, Vector2 point, string phase, bool trigger)
        {
            object arg;
            // An object with no collider gets a BoxCollider2D added to it just to be passed here,
            // a side effect Unity never has, since there only colliders make contacts.
            if (trigger) arg = other.GetComponent<Collider2D>() ?? other.AddComponent<BoxCollider2D>();
            else arg = new Collision2D { gameObject = other, contacts = new[] { new ContactPoint2D { point = point } } };
            string method = (trigger ? "OnTrigger" : "OnCollision") + phase + "2D";
            // Unity hands contacts to disabled scripts too.
            foreach (Component comp in to.components.ToList()) if (to && !comp.destroyed) Call(comp, method, arg);
        }

        // ---- the frame

        /// <summary>Runs one frame of dt seconds (before the time scale); loads a scene the code asked for at its end.</summary>
        public static void Frame(float dt)
        {
            frameTime = dt;
            Time.Advance(dt);
            foreach (Action answer in later.ToList())
            {
                later.Remove(answer);
                try { answer(); } catch (Exception ex) { Debug.LogError(ex); }
            }
            List<MonoBehaviour> live = Behaviours();
            foreach (MonoBehaviour mb in live)
                if (!mb.started && Runs(mb)) { mb.started = true; Call(mb, "Start"); }
            // Bodies move once per frame by the scaled frame time, not in fixed physics steps as
            // in Unity, and nothing here stops them at colliders; contacts come only from the
            // host.
            foreach (Rigidbody2D rb in Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Rigidbody2D>())
            {
                // Kinematic bodies do not move at all here; in Unity a kinematic Rigidbody2D still
                // moves by its velocity, just without gravity or forces.
                if (rb.isKinematic) continue;
                rb.velocity += Physics2D.gravity * rb.gravityScale * Time.deltaTime;
                rb.velocity *= 1f / (1f + Time.deltaTime * rb.drag);
                rb.transform.position += (Vector3)(rb.velocity * Time.deltaTime);
                if (rb.angularVelocity != 0) rb.transform.Rotate(0, 0, rb.angularVelocity * Time.deltaTime);
            }
            foreach (Contact c in contacts.ToList())
            {
                if (!c.a || !c.b || !c.a.activeInHierarchy || !c.b.activeInHierarchy) { contacts.Remove(c); continue; }
                Message(c, "Stay");
            }
            // Update is the only per-frame message: FixedUpdate and LateUpdate, which Unity also
            // sends, are never called here.
            foreach (MonoBehaviour mb in live) if (mb.started && Runs(mb)) Call(mb, "Update");
            foreach (MonoBehaviour mb in Behaviours())
            {
                foreach (Pending p in mb.invokes.Where(p => p.due <= Time.time).ToList())
                {
                    if (p.repeat > 0) p.due += p.repeat; else mb.invokes.Remove(p);
                    if (!mb.destroyed) Call(mb, p.method);
                }
                foreach (Coroutine c in mb.coroutines.ToList()) if (!c.done && c.waitUntil <= Time.time && c.resumeFrame <= Time.frameCount) Step(c);
                mb.coroutines.RemoveAll(c => c.done);
            }
            foreach (Doomed d in doomed.Where(d => d.due <= Time.time).ToList())
            {
                doomed.Remove(d);
                if (d.obj is GameObject g) Kill(g);
                else if (d.obj is Component comp && !comp.destroyed) { comp.destroyed = true; comp.gameObject.components.Remove(comp); Call(comp, "OnDestroy"); }
                else d.obj.destroyed = true;
            }
            if (pendingScene != null) LoadScene(pendingScene);
        }

        static List<MonoBehaviour> Behaviours() { return Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList(); }
        static bool Runs(MonoBehaviour mb) { return mb.enabled && mb.awoken && !mb.destroyed && mb.gameObject.activeInHierarchy; }

        internal static void Step(Coroutine c)
        {
            while (c.stack.Count > 0)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex) { Debug.LogError(c.owner.GetType().Name + " coroutine: " + ex); c.done = true; return; }
                if (!more) { c.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator inner) { c.stack.Push(inner); continue; }
                // Any other yielded value, a Coroutine from StartCoroutine included, waits one
                // frame; Unity waits for that coroutine to finish.
                c.waitUntil = y is WaitForSeconds w ? Time.time + w.seconds : 0;
                c.resumeFrame = Time.frameCount + 1;
                return;
            }
            c.done = true;
        }

        internal static void ScheduleDestroy(Object obj, float t) { doomed.Add(new Doomed { obj = obj, due = Time.time + t }); }

        static void Kill(GameObject g)
        {
            if (g.destroyed) return;
            foreach (Transform child in g.transform.children.ToList()) Kill(child.gameObject);
            foreach (Component c in g.components.ToList())
            {
                if (c is MonoBehaviour mb && mb.awoken)
                {
                    if (mb.enabled && g.activeInHierarchy) Call(mb, "OnDisable");
                    Call(mb, "OnDestroy");
                }
                c.destroyed = true;
            }
            g.destroyed = true;
            if (g.transform.parentValue != null) g.transform.parentValue.children.Remove(g.transform);
            objects.Remove(g);
        }

        // ---- Instantiate

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            // A Material or other plain asset comes back as the same instance, where Unity's
            // Instantiate makes a copy.
            if (source == null) return original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            bool wasBuilding = building;
            building = true;
            GameObject copy = CopyTree(source, map);
            copy.name = source.name + "(Clone)";
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            foreach (Object o in map.Values) if (o is Component c && !(c is Transform)) Remap(c, map);
            building = wasBuilding;
            if (!building) Wake();
            return map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            go.tag = src.tag; go.layer = src.layer; go.activeSelfValue = src.activeSelfValue;
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            if (src.transform is RectTransform rs) { RectTransform rt = (RectTransform)go.transform; rt.anchoredPosition = rs.anchoredPosition; rt.sizeDelta = rs.sizeDelta; }
            foreach (Component c in src.components.Where(c => !(c is Transform)))
            {
                Component n = (Component)c.CloneShallow();
                n.gameObject = go;
                if (n is MonoBehaviour mb) { mb.awoken = mb.started = false; mb.coroutines = new List<Coroutine>(); mb.invokes = new List<Pending>(); }
                go.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in src.transform.children)
            {
                GameObject cc = CopyTree(child.gameObject, map);
                cc.transform.parentValue = go.transform;
                go.transform.children.Add(cc.transform);
            }
            foreach (Component n in go.components) Added(n);
            return go;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v is Object o) { if (map.TryGetValue(o, out Object m)) f.SetValue(c, m); }
                    else if (v is Array a && f.FieldType.GetElementType() != null)
                    {
                        Array copy = (Array)a.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object m)) copy.SetValue(m, i);
                        f.SetValue(c, copy);
                    }
                    else if (v is Events.UnityEvent ev) f.SetValue(c, ev.CopyFor(map));
                    else if (v is List<string> && t.Assembly == typeof(Engine).Assembly) f.SetValue(c, new List<string>());
                }
            }
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static int frameCount { get; private set; }
        /// <summary>
        /// A frame's step is never capped here, while Unity limits deltaTime to
        /// Time.maximumDeltaTime.
        /// </summary>
        internal static void Advance(float dt) { unscaledDeltaTime = dt; deltaTime = dt * timeScale; time += deltaTime; frameCount++; }
        internal static void Reset() { timeScale = 1; deltaTime = 0; time = 0; frameCount = 0; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended }
    public enum KeyCode { None, Escape }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
        public Vector2 deltaPosition;
    }

    public static class Input
    {
        static Touch? touch;
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static bool down, held, up;
        public static Vector3 mousePosition { get; private set; }

        /// <summary>Sets touch 0 and mouse button 0 for the next frame; null lifts the finger.</summary>
        public static void SetTouch(TouchPhase? phase, Vector2 pos)
        {
            Vector2 last = mousePosition;
            touch = phase.HasValue ? new Touch { phase = phase.Value, position = pos, deltaPosition = pos - last } : (Touch?)null;
            mousePosition = pos;
            down = phase == TouchPhase.Began;
            up = phase == TouchPhase.Ended;
            held = phase.HasValue && !up;
        }
        public static void SetKey(KeyCode key) { keys.Add(key); }
        /// <summary>Clears what lasts one frame: key presses, and a touch that ended.</summary>
        public static void Clear()
        {
            keys.Clear();
            if (touch.HasValue && touch.Value.phase == TouchPhase.Ended) touch = null;
            else if (touch.HasValue) touch = new Touch { phase = TouchPhase.Stationary, position = touch.Value.position };
            down = up = false;
        }

        public static int touchCount { get { return touch.HasValue ? 1 : 0; } }
        /// <summary>
        /// The index is ignored: every index gives the one touch, and with no touch down reading
        /// Value throws InvalidOperationException.
        /// </summary>
        public static Touch GetTouch(int index) { return touch.Value; }
        public static bool GetMouseButtonDown(int b) { return b == 0 && down; }
        public static bool GetMouseButton(int b) { return b == 0 && held; }
        public static bool GetMouseButtonUp(int b) { return b == 0 && up; }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
    }

    public enum RuntimePlatform { LinuxPlayer, IPhonePlayer }

    public static class Application
    {
        public static string persistentDataPath = System.IO.Path.GetTempPath();
        public static string loadedLevelName { get; internal set; } = "";
        /// <summary>
        /// Fixed answers: never the editor, always a Linux player, whatever machine runs it.
        /// </summary>
        public static bool isEditor { get { return false; } }
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static void LoadLevel(string name) { Engine.RequestScene(name); }
        /// <summary>
        /// Quit only raises the quit flag for the host and the scene keeps running; OpenURL only
        /// logs.
        /// </summary>
        public static void Quit() { Engine.quit = true; Debug.Log("[application] quit"); }
        public static void OpenURL(string url) { Debug.Log("[application] open " + url); }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Always "PC" here, not the device's model.
        /// </summary>
        public static string deviceModel { get { return "PC"; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogError(object message) { Log("ERROR " + message); }
    }

    public static class LayerMask
    {
        static readonly List<string> layers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "brick", "wall" };
        public static int NameToLayer(string name) { return layers.IndexOf(name); }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        /// <summary>The host registers what Resources.Load finds under a path.</summary>
        public static void Register(string path, Object asset) { assets[path] = asset; }
        public static Object Load(string path) { return assets.TryGetValue(path, out Object o) ? o : null; }
        public static Object Load(string path, Type type) { Object o = Load(path); return type.IsInstanceOfType(o) ? o : null; }
        public static Object[] LoadAll(string folder)
        {
            return assets.Where(kv => kv.Key.StartsWith(folder + "/")).OrderBy(kv => kv.Key, StringComparer.Ordinal).Select(kv => kv.Value).ToArray();
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        /// <summary>
        /// Nothing in this class stores an int, so GetInt always gives 0 and DeleteAll clears an
        /// empty table; Unity's returns what SetInt saved.
        /// </summary>
        public static int GetInt(string key) { return ints.TryGetValue(key, out int v) ? v : 0; }
        public static void DeleteAll() { ints.Clear(); }
    }
}
