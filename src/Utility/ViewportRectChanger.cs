/*
 * Letterboxes a camera when the device's ratio type differs from the configured one: Awake decides
 * this and caches the base ratio, and Start resizes the viewport.
 */
using UnityEngine;

/// <summary>
/// 當前機型比率與設定不同時, 以 16:9 為基準改變相機的 viewport rect
/// </summary>
public class ViewportRectChanger : MonoBehaviour
{
    public ScreenDevice.RatioTypes ratioType;       // 相機要套用的比率規格
    bool isRunning = false;             // 當前機型 != 設定機型 才開始執行
    float baseRatioValue = 0;                        // 基準比率 (16:9)

    void Awake()
    {
        ScreenDevice.RatioTypes type = ScreenDevice.RatioType;

        if (ratioType != type)
        {
            isRunning = true;
            baseRatioValue = ScreenDevice.GetRatioValue(ScreenDevice.RatioTypes.r16x9);
        }
    }

    void Start()
    {
        // The zero check keeps the height calculation from dividing by zero.
        if (isRunning && baseRatioValue != 0)
        {
            OnChangeViewport();
        }
    }

    /// <summary>
    /// 改變相機的視窗比例
    /// </summary>
    void OnChangeViewport()
    {
        Camera _cmr = GetComponent<Camera>();
        float _deviceRatio = (float)Screen.width / (float)Screen.height;
        // Height is the device ratio over the base ratio, centred vertically: a device at 0.75 of
        // the base gives height 0.75 and y 0.125.
        float _height = _deviceRatio / baseRatioValue;
        float _bottomWidth = (1f - _height) * 0.5f;
        _cmr.rect = new Rect(0f, _bottomWidth, 1f, _height);
    }
}
