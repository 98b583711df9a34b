using UnityEngine;

/// <summary>
/// NGUI의 UIRoot는 비율과 타켓 크기를 조절할 수 있으나, 모바일 폰의 특수한 기기의 한하여(예: 갤럭시 폴드) 비율에 따른 스케일 값을 조절함.
/// </summary>
public class UIScreenScale : MonoBehaviour
{
    public Vector3 targetScale = Vector3.zero;

    private Vector3 backupScale = Vector3.zero;

    void Awake()
    {
        backupScale = transform.localScale;
    }

    void OnEnable()
    {
        // Only 4:3 keeps the scale captured in Awake. Any other ratio uses targetScale, which
        // defaults to zero. This is applied on every enable.
        if (ScreenDevice.RatioType == ScreenDevice.RatioTypes.r4x3)
        {
            transform.localScale = backupScale;
        }
        else
        {
            transform.localScale = targetScale;
        }
    }
}
