/*
 * Tweens the color of a target widget when its button is pressed or released, and between its
 * enabled and disabled looks. If no target is set, it uses the first UILabel found on this object
 * or its children. Init stores that target's current color as the default to return to. OnPress
 * and OnDisableColor both run Start lazily, so a message that arrives before Start still has a
 * default color. OnDisableColorAll passes the disabled state on to every such component below this
 * object.
 */
using UnityEngine;


/// <summary>
/// Attaching this script to a clickable button will make it change the target label's color.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Button LabelColor")]
public class UIButtonLabelColor : MonoBehaviour
{
    public GameObject tweenTarget;
    public Color pressed = new Color(0.6f, 1f, 0.2f, 1f);
    public Color disabled = new Color(0.6f, 1f, 0.2f, 1f);
    public float duration = 0.2f;

    Color mColor;
    bool mStarted = false;

    public Color DefaultColor
    {
        get
        {
            if (!mStarted) Init();
            return mColor;
        }
        set
        {
            mColor = value;
        }
    }

    void Start()
    {
        if (!mStarted)
        {
            Init();
            mStarted = true;
        }
    }

    void Init()
    {
        if (tweenTarget == null)
        {
            tweenTarget = gameObject.GetComponentInChildren<UILabel>().transform.gameObject;
        }

        // The color source is chosen in this order: a UIWidget, then a Renderer's material, then a
        // Light. With none of them the component warns and disables itself, so later OnPress and
        // OnDisableColor calls do nothing.
        UIWidget sprite = tweenTarget.GetComponent<UIWidget>();

        if (sprite != null)
        {
            mColor = sprite.color;
        }
        else
        {
            Renderer ren = tweenTarget.GetComponent<Renderer>();

            if (ren != null)
            {
                mColor = ren.material.color;
            }
            else
            {
                Light lt = tweenTarget.GetComponent<Light>();

                if (lt != null)
                {
                    mColor = lt.color;
                }
                else
                {
                    LogFile.Warning(NGUITools.GetHierarchy(gameObject) + " has nothing for UIButtonColor to color", this);
                    enabled = false;
                }
            }
        }
    }

    public void OnPress(bool isPressed)
    {
        if (enabled)
        {
            if (!mStarted) Start();
            // Releasing tweens back to the color stored by Init, not to whatever color the target
            // had just before the press.
            TweenColor.Begin(tweenTarget, duration, isPressed ? pressed : mColor);
        }
    }

    public void OnDisableColor(bool disableOn)
    {
        if (enabled)
        {
            if (!mStarted) Start();
            // Passing true restores the default color and passing false applies the disabled
            // color, which matches UICollection.SetDisableButton passing the button's enabled flag
            // straight in.
            TweenColor.Begin(tweenTarget, duration, disableOn ? mColor : disabled);
        }
    }

    /// <summary>
    /// 현재 오브젝트의 자식 객체에 들어있는 UIButtonLabelColor들을 OnDisableColor(bool)준다.
    /// </summary>
    public void OnDisableColorAll(bool disableOn)
    {
        // Unity's GetComponentsInChildren also returns the component on this object itself, so it
        // is updated too; components on inactive children are skipped.
        UIButtonLabelColor[] btns = GetComponentsInChildren<UIButtonLabelColor>();

        foreach (UIButtonLabelColor e in btns)
        {
            e.OnDisableColor(disableOn);
        }
    }
}
