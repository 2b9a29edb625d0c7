// Stand-in for the Unity Analytics service (not its code): each event is logged.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string name, IDictionary<string, object> data)
        {
            Debug.Log("[analytics] " + name + " {" + string.Join(", ", data.Select(kv => kv.Key + "=" + kv.Value)) + "}");
        }
    }
}
