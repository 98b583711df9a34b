/*
 * Shows a queued popup naming a user and a reward each time the server reports an observer lottery
 * result. Results arrive through the network event into ObserverRewardList. Event_Start shows the
 * head entry by playing position and scale tweens forward, Event_EndShow plays them back after a
 * hold, and Event_Disable hides the popup and drops that entry. The block flag enforces that
 * order, and Event_Start returns early while the popup is active, so entries show one at a time.
 */
using System.Collections.Generic;
using UnityEngine;
using LordeTec;

public class IngameObserverRewardUI : MonoBehaviour
{
    static IngameObserverRewardUI _Instant = null;
    public static IngameObserverRewardUI Instant { get { return _Instant; } }

    [Header("Effect Base")]
    public GameObject Parent;
    public TweenPosition PositionParent;
    public TweenScale ScaleParent;

    [Header("Info Group")]
    public UILabel userName;
    public UISprite rewardType;
    public UILabel rewardAmount;

    [Header("Effect")]
    public GameObject Firecracker;
    public Transform PresentTrn;

    // -------------
    // 실제 보여지는 시간
    // -------------
    private bool playEffect = false;
    /// <summary>
    /// showTime is the hold before the popup closes; my_pos is the target for the local user's own
    /// rewards, and other_pos is the target for everyone else's.
    /// </summary>
    private const float showTime = 2.0f;
    private Vector3 other_pos = new Vector3(0f, 60f, 0f);
    private Vector3 my_pos = new Vector3(0f, 360f, 0f);
    private float orgPositionDelay = 0.0f;
    // -------------

    public List<rs_lottery_observer> ObserverRewardList = new List<rs_lottery_observer>();

    void Awake()
    {
        _Instant = this;
    }

    bool block = false;
    bool needDestoy = false;

    void Start()
    {
        Parent.SetActive(false);
        // The popup starts collapsed to zero width so the scale tween can open it.
        ScaleParent.transform.localScale = new Vector3(0, 1, 1);
        if (NetworkSession.Verify())
        {
            NetworkSession.Instant.Event.rs_lottery_observer += NET_RS_LOTTERY_OBSERVER;
            // Records the subscription so OnDestroy unsubscribes only if it subscribed.
            needDestoy = true;
        }
    }

    void OnDestroy()
    {
        if (NetworkSession.Verify() && needDestoy)
        {
            NetworkSession.Instant.Event.rs_lottery_observer -= NET_RS_LOTTERY_OBSERVER;
        }
        _Instant = null;
    }

    public void NET_RS_LOTTERY_OBSERVER(rs_lottery_observer Protocol)
    {
        // Entries are only appended here; Event_Disable removes the head once it has been shown.
        ObserverRewardList.Add(Protocol);
    }

    public void Event_Start()
    {
        // 팝업 on
        if (Parent.activeSelf == false)
            Parent.SetActive(true);
        else
            return;

        MonoSingleton<JukeBox>.Instant.Play(UIDefine.SFX_ITEM_DROP, false);

        userName.text = ObserverRewardList[0].nickname;
        // Type codes 1, 3, 4, 9, 11 and 12 each pick their own sprite; any other code falls to
        // rubi.
        switch (ObserverRewardList[0].type)
        {
            // 레벨 코인
            case 1: rewardType.spriteName = "gold"; break;
            // 에이드
            default: rewardType.spriteName = "rubi"; break;
            // 크리스탈
            case 3: rewardType.spriteName = "crystal"; break;
            // 우승컵 (실버)
            case 4: rewardType.spriteName = "silverTrophy"; break;
            // 스톤 (주먹큐)
            case 9: rewardType.spriteName = "stone_each"; break;
            // 쿠폰
            case 11: rewardType.spriteName = "cue_coupon_02"; break;
            // 우승컵 (골드)
            case 12: rewardType.spriteName = "goldTrophy"; break;
        }
        rewardAmount.text = ObserverRewardList[0].amount.ToString();

        // The local user's own reward rises higher and sets playEffect, so Event_EndShow adds
        // fireworks.
        if (NetData.Instant.isMySerialID(ObserverRewardList[0].userSerial))
        {
            PositionParent.to = my_pos;
            playEffect = true;
        }
        else
        {
            PositionParent.to = other_pos;
            playEffect = false;
        }
        // Position starts after its stored delay, and scale waits the full move duration, so the
        // popup widens only after it arrives.
        PositionParent.delay = orgPositionDelay;

        // 와리가리 안하게 딜레이 설정
        ScaleParent.delay = PositionParent.duration;

        //반짝이 on
        ScaleParent.PlayForward();
        PositionParent.PlayForward();

        // Marks the entry as showing; Event_EndShow requires this, and Event_Disable waits until
        // it is cleared.
        block = true;
    }

    public void Event_EndShow()
    {
        if (!block)
            return;

        // 폭죽
        if (playEffect)
        {
            // Fireworks are parented to PresentTrn and destroyed after 4 seconds.
            GameObject firecracker = Instantiate(Firecracker);
            firecracker.transform.parent = PresentTrn;
            firecracker.transform.localScale = Vector3.one;
            firecracker.transform.localPosition = Vector3.zero;
            firecracker.SetActive(true);
            DestroyObject(firecracker, 4.0f);
        }

        // On close, the scale waits showTime and then collapses, while the position waits that
        // hold plus the scale duration, so the popup moves back only after it has shrunk.
        ScaleParent.delay = showTime;
        PositionParent.delay = ScaleParent.duration + showTime;

        // 팝업 off
        ScaleParent.PlayReverse();
        PositionParent.PlayReverse();

        block = false;
    }

    public void Event_Disable()
    {
        // The popup is hidden and the shown entry removed only after Event_EndShow has cleared
        // block, which lets Event_Start take the next entry.
        if (!block)
        {
            Parent.SetActive(false);
            ObserverRewardList.RemoveAt(0);
        }
    }
}
