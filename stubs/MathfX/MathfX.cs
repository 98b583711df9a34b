// Replacement for the MathfX interpolation helpers (ease-in/ease-out curves over a 0..1 value).
using System;

public static class MathfX
{
	// Straight interpolation, not clamped.
	public static float Lerp(float start, float end, float value)
	{
		return ((1.0f - value) * start) + (value * end);
	}

	// Eases out: fast at the start, slowing towards end (quarter sine).
	public static float Sinerp(float start, float end, float value)
	{
		return Lerp(start, end, (float)Math.Sin(Clamp01(value) * Math.PI * 0.5));
	}

	// Eases in: slow at the start, speeding towards end (quarter cosine).
	public static float Coserp(float start, float end, float value)
	{
		return Lerp(start, end, 1.0f - (float)Math.Cos(Clamp01(value) * Math.PI * 0.5));
	}

	static float Clamp01(float value)
	{
		return value < 0f ? 0f : (value > 1f ? 1f : value);
	}
}
