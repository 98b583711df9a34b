/*
 * Shows a short-lived toast announcing the club's next league, then removes itself. Start brings
 * the toast to the front of the toast layer and fades it in. Each tween's one-shot onFinished
 * callback starts the next step: Idle waits, FadeOut fades it while moving it up, and Delete
 * destroys the object. SetData fills the text and emblem.
 */
using UnityEngine;

public class NextLeagueReachToastVP : ViewPresentation
{
    public TweenScale TimerTween;
    public TweenAlpha TweenAlphaFadeIn;
    public TweenAlpha TweenAlphaFadeOut;
    public TweenPosition MoveAnimation;
    public UILabel PopupText;
    public UISprite PopupSprite;

    private const float toastFadeTime = 0.7f;
    private const float delayTime = 1f;
    private Vector3 movePos = new Vector3(0, 202, 0);

    private void Start()
    {
        DepthManager.Instant.MoveToFront(gameObject, global::DepthManager.ListCategory.Toast);

        transform.position = Vector3.zero;
        transform.localScale = Vector3.one;

        TweenUtils.Set(TweenAlphaFadeIn, 0, 1, 0.35f, UITweener.Method.EaseIn);
        EventDelegate.Add(TweenAlphaFadeIn.onFinished, Idle, true);
    }

    public void SetData(BattleClubData data, string nextLeagueString)
    {
        // The localized template gets the club name as {0} and the next league text as {1}.
        PopupText.text = string.Format(Localization.Get("22000716"), data.Name, nextLeagueString);
        PopupSprite.spriteName = data.Emblem;
    }

    private void Idle()
    {
        // Scaling from one to one changes nothing visible; this tween only serves as a one-second
        // timer before the fade-out.
        TweenUtils.Set(TimerTween, Vector3.one, Vector3.one, 1f, UITweener.Method.EaseIn);
        EventDelegate.Add(TimerTween.onFinished, FadeOut, true);
    }

    private void FadeOut()
    {
        TweenUtils.Set(TweenAlphaFadeOut, 1, 0, 1.4f, UITweener.Method.EaseOut);
        TweenUtils.Set(MoveAnimation, Vector3.zero, movePos, 1.4f, UITweener.Method.EaseOut);
        EventDelegate.Add(MoveAnimation.onFinished, Delete, true);
    }

    private void Delete()
    {
        gameObject.SetActive(false);
        Destroy(gameObject);
    }
}
