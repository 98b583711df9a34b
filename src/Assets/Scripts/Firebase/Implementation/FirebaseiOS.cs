/// <summary>
/// Implements FirebaseInterface without sending anything: no method here passes a report or event
/// onward, so calls through this type have no analytics effect.
/// </summary>
public class FirebaseiOS : FirebaseInterface
{
	public void Initialize()
	{
	}

	public void AdWordsConversionReporter(int reportIndex)
	{
	}

	public void AdWordsConversionReporter(int reportIndex, string value, bool isRepeatable)
	{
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
	}

	public void SendLogEvent(string eventName, string paramName, string paramValue)
	{
		if (LordeTec.PAM.Instant.isEnableFirebaseEvent())
		{
		}
	}
}
