/*
 * Shows a short message that fades in over 0.5 seconds, holds, fades out over 0.5 seconds and then
 * destroys itself. Each stage hands off to the next through one-shot onFinished callbacks: the
 * fade-in calls Idle, Idle's timer calls FadeOut, and FadeOut calls Delete. SetTime only takes
 * effect if it is called before the hold starts.
 */
using UnityEngine;
using Facebook.Unity;

public class GenericToast : MonoBehaviour
{
    public UILabel PopupText;
    public TweenScale TimerTween;
    public TweenAlpha TweenAlphaFadeIn;
    public TweenAlpha TweenAlphaFadeOut;

    const float toastFadeTime = 0.5f;
    const float delayTime = 1f;
    /// <summary>
    /// Hold length in seconds, 1 by default. It is read once, when Idle starts the timer.
    /// </summary>
    float idleTime = delayTime;

    void Start()
    {
        MonoSingleton<DepthManager>.Instant.MoveToFront(gameObject, DepthManager.ListCategory.Toast);

        transform.position = Vector3.zero;
        transform.localScale = Vector3.one;

        TweenUtils.Set(TweenAlphaFadeIn, 0f, 1f, toastFadeTime, UITweener.Method.EaseIn);

        EventDelegate.Add(TweenAlphaFadeIn.onFinished, Idle, true);
    }

    public void SetText(string text)
    {
        PopupText.text = text;
    }

    public void SetTime(float toastTime)
    {
        idleTime = toastTime;
    }

    public void ExtendToast()
    {
        // Adds a second to the hold while the timer is running or the toast is still fading in.
        // Once the fade-out has started, the toast is left to finish.
        if (TimerTween.enabled == true)
        {
            TimerTween.duration += 1;
            EventDelegate.Add(TimerTween.onFinished, FadeOut, true);
        }
        else
        {
            if (TweenAlphaFadeOut.enabled == true) return;

            if (TweenAlphaFadeIn.enabled == true)
            {
                TimerTween.duration += 1;
                EventDelegate.Add(TimerTween.onFinished, FadeOut, true);
            }
        }
    }

    void Idle()
    {
        // A scale tween from one to one changes nothing visible. It works only as a timer whose
        // duration is the hold length.
        TweenUtils.Set(TimerTween, Vector3.one, Vector3.one, idleTime, UITweener.Method.EaseIn);
        EventDelegate.Add(TimerTween.onFinished, FadeOut, true);
    }

    void FadeOut()
    {
        TweenUtils.Set(TweenAlphaFadeOut, 1f, 0f, toastFadeTime, UITweener.Method.EaseOut);
        EventDelegate.Add(TweenAlphaFadeOut.onFinished, Delete, true);
    }

    void Delete()
    {
        gameObject.SetActive(false);
        Destroy(gameObject);
    }
}
