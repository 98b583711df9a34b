/*
 * Shows a toast with given text, then removes itself. Start brings it to the front of the toast
 * layer and fades it in. Each tween's one-shot onFinished callback then chains Idle, FadeOut and
 * Delete, with arguments of 0.25 for the fade-in, 0.5 for the wait and 1 for the fade-out and
 * move.
 */
using UnityEngine;

public class PostReceiveToastVP : ViewPresentation
{
    public UILabel PopupText;
    public TweenScale TimerTween;
    public TweenAlpha TweenAlphaFadeIn;
    public TweenAlpha TweenAlphaFadeOut;
    public TweenPosition MoveAnimation;

    private const float toastFadeTime = 0.5f;
    private const float delayTime = 0.5f;
    private Vector3 movePos = new Vector3(0, 202, 0);

    private void Start()
    {
        DepthManager.Instant.MoveToFront(gameObject, global::DepthManager.ListCategory.Toast);

        transform.position = Vector3.zero;
        transform.localScale = Vector3.one;

        TweenUtils.Set(TweenAlphaFadeIn, 0, 1, 0.25f, UITweener.Method.EaseIn);
        EventDelegate.Add(TweenAlphaFadeIn.onFinished, Idle, true);
    }

    public void SetText(string text)
    {
        PopupText.text = text;
    }

    private void Idle()
    {
        // A one-to-one scale tween changes nothing visible and only times the wait before fading
        // out.
        TweenUtils.Set(TimerTween, Vector3.one, Vector3.one, 0.5f, UITweener.Method.EaseIn);
        EventDelegate.Add(TimerTween.onFinished, FadeOut, true);
    }

    private void FadeOut()
    {
        TweenUtils.Set(TweenAlphaFadeOut, 1, 0, 1f, UITweener.Method.EaseOut);
        TweenUtils.Set(MoveAnimation, Vector3.zero, movePos, 1f, UITweener.Method.EaseOut);
        // Delete is tied to the move tween, which is given the same duration as the fade-out, so
        // the object is destroyed once both have run.
        EventDelegate.Add(MoveAnimation.onFinished, Delete, true);
    }

    private void Delete()
    {
        gameObject.SetActive(false);
        Destroy(gameObject);
    }
}
