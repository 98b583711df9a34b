/*
 * Overloads that set a tween's endpoints, duration, easing and optionally a start delay, then
 * restart the tween from the beginning and play it forward. Position, scale, rotation, alpha and
 * slider tweens all follow this pattern, and every overload ends in one of the two private Play
 * helpers. The alpha section adds fade-in and fade-out presets for a dark overlay.
 */
using UnityEngine;

// 트윈 설정 후 처음부터 재생
public static class TweenUtils
{
	const float BlackoutAlpha = 0.6f;

	/// <summary>
	/// Sets delay explicitly, whereas the other Play leaves whatever delay the tween already had,
	/// including one left by an earlier delayed call.
	/// </summary>
	static void Play(UITweener tween, float duration, float delay, UITweener.Method method)
	{
		tween.duration = duration;
		tween.delay = delay;
		tween.method = method;
		// Reset after the new endpoints are set and before PlayForward, so the tween starts at the
		// new from value instead of resuming its earlier progress.
		tween.ResetToBeginning();
		tween.PlayForward();
	}

	static void Play(UITweener tween, float duration, UITweener.Method method)
	{
		tween.duration = duration;
		tween.method = method;
		tween.ResetToBeginning();
		tween.PlayForward();
	}

	#region TweenPosition
	/// <summary>
	/// Durations are in seconds; overloads without a method argument use linear easing.
	/// </summary>
	public static void Set(TweenPosition tween, Vector3 from, Vector3 to, float duration)
	{
		Set(tween, from, to, duration, UITweener.Method.Linear);
	}

	public static void Set(TweenPosition tween, Vector3 from, Vector3 to, float duration, UITweener.Method method)
	{
		tween.from = from;
		tween.to = to;
		Play(tween, duration, method);
	}

	public static void Set(TweenPosition tween, Vector3 from, Vector3 to, float duration, float delay, UITweener.Method method)
	{
		tween.from = from;
		tween.to = to;
		Play(tween, duration, delay, method);
	}
	#endregion

	#region TweenScale
	public static void Set(TweenScale tween, Vector3 from, Vector3 to, float duration)
	{
		Set(tween, from, to, duration, UITweener.Method.Linear);
	}

	public static void Set(TweenScale tween, Vector3 from, Vector3 to, float duration, UITweener.Method method)
	{
		tween.from = from;
		tween.to = to;
		Play(tween, duration, method);
	}

	public static void Set(TweenScale tween, Vector3 from, Vector3 to, float duration, float delay, UITweener.Method method)
	{
		tween.from = from;
		tween.to = to;
		Play(tween, duration, delay, method);
	}
	#endregion

	#region TweenRotation
	public static void Set(TweenRotation tween, Vector3 from, Vector3 to, float duration)
	{
		Set(tween, from, to, duration, UITweener.Method.Linear);
	}

	public static void Set(TweenRotation tween, Vector3 from, Vector3 to, float duration, UITweener.Method method)
	{
		tween.from = from;
		tween.to = to;
		Play(tween, duration, method);
	}

	public static void Set(TweenRotation tween, Vector3 from, Vector3 to, float duration, float delay, UITweener.Method method)
	{
		tween.from = from;
		tween.to = to;
		Play(tween, duration, delay, method);
	}
	#endregion

	#region TweenAlpha
	public static void Set(TweenAlpha tween, float from, float to, float duration)
	{
		Set(tween, from, to, duration, UITweener.Method.Linear);
	}

	public static void Set(TweenAlpha tween, float from, float to, float duration, UITweener.Method method)
	{
		tween.from = from;
		tween.to = to;
		Play(tween, duration, method);
	}

	public static void Set(TweenAlpha tween, float from, float to, float duration, float delay, UITweener.Method method)
	{
		tween.from = from;
		tween.to = to;
		Play(tween, duration, delay, method);
	}

	// 검은 배경 페이드 (0 <-> 0.6)
	public static void TweenAlphaFadeIn(TweenAlpha tween, float duration)
	{
		Set(tween, 0f, BlackoutAlpha, duration, UITweener.Method.EaseIn);
	}

	/// <summary>
	/// Always starts from 0.6 whatever the current alpha, so calling it midway through a fade-in
	/// jumps to 0.6 first.
	/// </summary>
	public static void TweenAlphaFadeOut(TweenAlpha tween, float duration)
	{
		Set(tween, BlackoutAlpha, 0f, duration, UITweener.Method.EaseOut);
	}
	#endregion

	#region TweenSlider
	/// <summary>
	/// Values here are slider values; TweenSlider's own defaults run from 0 to 1.
	/// </summary>
	public static void Set(TweenSlider tween, float from, float to, float duration)
	{
		Set(tween, from, to, duration, UITweener.Method.Linear);
	}

	public static void Set(TweenSlider tween, float from, float to, float duration, UITweener.Method method)
	{
		tween.from = from;
		tween.to = to;
		Play(tween, duration, method);
	}
	#endregion
}
