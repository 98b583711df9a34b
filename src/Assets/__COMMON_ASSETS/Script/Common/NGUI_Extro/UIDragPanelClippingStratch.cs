/*
 * Resizes the clip area of the UIPanel on this object to follow the UI camera's screen size,
 * according to the chosen style; it runs in edit mode as well as in play mode. Awake caches the
 * panel, its starting clip center x, the animation, the camera and the UIRoot. It then calls
 * Update once, so the clip is correct from the first frame. Update converts the camera's pixel
 * rect into UIRoot units and derives a new clip width and height. It writes the clip range only
 * when that size has actually changed.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UIDragPanelClippingStratch : MonoBehaviour
{
    public enum Style
    {
        None,
        Horizontal,
        Vertical,
        Both,
        BasedOnHeight,
        FillKeepingRatio,
        FitInternalKeepingRatio,
    }

    public Camera uiCamera;
    public Vector2 relativeSize = Vector2.one;
    public Vector2 initialSize = Vector2.one;

    public Style style;

    public bool runOnlyOnce;

    public bool arrangeOnCenterX;

    UIRoot mRoot;
    UIPanel mPanel;
    Animation mAnim;
    Rect mRect;
    /// <summary>
    /// Clip center x captured in Awake; it is the base used for centering when arrangeOnCenterX is
    /// set.
    /// </summary>
    float mClipX;
    
    void Awake()
    {
        mAnim = GetComponent<Animation>();
        mRect = new Rect();

        mPanel = GetComponent<UIPanel>();
        if (mPanel != null)
            mClipX = mPanel.clipRange.x;

        if (uiCamera == null)
        {
            uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
        }
        mRoot = NGUITools.FindInParents<UIRoot>(gameObject);

        Update();
    }

    void Update()
    {
        // Skipped while an animation is playing, so clip changes made by the animation are not
        // overwritten.
        if (mAnim != null && mAnim.isPlaying)
            return;

        if (style != Style.None)
        {
            float adjustment = 1f;

            if (uiCamera != null)
            {
                mRect = uiCamera.pixelRect;

                if (mRoot != null)
                    adjustment = mRoot.pixelSizeAdjustment;
            }
            else
                return;

            float x = mRect.width;
            float y = mRect.height;

            // pixelSizeAdjustment can differ from 1 only when a UIRoot was found, so mRoot is set
            // here. Example: a 1920x1080 pixel rect with activeHeight 720 gives a rate of 0.667
            // and a size of 1280x720.
            if(adjustment!=1 && y>1)
            {
                float rateToReal = (mRoot.activeHeight / y);
                x *= rateToReal;
                y *= rateToReal;
            }

            // Starts from the current clip size, so styles that touch one axis leave the other
            // unchanged.
            Vector3 temp = new Vector3(mPanel.clipRange.z, mPanel.clipRange.w, 0);

            if(style == Style.BasedOnHeight)
            {
                temp.x = relativeSize.x * y;
                temp.y = relativeSize.y * y;
            }
            else if (style == Style.FillKeepingRatio)
            {
                float rateUI = x / y;
                LogFile.Write(rateUI);
                float rateImage = initialSize.x / initialSize.y;
                // Cover fit, which fills the screen. Example: a 1280x720 screen (ratio 1.78) and a
                // 1024x768 image (ratio 1.33) fill the width, giving 1280x960.
                if(rateImage<rateUI)
                {
                    float rate = x/initialSize.x;
                    temp.x = x;
                    temp.y = initialSize.y * rate;
                }
                else
                {
                    float rate = y/initialSize.y;
                    temp.x = initialSize.x * rate;
                    temp.y = y;
                }
            }
            else if (style == Style.FitInternalKeepingRatio)
            {
                float rateUI = x / y;
                float rateImage = initialSize.x / initialSize.y;
                // Contain fit, which keeps the whole image inside. Example: the same 1280x720
                // screen and 1024x768 image match the height, giving 960x720.
                if (rateImage > rateUI)
                {
                    float rate = x / initialSize.x;
                    temp.x = x;
                    temp.y = initialSize.y * rate;
                }
                else
                {
                    float rate = y / initialSize.y;
                    temp.x = initialSize.x * rate;
                    temp.y = y;
                }
            }
            else
            {
                if (style == Style.Both || style == Style.Horizontal) temp.x = relativeSize.x * x;
                if (style == Style.Both || style == Style.Vertical) temp.y = relativeSize.y * y;
            }

            if (mPanel.clipRange.z != temp.x || mPanel.clipRange.w != temp.y)
            {
                if (arrangeOnCenterX)
                    mPanel.clipRange = new Vector4(mClipX + (x / 2f), mPanel.clipRange.y, temp.x, temp.y);
                else
                    mPanel.clipRange = new Vector4(mPanel.clipRange.x, mPanel.clipRange.y, temp.x, temp.y);
            }

            // Reached only when style is not None, so a None style never removes the component.
            if (runOnlyOnce && Application.isPlaying)
                Destroy(this);
        }
    }
}
