// Stand-in for the game's Java billing plugin (com.lannodex.billiardsgod.NORDEVEX: PurchaseItem over Google Play billing).
// No store here: every purchase answers unpaid, as the plugin does when the payment fails, by sending the manager's
// failure callback (NORDEVEXAndroidManager.NORDEVEXAndroid_NotifyIAPFail, "tranid&itemcode&0") on the next frame.
// Only a test's own call (AnswerNextPaid) makes the next purchase answer paid, with the receipt and signature it gives
// (NORDEVEXAndroid_NotifyIAPSuccess, "receipt&signature"); the server still checks that receipt.
namespace UnityEngine
{
	public static class AndroidBilling
	{
		const string Manager = "NORDEVEXAndroidManager";
		static string paidAnswer;

		/// <summary>Makes the next purchase answer paid with this receipt (a test's own call; the default is unpaid).</summary>
		public static void AnswerNextPaid(string receipt, string signature) { paidAnswer = receipt + "&" + signature; }

		internal static void Reset() { paidAnswer = null; }

		// The plugin's static calls that billing answers (the others do nothing, as AndroidJavaObject's).
		internal static void CallStatic(string methodName, object[] args)
		{
			if (methodName != "PurchaseItem" || args.Length < 2) return;
			var answer = new GameObject("AndroidBilling answer").AddComponent<BillingAnswer>();
			answer.method = paidAnswer != null ? "NORDEVEXAndroid_NotifyIAPSuccess" : "NORDEVEXAndroid_NotifyIAPFail";
			answer.message = paidAnswer ?? args[0] + "&" + args[1] + "&0";
			paidAnswer = null;
		}

		// The plugin answers later, as UnitySendMessage does: on the frame after the call, to the manager's object.
		sealed class BillingAnswer : MonoBehaviour
		{
			internal string method, message;

			void Update()
			{
				GameObject manager = GameObject.Find(Manager);
				if (manager != null)
					manager.SendMessage(method, message);
				Destroy(gameObject);
			}
		}
	}
}
