// Stand-in for the Everyplay SDK (gameplay video recording): the device is not supported and nothing is recorded.
public static class Everyplay
{
	public static void Initialize() { }
	public static void SetTargetFPS(int fps) { }
	public static bool IsSupported() { return false; }
	public static bool IsRecordingSupported() { return false; }
	public static bool IsSingleCoreDevice() { return false; }
	public static bool IsRecording() { return false; }
	public static void StartRecording() { }
	public static void StopRecording() { }
	public static void SetMetadata(string key, object val) { }
	public static void ShowSharingModal() { }
}
