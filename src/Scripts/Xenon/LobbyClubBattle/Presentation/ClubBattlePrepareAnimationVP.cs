/*
 * Flips a card between its Front and Back objects every rotationTimeLimit seconds while shown.
 * Each flip is two chained tweens of SwitchTiming seconds. The visible face turns from 0 to 90
 * degrees on X, the active objects are swapped at that edge-on point, and the other face turns
 * from 90 back to 0. isBackActive changes only when the second tween finishes, and it decides
 * which way the next flip goes.
 */
using UnityEngine;
using LordeTec;

public class ClubBattlePrepareAnimationVP : ViewPresentation {
    public TweenRotation FrontToMiddle;
    public TweenRotation MiddleToBack;

    public AnimationCurve StartToMid;
    public AnimationCurve MidToEnd;

    public GameObject Front;
    public GameObject Back;

    private const float SwitchTiming = 0.3f;

    private bool isBackActive = false;
    private bool isRotationActive = false;
    private float timer = 0;
    private float rotationTimeLimit;

    Vector3 startPos = Vector3.zero;
    Vector3 midPos = new Vector3(90, 0, 0);
    Vector3 endPos = new Vector3(0, 0, 0);

    protected override void UnityAwake()
    {
        base.UnityAwake();
        rotationTimeLimit = PAM.Instant.GetClubBattleEventToggleTime();
    }

    protected override void UnityUpdate()
    {
        base.UnityUpdate();

        if (isRotationActive)
        {
            timer += Time.deltaTime;
            // The timer restarts when a flip starts, so flips begin rotationTimeLimit seconds
            // apart.
            if (timer > rotationTimeLimit)
            {
                if (isBackActive)
                {
                    RotateBackToFront();
                }
                else
                {
                    RotateFrontToBack();
                }
                timer = 0;
            }
        }        
    }

    public override void Show()
    {
        base.Show();
        isRotationActive = true;
    }

    public override void Hide()
    {
        base.Hide();
        // Clearing the finish callbacks stops a running flip from swapping objects after hiding.
        FrontToMiddle.onFinished.Clear();
        MiddleToBack.onFinished.Clear();
        Front.SetActive(true);
        Back.SetActive(false);
        isRotationActive = false;
        isBackActive = false;
        timer = 0;
        Front.transform.localRotation = Quaternion.Euler(Vector3.zero);
        // The back face is left edge-on at 90 degrees, ready for the next front-to-back flip.
        Back.transform.localRotation = Quaternion.Euler(midPos);
    }

    /// <summary>
    /// Each stage replaces the tween's single finish callback through EventDelegate.Set, which
    /// chains to the next stage.
    /// </summary>
    void RotateFrontToBack()
    {
        TweenUtils.Set(FrontToMiddle, startPos, midPos, SwitchTiming);
        FrontToMiddle.animationCurve = StartToMid;
        EventDelegate.Set(FrontToMiddle.onFinished, RotateFrontToBackMidSwitch);
    }

    void RotateFrontToBackMidSwitch()
    {
        Front.SetActive(false);
        Back.SetActive(true);
        TweenUtils.Set(MiddleToBack, midPos, endPos, SwitchTiming);
        MiddleToBack.animationCurve = MidToEnd;
        EventDelegate.Set(MiddleToBack.onFinished, FinishFrontToBack);
    }

    void FinishFrontToBack()
    {
        isBackActive = true;
    }

    void RotateBackToFront()
    {
        TweenUtils.Set(MiddleToBack, endPos, midPos, SwitchTiming);
        MiddleToBack.animationCurve = StartToMid;
        EventDelegate.Set(MiddleToBack.onFinished, RotateBackToFrontMidSwitch);
    }

    void RotateBackToFrontMidSwitch()
    {
        Front.SetActive(true);
        Back.SetActive(false);
        TweenUtils.Set(FrontToMiddle, midPos, startPos, SwitchTiming);
        FrontToMiddle.animationCurve = MidToEnd;
        EventDelegate.Set(FrontToMiddle.onFinished, FinishBackToFront);
    }

    void FinishBackToFront()
    {
        isBackActive = false;
    }
}
