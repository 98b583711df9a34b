// Stand-in for the AppLovin Unity plugin: the SDK starts, but no interstitial is ever preloaded or shown.
public static class AppLovin
{
	public static void InitializeSdk() { }
	public static void SetUnityAdListener(string gameObjectName) { }
	public static void PreloadInterstitial() { }
	public static bool IsPreloadedInterstitialVideo() { return false; }
	public static void ShowInterstitial() { }
}
