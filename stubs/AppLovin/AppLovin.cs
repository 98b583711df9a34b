// Stand-in for the AppLovin Unity plugin: the SDK starts, but no interstitial is ever preloaded; a show finds none to load
// and tells the listener object so (its onAppLovinEventReceived gets "LOADINTERFAILED", as the plugin's UnitySendMessage does).
public static class AppLovin
{
	static string listener;

	public static void InitializeSdk() { }
	public static void SetUnityAdListener(string gameObjectName) { listener = gameObjectName; }
	public static void PreloadInterstitial() { }
	public static bool IsPreloadedInterstitialVideo() { return false; }
	public static void ShowInterstitial()
	{
		UnityEngine.GameObject target = listener == null ? null : UnityEngine.GameObject.Find(listener);
		if (target != null)
			target.SendMessage("onAppLovinEventReceived", "LOADINTERFAILED", UnityEngine.SendMessageOptions.DontRequireReceiver);
	}
}
