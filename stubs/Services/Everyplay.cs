// Stand-in for the Everyplay video sharing service (not its code): it says it is supported,
// records and shares nothing, and logs each call as "[everyplay] NAME".
using UnityEngine;

public static class Everyplay
{
    public static bool IsSupported() { return true; }
    public static void StartRecording() { Debug.Log("[everyplay] StartRecording"); }
    public static void StopRecording() { Debug.Log("[everyplay] StopRecording"); }
    public static void SetMetadata(string key, object value) { Debug.Log("[everyplay] SetMetadata " + key + "=" + value); }
    public static void ShowSharingModal() { Debug.Log("[everyplay] ShowSharingModal"); }
}
