/*
 * Implements FirebaseInterface by printing each call's arguments with Debug.Log and sending
 * nothing. The one-argument AdWords call forwards the value "0" with isRepeatable false to the
 * three-argument form.
 */
using UnityEngine;

public class FirebaseEditor : FirebaseInterface
{
	public void Initialize()
	{
	}

	public void AdWordsConversionReporter(int reportIndex)
	{
		AdWordsConversionReporter(reportIndex, "0", isRepeatable: false);
	}

	public void AdWordsConversionReporter(int reportIndex, string value, bool isRepeatable)
	{
		Debug.Log($"AdWords Conversion Reporter For Editor : {reportIndex}, {value}, {isRepeatable}");
	}

	public void SendLogEvent(int reportIndex, string value)
	{
		Debug.Log($"Firebase SendLogEvent {reportIndex}/{value}");
	}

	public void SendLogEvent(string eventName, string paramName, string paramValue)
	{
		Debug.Log($"Firebase SendLogEvent {eventName}/{paramName}/{paramValue}");
	}
}
