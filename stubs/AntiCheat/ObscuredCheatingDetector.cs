// Replacement for Anti-Cheat Toolkit's ObscuredCheatingDetector: reports when an obscured value's check copy was altered.
using System;

namespace CodeStage.AntiCheat.Detectors
{
	public class ObscuredCheatingDetector
	{
		static Action detectionCallback;

		public static bool IsRunning { get { return detectionCallback != null; } }

		public static void StartDetection(Action callback)
		{
			detectionCallback = callback;
		}

		public static void StopDetection()
		{
			detectionCallback = null;
		}

		// Called by an obscured value whose decrypted value no longer matches its check copy; reports once, then stops.
		internal static void ReportMismatch()
		{
			Action callback = detectionCallback;
			if (callback == null) return;
			detectionCallback = null;
			callback();
		}
	}
}
