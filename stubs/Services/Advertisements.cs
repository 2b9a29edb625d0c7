// Stand-in for the Unity Ads service (not its code): an ad is always ready, unless a test turns
// `ready` off, and Show plays it to its end, answering through the callback on the next frame.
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
        /// <summary>Whether an ad is ready; a test may turn it off.</summary>
        public static bool ready = true;

        public static bool IsReady() { return ready; }
        public static bool IsReady(string placement) { return ready; }
        public static void Show(string placement, ShowOptions options)
        {
            Debug.Log("[ads] show " + placement);
            ShowResult result = ready ? ShowResult.Finished : ShowResult.Failed;
            Engine.Later(() => options?.resultCallback?.Invoke(result));
        }
    }
}
