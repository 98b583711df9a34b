/*
 * Sends conversion reports and analytics events through the Unity Android activity. Initialize
 * fetches currentActivity once and stores it. Every later method calls Java methods on that stored
 * object, so Initialize must run first.
 */
using UnityEngine;

public class FirebaseAndroid : FirebaseInterface
{
	private AndroidJavaObject unityActivity;

	private bool once = true;

	public void Initialize()
	{
		if (once)
		{
			AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			if (androidJavaClass != null)
			{
				this.unityActivity = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
				this.once = false;
			}
		}
	}

	public void AdWordsConversionReporter(int reportIndex)
	{
		// The one-argument form reports the value "0" as non-repeatable.
		AdWordsConversionReporter(reportIndex, "0", isRepeatable: false);
	}

	public void AdWordsConversionReporter(int reportIndex, string value, bool isRepeatable)
	{
		string[] array = new string[5]
		{
			"YOUR_CONVERSION_LABEL_1",
			"YOUR_CONVERSION_LABEL_2",
			"YOUR_CONVERSION_LABEL_3",
			"YOUR_CONVERSION_LABEL_4",
			"YOUR_CONVERSION_LABEL_5"
		};
		string conversionId = "YOUR_CONVERSION_ID";
		// Indexes 0 to 4 pick a label, and larger indexes do nothing. When either PAM check fails,
		// the id and label are only written to LogFile.
		if (reportIndex < array.Length)
		{
			if (LordeTec.PAM.Verify() && LordeTec.PAM.Instant.isEnableAdWare())
			{
				unityActivity.Call("AdWordsConversionReporter", conversionId, array[reportIndex], value, isRepeatable);
			}
			else
			{
				LogFile.Write(conversionId + " " + array[reportIndex]);
			}
		}
	}

	public void SendLogEvent(int reportIndex, string value)
	{
		string[] array = new string[5]
		{
			"login",
			"tutorial_complete",
			"level_up",
			"ecommerce_purchase",
			"extra_user_7days"
		};
		// reportIndex picks the event name: 0 login, 1 tutorial_complete, 2 level_up, 3
		// ecommerce_purchase, 4 extra_user_7days.
		unityActivity.Call("Firebase_SendLogEvent", array[reportIndex], value);
	}

	public void SendLogEvent(string eventName, string paramName, string paramValue)
	{
		if (LordeTec.PAM.Instant.isEnableFirebaseEvent())
		{
			unityActivity.Call("Firebase_Send_LogEvent", eventName, paramName, paramValue);
		}
	}
}
