using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 要顯示的圖片比率是 "16:9" 才設定 AutoScale
/// </summary>
public class RatioScale : MonoBehaviour, ISerializationCallbackReceiver
{
    /// <summary>
    /// Read only when AutoScale is false and no entry matches the current ratio; if it is false
    /// then, the scale is left untouched.
    /// </summary>
    public bool NotMatchAutoScale = false;
    [Tooltip("Base Ratio 16:9")]
    public bool AutoScale = true;         // 自己處理 ratio 比例
    public List<ScreenDevice.RatioTypes> _keys = new List<ScreenDevice.RatioTypes>();
    public List<float> _values = new List<float>();      // 寬 和 高 的比例都 與來源圖片 相同
    private Dictionary<ScreenDevice.RatioTypes, float> rescaleDict = new Dictionary<ScreenDevice.RatioTypes, float>();

    void Start()
    {
        ScreenDevice.RatioTypes type = ScreenDevice.RatioType;

        // 自己處理 ratio 比例
        if (!AutoScale)
        {
            // 根據當前機型去設定 RatioRescale
            foreach (KeyValuePair<ScreenDevice.RatioTypes, float> kvp in rescaleDict)
            {
                if (kvp.Key == type)
                {
                    // Uniform scale, so all three axes use the one stored value.
                    transform.localScale = Vector3.one * kvp.Value;
                    return;
                }
            }

            if(NotMatchAutoScale)
            {
                AutoScaling(type);
            }
        }
        else
        {
            // 原機種或原機種2倍比例
            if (type == ScreenDevice.RatioTypes.r2x1 || type == ScreenDevice.RatioTypes.r17x9)
            {
                transform.localScale = Vector3.one;
                return;
            }
            else if (type == ScreenDevice.RatioTypes.IphoneX)  // iPhone X
            {
                transform.localScale = Vector3.one * 0.87f;
                return;
            }

            AutoScaling(type);
        }
    }

    #region ISerializationCallbackReceiver
    public void OnBeforeSerialize()
    {
        // The lists are rewritten only when the dictionary holds as many entries as _keys, so
        // Inspector edits and duplicate keys survive.
        if (rescaleDict.Count == 0 || rescaleDict.Count != _keys.Count)
            return;

        _keys.Clear();
        _values.Clear();

        // Copy your rescaleDict dictionary to the serialized lists
        foreach (KeyValuePair<ScreenDevice.RatioTypes, float> kvp in rescaleDict)
        {
            _keys.Add(kvp.Key);
            _values.Add(kvp.Value);
        }
    }


    public void OnAfterDeserialize()
    {
        // On a count mismatch the dictionary stays empty, so no entry ever matches.
        rescaleDict = new Dictionary<ScreenDevice.RatioTypes, float>();

        // key 和 value 的數量 要相同
        if (_keys.Count != _values.Count)
            return;

        // Add items to your rescaleDict dictionary from the serialized lists
        for (int i = 0; i < _keys.Count; i++)
        {
            // For a duplicate key the first value wins.
            if (!rescaleDict.ContainsKey(_keys[i]))
                rescaleDict.Add(_keys[i], _values[i]);
        }
    }
    #endregion

    /// <summary>
    /// 可能會造成變形
    /// </summary>
    private void AutoScaling(ScreenDevice.RatioTypes currentType)
    {
        // Narrower screens scale down and wider ones up, by the same factor on every axis, to
        // avoid distortion.
        switch (currentType)
        {
            case ScreenDevice.RatioTypes.r17x9:     // 原機種
            case ScreenDevice.RatioTypes.r195x90:     // 原機種Plus
            case ScreenDevice.RatioTypes.IphoneX:     // 原機種IphoneX
            case ScreenDevice.RatioTypes.r2x1:     // 原機種2倍
                transform.localScale = Vector3.one;
                break;
            default:
                float baseRatioValue = ScreenDevice.GetRatioValue(ScreenDevice.RatioTypes.r16x9);
                // Reads ScreenDevice.RatioType rather than currentType; both callers pass that
                // same value.
                float currentRatioValue = ScreenDevice.GetRatioValue(ScreenDevice.RatioType);

                // ratio 比較小代表機型較窄, 3:2 < 16:9
                // 同比例放大 實際上比較不太準, 等比例放大可能還會是不同的 ratio, 但至少不會變形, height or width scale ratio is the same
                transform.localScale = Vector3.one * (currentRatioValue / baseRatioValue);
                break;
        }
    }
}
