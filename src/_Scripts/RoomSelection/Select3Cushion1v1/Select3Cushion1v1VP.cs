/*
 * While this view updates, every 4 seconds the white swipe tween is replayed from x = -167 to x =
 * 217 over 1 second with ease-in.
 */
using UnityEngine;

public class Select3Cushion1v1VP : RSScrollMenuVP
{
    [Header("RaceEvent")]
    public GameObject RaceModeNotification;
    public UILabel RaceLocationLabel;
    public UILabel RaceTimeLabel;
    public UILabel EventLabel;

    [Header("RaceEventAnimation")]
    public TweenPosition WhiteSwipePosition;

    private float timer = 0;
    private const float TimerDelay = 4f;


    private Vector3 startPos = new Vector3(-167, 0, 0);
    private Vector3 endPos = new Vector3(217, 0, 0);

    protected override void UnityUpdate()
    {
        timer += Time.deltaTime;
        if (timer > TimerDelay)
        {
            TweenUtils.Set(WhiteSwipePosition, startPos, endPos, 1.0f, UITweener.Method.EaseIn);
            timer = 0;
        }

        base.UnityUpdate();
    }
}
