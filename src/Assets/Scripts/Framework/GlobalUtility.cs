/*
 * Static helpers that collect renderers under a transform, format numbers with comma thousands
 * separators, and vibrate the device. They hold no state and can be called in any order.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class GlobalUtility
{
    // 내려받은 패치 파일 이름
    public const string pName = "gamedatapatch.zip";

    public static void FindAllRendererTransform(Transform parent, List<Renderer> list)
    {
        list.AddRange(parent.GetComponentsInChildren<Renderer>(true));
    }

    // 하위 렌더러 중 가장 높은 renderQueue, 없으면 -1
    public static int FindAllTopRendererQueueTransform(Transform parent)
    {
        int top = -1;
        // GetComponentsInChildren(true) includes the parent itself and inactive children.
        foreach (Renderer renderer in parent.GetComponentsInChildren<Renderer>(true))
        {
            if (renderer.material != null && renderer.material.renderQueue > top)
                top = renderer.material.renderQueue;
        }
        return top;
    }

    public static string Add2Comma(long value)
    {
        // Invariant culture always groups with commas and drops decimals, so 1234567 becomes
        // "1,234,567".
        return value.ToString("#,0", CultureInfo.InvariantCulture);
    }

    public static string Add2Comma(int value)
    {
        return Add2Comma((long)value);
    }

    public static string Add2Comma(float value)
    {
        // Up to two decimals are kept and trailing zeros are dropped, so 1234.5f becomes
        // "1,234.5".
        return value.ToString("#,0.##", CultureInfo.InvariantCulture);
    }

    public static string Add2Comma(string value)
    {
        decimal number;
        // Text that parses as a decimal gets the float format. Anything else, including null,
        // comes back unchanged.
        if (decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out number))
            return number.ToString("#,0.##", CultureInfo.InvariantCulture);
        return value;
    }

    public static void HandHeldVibration()
    {
        Handheld.Vibrate();
    }
}
