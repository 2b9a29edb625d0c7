// Stand-in for the Everyplay video sharing service (not its code): not supported here, so the
// game hides its replay; the calls do nothing.
public static class Everyplay
{
    public static bool IsSupported() { return false; }
    public static void StartRecording() { }
    public static void StopRecording() { }
    public static void SetMetadata(string key, object value) { }
    public static void ShowSharingModal() { }
}
