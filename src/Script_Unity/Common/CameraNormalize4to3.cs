/*
 * On 4:3 screens, raises the attached camera's viewport bottom to 12% of the screen height, once,
 * from Awake or else from the first OnEnable.
 */
using UnityEngine;

public class CameraNormalize4to3 : MonoBehaviour {

    bool mStart = false;
	void Awake () {

        ChangeNormalizeY();
	}
    void OnEnable()
    {
        if (!mStart)
        {
            ChangeNormalizeY();
        }
    }

    void ChangeNormalizeY()
    {
        // 4:3일 경우 카메라 비율 조정
        if (ScreenDevice.RatioType == ScreenDevice.RatioTypes.r4x3 && GetComponent<Camera>() != null)
        {
            GetComponent<Camera>().rect = new Rect(0, 0.12f, 1f, 1f);
        }
        mStart = true;
    }
	
}
