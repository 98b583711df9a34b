/*
 * Plays a one-shot notice. It moves to the front of the notification layer, slides from startPos
 * to the origin, waits one second, slides back out and destroys itself.
 */
using UnityEngine;

public class NewPostPopup : MonoBehaviour
{
    public TweenPosition PositionAnimation;
    public TweenScale Timer;

    Vector3 startPos = new Vector3(0, 126f, 0);

    private void Start()
    {
        MonoSingleton<DepthManager>.Instant.MoveToFront(gameObject, DepthManager.ListCategory.Notification);

        transform.position = Vector3.zero;
        transform.localScale = Vector3.one;

        TweenUtils.Set(PositionAnimation, startPos, Vector3.zero, 0.25f, UITweener.Method.EaseIn);
        PositionAnimation.SetOnFinished(Idle);
    }

    private void Idle()
    {
        // Each step clears the previous finished callback first, so a reused tween cannot rerun an
        // earlier step.
        PositionAnimation.SetOnFinished(() => { });

        // Scaling from one to one changes nothing; this tween only serves as a one-second timer.
        TweenUtils.Set(Timer, Vector3.one, Vector3.one, 1f, UITweener.Method.Linear);
        Timer.SetOnFinished(MoveOut);
    }

    private void MoveOut()
    {
        Timer.SetOnFinished(() => { });

        TweenUtils.Set(PositionAnimation, Vector3.zero, startPos, 0.25f, UITweener.Method.EaseIn);
        PositionAnimation.SetOnFinished(Delete);
    }

    private void Delete()
    {
        gameObject.SetActive(false);
        Destroy(gameObject);
    }
}
