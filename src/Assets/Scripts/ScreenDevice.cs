/*
 * Sorts the device screen into one of a fixed set of aspect-ratio classes and maps a class back to
 * its numeric width/height ratio. The screen size is read once from Screen and cached. The ratio
 * class is then derived from that size and cached too. Callers read RatioType and can pass the
 * result to GetRatioValue.
 */
using UnityEngine;

public static class ScreenDevice
{
    /// <summary>
    /// Zero means the size has not been read yet.
    /// </summary>
    static Vector2 screenSize = Vector2.zero;
    /// <summary>
    /// unknown doubles as the "not yet computed" marker, so a screen that matches no class is
    /// classified again on every read.
    /// </summary>
    static RatioTypes ratioType = RatioTypes.unknown;
    public readonly static float rate195x90 = 2.16f;
    public readonly static float rate2x1 = 2f;
    public readonly static float rate3x2 = 1.5f;
    public readonly static float rate4x3 = 1.33f;
    public readonly static float rate16x9 = 1.78f;
    public readonly static float rate16x10 = 1.6f;
    public readonly static float rate17x9 = 1.89f;
    /// <summary>
    /// Largest gap allowed between the measured ratio and a preset for them to count as a match.
    /// </summary>
    public readonly static float threshold = 0.08f;

    public static RatioTypes RatioType{
        get{
            return GetRatioType();
        }
    }
    
    public enum RatioTypes{
        unknown,
        r2x1,
        r3x2,
        r4x3,
        r16x9,
        r16x10,
        r17x9,
        r195x90,
        IphoneX,
    }
    /// <summary>
    /// Unknown falls through to 1. IphoneX shares the 19.5:9 value of 2.16.
    /// </summary>
    public static float GetRatioValue(RatioTypes ratioType)
    {
        float ratioValue = 1f;

        switch (ratioType) {
            case RatioTypes.r2x1:   ratioValue = rate2x1;   break;
            case RatioTypes.r3x2:   ratioValue = rate3x2;   break;
            case RatioTypes.r4x3:   ratioValue = rate4x3;   break;
            case RatioTypes.r16x9:  ratioValue = rate16x9;  break;
            case RatioTypes.r16x10: ratioValue = rate16x10; break;
            case RatioTypes.r17x9:  ratioValue = rate17x9;  break;
            case RatioTypes.r195x90:
            case RatioTypes.IphoneX:
                ratioValue = rate195x90;
                break;
        }

        return ratioValue;
    }

    /// <summary>
    /// The size is read once and then reused, so later changes to Screen are not seen while the
    /// cache is non-zero.
    /// </summary>
    public static Vector2 GetScreenSize()
    {
        if (screenSize == Vector2.zero) {
            screenSize = new Vector2 (Screen.width, Screen.height);
        }

        return screenSize;
    }

    static RatioTypes GetRatioType()
    {
        if (ratioType == RatioTypes.unknown) {
            ratioType = GetNearRatio (GetScreenSize ());
        }

        return ratioType;
    }
    private static bool myApproximation(float a, float b)
    {
        return Mathf.Abs(a - b) < threshold;
    }

    /// <summary>
    /// Presets are tested in order and the first one within threshold wins. For example, 1920/1080
    /// = 1.777 is 0.002 from 1.78 and gives r16x9. A ratio of 1.84 lies within 0.08 of both 1.78
    /// and 1.89 and resolves to r16x9 because that check comes first. A portrait size gives a value
    /// below 1, which matches no preset.
    /// </summary>
    static RatioTypes GetNearRatio(Vector2 ratio)
    {
        float rateValue = ratio.x/ratio.y;

        if (myApproximation (rateValue, rate2x1))   return RatioTypes.r2x1;
        if (myApproximation (rateValue, rate3x2))   return RatioTypes.r3x2;
        if (myApproximation (rateValue, rate4x3))   return RatioTypes.r4x3;
        if (myApproximation (rateValue, rate16x9))  return RatioTypes.r16x9;
        if (myApproximation (rateValue, rate16x10)) return RatioTypes.r16x10;
        if (myApproximation (rateValue, rate17x9))  return RatioTypes.r17x9;
        if (myApproximation (rateValue, rate195x90)) return RatioTypes.r195x90;

        return RatioTypes.unknown;
    }

    /// <summary>
    /// Reduces the screen size by its greatest common divisor, found with Euclid's remainder loop.
    /// For 1920x1080 the divisor ends at 120, giving (16, 9). A zero dimension returns (1, 1).
    /// </summary>
    static Vector2 GetRatioByGCD()
    {
        int a = (int)GetScreenSize ().x;
        int b = (int)GetScreenSize ().y;

        if (a != 0 && b != 0) {
            int c;
            int x;
            int y;

            if (a < b) {
                x = b;
                y = a;
            } else {
                x = a;
                y = b;
            }

            while (y % x != 0) {
                c = y % x;
                y = x;
                x = c;
            }

            return new Vector2 (a / x, b / x);
        }

        return Vector2.one;
    }
}
