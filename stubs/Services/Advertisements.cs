// Stand-in for the Unity Ads service (not its code): no ad is ready unless the host says so, and
// Show answers through the callback at once.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        /// <summary>Set by the host: whether an ad is ready, and how the viewer ends it.</summary>
        public static bool ready;
        public static ShowResult outcome = ShowResult.Finished;

        public static bool IsReady() { return ready; }
        public static bool IsReady(string placement) { return ready; }
        public static void Show(string placement, ShowOptions options)
        {
            Debug.Log("[ads] show " + placement);
            options?.resultCallback?.Invoke(ready ? outcome : ShowResult.Failed);
        }
    }
}
