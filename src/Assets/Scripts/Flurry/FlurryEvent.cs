/*
 * Forwards a Flurry event to NORDEVEXAndroidManager only when the PAM Flurry switch is on.
 */
using UnityEngine;

public class FlurryEvent : MonoBehaviour
{
	public const string Click = "Click";

	public static void SendFlurryEvent(string EventName, string ParamName, string ValueName)
	{
		if (LordeTec.PAM.Instant.isEnableFlurry())
		{
			NORDEVEXAndroidManager.Instance.SendFlurryEvent(EventName, ParamName, ValueName);
		}
	}
}
