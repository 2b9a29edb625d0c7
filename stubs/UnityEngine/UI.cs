// Stand-in for the Unity engine (not Unity's code): UnityEngine.UI and UnityEngine.Events. The UI
// keeps its text, colours and state and draws nothing; a button's click runs its listeners.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        // Listeners set in the scene (a target and its method), copied with the object; and those
        // added by code at run time, which a copy does not carry.
        readonly List<KeyValuePair<Object, string>> persistent = new List<KeyValuePair<Object, string>>();
        readonly List<UnityAction> runtime = new List<UnityAction>();

        public void AddListener(UnityAction call) { runtime.Add(call); }
        public void AddPersistentListener(Object target, string method) { persistent.Add(new KeyValuePair<Object, string>(target, method)); }
        public void Invoke()
        {
            foreach (KeyValuePair<Object, string> p in persistent.ToList())
                if (p.Key is GameObject g) g.SendMessage(p.Value); else if (p.Key is Component c) Engine.Call(c, p.Value);
            foreach (UnityAction a in runtime.ToList()) a();
        }
        internal UnityEvent CopyFor(Dictionary<Object, Object> map)
        {
            UnityEvent e = new UnityEvent();
            foreach (KeyValuePair<Object, string> p in persistent)
                e.persistent.Add(new KeyValuePair<Object, string>(map.TryGetValue(p.Key, out Object m) ? m : p.Key, p.Value));
            return e;
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
        public int fontSize { get; set; } = 14;
    }

    public class Image : Graphic { }

    public class Button : Behaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }

    public class Toggle : Behaviour
    {
        public bool isOn { get; set; }
    }
}
