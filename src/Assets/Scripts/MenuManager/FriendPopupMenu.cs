/*
 * Shows and dismisses friend notification popups: friend requests, friend-added confirmations, PvP
 * match invites and match results. Each popup goes through OpenPopup and then EnableFadeIn, which
 * appends one entry to four parallel lists (ActivePopups, fadeInPos, tweenTime, timer) that share
 * one index. ClosePopupButton starts the slide-out and sets that entry's tweenTime. Update then
 * counts the entry's timer up until it passes tweenTime, hides the popup, destroys it if it was
 * cloned from a prefab, and drops the entry. Invite popups are also kept in three more parallel
 * lists, so their buttons can answer the server for the right sender.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;


public class FriendPopupMenu : MonoBehaviour
{
    

    /// <summary>
    /// Set in Awake by the component that wakes, and null until then.
    /// </summary>
    private static FriendPopupMenu _Instant = null;
    public static FriendPopupMenu Instant
    {
        get
        {
            return _Instant;
        }
    }

    /// <summary>
    /// Prefab templates that are cloned once per popup; Update destroys each clone after its
    /// slide-out.
    /// </summary>
    [Header("PrefabMenus")]
    public GameObject FriendMatchNotification;
    public GameObject FriendMatchConfirmNotification;
    public GameObject FriendMatchResultNotification;


    /// <summary>
    /// Scene objects that are reused for every request; they are only shown and hidden, never
    /// destroyed.
    /// </summary>
    [Header("NormalMenus")]
    public GameObject FriendAddNotification;
    public GameObject FriendAddedNotification;

    /// <summary>
    /// Serial sent to the server when the friend-request popup is accepted. Because that popup is a
    /// single reused object, each new request overwrites this value.
    /// </summary>
    private long currFriendUserserial = 0;

  

    /// <summary>
    /// These three lists run in parallel: index i gives the invite popup, the sender's serial and
    /// the battle stage. Add to them and remove from them together, or the indexes drift apart.
    /// </summary>
    private List<GameObject> FriendMatchNotifications = new List<GameObject>();
    private List<long> FriendMatchSerials = new List<long>();
    private List<int> FriendMatchStages = new List<int>();
    /// <summary>
    /// Parallel with fadeInPos, tweenTime and timer, so index i in each describes the same popup. A
    /// tweenTime of 0 means the popup is open and no close has started.
    /// </summary>
    public List<GameObject> ActivePopups = new List<GameObject>();
    /// <summary>
    /// Holds popups cloned from prefabs; Update destroys these after they close, while the reused
    /// scene popups are only deactivated.
    /// </summary>
    private List<GameObject> deletePopup = new List<GameObject>();
    /// <summary>
    /// The Y offset each popup slid in from, reused as the target when it slides back out.
    /// </summary>
    private List<float> fadeInPos = new List<float>();
    private List<float> tweenTime = new List<float>();
    private List<float> timer = new List<float>();

    private void Awake()
    {
        _Instant = this;
    }

    private void Start()
    {
        // The friend-request popup is reused, so its buttons are wired once here. The handler
        // tells accept from decline by the button's name.
        foreach (UIButton UIButtonX in FriendAddNotification.GetComponentsInChildren<UIButton>(true))
            EventDelegate.Add(UIButtonX.onClick, AcceptFriendAdd);

        // Must be paired with the unsubscription in OnDestroy.
        ReferenceManager.FriendPvPInvitedData += PvPInvitedNotifications;

        LobbyScene.Instant.AddFriendSuccess += OpenAddedFriendNotification;
    }

    private void Update()
    {
        #region 버튼으로 호출되는 팝업의 시간을 체크해 자동으로 팝업이 닫히게 처리하는 부분
        // Only entries whose close has started (tweenTime nonzero) accumulate time. For example,
        // after ClosePopupButton sets tweenTime to 0.25, the popup is hidden on the first frame
        // where timer exceeds 0.25, once its slide-out has played.
        for(int i = 0; i < timer.Count; i++)
        {
            if (tweenTime[i] != 0)
            {
                timer[i] = timer[i] + Time.deltaTime;

                if (timer[i] > tweenTime[i])
                {
                    ActivePopups[i].SetActive(false);
                    if (deletePopup.Contains(ActivePopups[i]))
                    {
                        GameObject destroyObj = deletePopup[deletePopup.IndexOf(ActivePopups[i])];
                        deletePopup.Remove(ActivePopups[i]);
                        Destroy(destroyObj);
                    }

                    // All four lists lose the same index, which keeps them aligned.
                    timer.RemoveAt(i);
                    tweenTime.RemoveAt(i);
                    ActivePopups.RemoveAt(i);
                    fadeInPos.RemoveAt(i);
                }
            }
        }
        #endregion
    }

    private void OnDestroy()
    {
        ReferenceManager.FriendPvPInvitedData -= PvPInvitedNotifications;

        // The lobby may already be gone during teardown, so its event is only unhooked when it
        // still exists.
        if (LobbyScene.Instant != null)
            LobbyScene.Instant.AddFriendSuccess -= OpenAddedFriendNotification;
    }


    #region 목록 팝업 관련
    /// <summary>
    /// Clones the result prefab, puts the text into its username label, and makes any of its
    /// buttons simply close it. It isn't added to the invite lists.
    /// </summary>
    public void OpenFriendMatchResultNotification(string text)
    {
        GameObject NotificationPopup = Instantiate(FriendMatchResultNotification);

        ((UILabel)NotificationPopup.transform.FindChild("UsernameLabel").GetComponent<UILabel>()).text = text;
        NotificationPopup.transform.parent = this.transform;
        NotificationPopup.transform.position = Vector3.zero;
        NotificationPopup.transform.localScale = Vector3.one;


        // Registered for destruction before it opens, so Update destroys the clone once its
        // slide-out ends.
        deletePopup.Add(NotificationPopup);
        OpenPopup(NotificationPopup);

        foreach (UIButton UIButtonX in NotificationPopup.GetComponentsInChildren<UIButton>(true))
            EventDelegate.Add(UIButtonX.onClick, () => ClosePopupButton(NotificationPopup));

        // Starts 300 units above and bounces down to the origin over 0.25 s.
        EnableFadeIn(NotificationPopup, 300f);
    }



    /// <summary>
    /// Uses the single reused popup, so a second request that arrives before the first is answered
    /// replaces both the label and the stored serial.
    /// </summary>
    public void OpenFriendAddNotification(long userSerial, string nickname)
    {
        currFriendUserserial = userSerial;

        GameObject NotificationPopup = FriendAddNotification;

        OpenPopup(NotificationPopup);

        ((UILabel)NotificationPopup.transform.FindChild("FriendAddLabel").GetComponent<UILabel>()).text = nickname + Localization.Get("12000400");//님이 친구신청을 했습니다.

        EnableFadeIn(NotificationPopup, 300f);
    }

    #region 결과
    /// <summary>
    /// Handler for the lobby's AddFriendSuccess event. The name shown comes from MatchPlayer2, not
    /// from the stored request serial.
    /// </summary>
    private void OpenAddedFriendNotification()
    {
        GameObject NotificationPopup = FriendAddedNotification;

        OpenPopup(NotificationPopup);

        string nickName = LordeTec.NetData.Instant.MatchPlayer2.nickName;

        NotificationPopup.GetComponentInChildren<UILabel>().text = nickName + Localization.Get("12000403");//님과 친구가 되었습니다.

        TweenPosition tweenPos = NotificationPopup.GetComponent<TweenPosition>();

        EnableFadeIn(NotificationPopup, -59f);
        // The one-shot onFinished callback starts the close as soon as the slide-in ends.
        EventDelegate.Add(tweenPos.onFinished, CloseAddedFriendNotification, true);
        // With no delay the slide-in starts at once; CloseAddedFriendNotification later sets a 1.5
        // s delay for the slide-out.
        tweenPos.delay = 0;
    }

    /// <summary>
    /// Keeps the popup visible for 1.5 s before it slides out. ClosePopupButton sets tweenTime to
    /// 0.25, and adding 1.5 makes it 1.75, so Update doesn't hide the popup before the delayed
    /// tween has played.
    /// </summary>
    private void CloseAddedFriendNotification()
    {
        TweenPosition tweenPos = FriendAddedNotification.GetComponent<TweenPosition>();
        ClosePopupButton(FriendAddedNotification);

        tweenPos.delay = 1.5f;

        tweenTime[ActivePopups.IndexOf(FriendAddedNotification)] = tweenTime[ActivePopups.IndexOf(FriendAddedNotification)] + 1.5f;
    }

    #endregion
    #endregion

    #region 초대 팝업 관련
    /// <summary>
    /// userSerial, nickname and battleStage are read as parallel lists, and one popup is opened per
    /// index in order.
    /// </summary>
    void PvPInvitedNotifications(rs_pvp_invited Protocol)
    {
        for (int i = 0; i < Protocol.userSerial.Count; i++)
            OpenFriendMatchNotification(Protocol.userSerial[i], Protocol.nickname[i], Protocol.battleStage[i]);
    }

    /// <summary>
    /// If the sender is the friend this player challenged, the confirm prefab is shown and the
    /// challenge serial is reset to 0, so later invites from that user get the normal popup.
    /// Otherwise the normal invite prefab is used, and any invite already open from the same sender
    /// is closed and dropped first, which keeps one invite per sender in the lists. In both cases
    /// the popup is then tracked and its buttons are wired to AcceptFriendMatch.
    /// </summary>
    void OpenFriendMatchNotification(long userSerial, string nickname, int battleStage)
    {
        GameObject NotificationPopup;

        if (UIModelManager.FriendMenu.ChanllengeFriendUserSerial == userSerial)
        {
            NotificationPopup = Instantiate(FriendMatchConfirmNotification);

            ((UILabel)NotificationPopup.transform.FindChild("UsernameLabel").GetComponent<UILabel>()).text = nickname + " " + Localization.Get("12000303");
            ((UILabel)NotificationPopup.transform.FindChild("PrizeMoneyLabel").GetComponent<UILabel>()).text = Localization.Get("10300007") + " " + GeneralUtils.MoneyLimitParse(LordeTec.TableUtil.gameTable(battleStage).game_RoomPrizeGold);
            UIModelManager.FriendMenu.ChanllengeFriendUserSerial = 0;
        
        }
        else
        {
            NotificationPopup = Instantiate(FriendMatchNotification);

            ((UILabel)NotificationPopup.transform.FindChild("UsernameLabel").GetComponent<UILabel>()).text = nickname + " " + Localization.Get("12000300");
            ((UITexture)NotificationPopup.transform.FindChild("LocationImage").GetComponent<UITexture>()).mainTexture = RoomUtils.RoomLogoTexture(battleStage);
            ((UILabel)NotificationPopup.transform.FindChild("PrizeMoneyLabel").GetComponent<UILabel>()).text = Localization.Get("10300007") + " " + GeneralUtils.MoneyLimitParse(LordeTec.TableUtil.gameTable(battleStage).game_RoomPrizeGold);

            // The older popup leaves the invite lists here, but it stays in ActivePopups until
            // Update hides it, removes it and destroys it.
            if (FriendMatchSerials.Contains(userSerial))
            {
                int i = FriendMatchSerials.IndexOf(userSerial);

                ClosePopupButton(FriendMatchNotifications[i]);
                FriendMatchNotifications.RemoveAt(i);
                FriendMatchSerials.RemoveAt(i);
                FriendMatchStages.RemoveAt(i);
            }
        }




        NotificationPopup.transform.parent = this.transform;
        NotificationPopup.transform.position = Vector3.zero;
        NotificationPopup.transform.localScale = Vector3.one;

        // The popup's invite-list index matches its ActivePopups entry only by lookup, not by
        // position, since the two sets of lists grow and shrink separately.
        deletePopup.Add(NotificationPopup);
        OpenPopup(NotificationPopup);
        FriendMatchNotifications.Add(NotificationPopup);
        FriendMatchSerials.Add(userSerial);
        FriendMatchStages.Add(battleStage);


        foreach (UIButton UIButtonX in NotificationPopup.GetComponentsInChildren<UIButton>(true))
            EventDelegate.Add(UIButtonX.onClick, AcceptFriendMatch);

        EnableFadeIn(NotificationPopup, 300f);
    }

    /// <summary>
    /// Finds the popup from the clicked button's parent, so the buttons must be direct children of
    /// the popup root. Accept sends 1 for the chosen sender and 0 for every other open invite, then
    /// enters that stage. For example, with invites 0, 1 and 2 open, accepting 1 accepts serial 1
    /// and declines serials 0 and 2. Decline sends 0 for that one invite and removes it.
    /// </summary>
    void AcceptFriendMatch()
    {
        if (UIButton.current.name == "AcceptButton")
        {
            int enteringRoom = 0;
            int i = FriendMatchNotifications.IndexOf(UIButton.current.transform.parent.gameObject);

            PvPAccept(1, FriendMatchSerials[i]);
            enteringRoom = FriendMatchStages[i];

            ClosePopupButton(FriendMatchNotifications[i]);

            // The loop skips the accepted index, because that popup was already answered and
            // closed above.
            foreach (GameObject notifications in FriendMatchNotifications)
            {
                int notiIndex = FriendMatchNotifications.IndexOf(notifications);

                if (notiIndex == i)
                    continue;

                PvPAccept(0, FriendMatchSerials[notiIndex]);
                ClosePopupButton(FriendMatchNotifications[notiIndex]);
            }
            // The lists are cleared after the loop, because removing items inside the foreach
            // would throw.
            FriendMatchNotifications.Clear();
            FriendMatchSerials.Clear();
            FriendMatchStages.Clear();

            EnterMatching(enteringRoom);
        }
        else if (UIButton.current.name == "DeclineButton")
        {
            int i = FriendMatchNotifications.IndexOf(UIButton.current.transform.parent.gameObject);
            PvPAccept(0, FriendMatchSerials[i]);

            ClosePopupButton(FriendMatchNotifications[i]);

            FriendMatchNotifications.RemoveAt(i);
            FriendMatchSerials.RemoveAt(i);
            FriendMatchStages.RemoveAt(i);
        }

        // Disabling the button stops a second press during the slide-out; OpenPopup enables it
        // again.
        UIButton.current.enabled = false;
    }

    /// <summary>
    /// Accept sends a friend invite for the stored serial, and decline sends nothing. Both close
    /// the reused popup.
    /// </summary>
    void AcceptFriendAdd()
    {
        if (UIButton.current.name == "AcceptButton")
        {
            LordeTec.NetworkSession.Instant.On_rq_invite_friend_serial(currFriendUserserial);
        }
        else if (UIButton.current.name == "DeclineButton")
        {
        }
        UIButton.current.enabled = false;

        ClosePopupButton(FriendAddNotification);
    }

    /// <summary>
    /// Called with 1 to accept and 0 to decline.
    /// </summary>
    void PvPAccept(int result, long partnerSerial)
    {
        LordeTec.NetworkSession.Instant.On_rq_pvp_accept(result, partnerSerial);
    }

    #endregion

    #region 팝업 관련
    /// <summary>
    /// Activates the popup, brings it to the front of the notification layer, and re-enables its
    /// buttons, including inactive ones, because the click handlers disable a button after use.
    /// </summary>
    void OpenPopup(GameObject go)
    {
        go.SetActive(true);

        DepthManager.Instant.MoveToFront(go, DepthManager.ListCategory.Notification);
        if (go.GetComponentsInChildren<UIButton>(true) != null)
        {
            foreach (UIButton UIButtonX in go.GetComponentsInChildren<UIButton>(true))
                UIButtonX.enabled = true;
        }
    }

    /// <summary>
    /// Must follow OpenPopup for every popup, because ClosePopupButton, HideView and Update find
    /// popups only through the entry made here.
    /// </summary>
    void EnableFadeIn(GameObject go, float y)
    {
        // The entry starts with tweenTime and timer at 0, meaning the popup is open and not
        // closing.
        ActivePopups.Add(go); fadeInPos.Add(y); tweenTime.Add(0); timer.Add(0);

        Vector3 fadePos = new Vector3(0f, y, 0f);

        TweenPosition posTween = go.GetComponent<TweenPosition>();

        TweenUtils.Set( posTween, fadePos, Vector3.zero, 0.25f, UITweener.Method.BounceIn);
    }

    
    /// <summary>
    /// Slides the popup from the origin back to its recorded Y over 0.25 s, and sets tweenTime so
    /// Update hides it after that. The popup must have an ActivePopups entry, and the first
    /// matching entry is the one used.
    /// </summary>
    void ClosePopupButton(GameObject go)
    {
        TweenPosition tweenPos = go.GetComponent<TweenPosition>();
        Vector3 fadeOutPos = new Vector3(0f, fadeInPos[ActivePopups.IndexOf(go)], 0f);
        float a = 0.25f;

        TweenUtils.Set(tweenPos, Vector3.zero, fadeOutPos, a, UITweener.Method.EaseOut);

        tweenTime[ActivePopups.IndexOf(go)] = a;
    }

    void EnterMatching(int enteringRoom)
    {

        MenuSelectRoom.Instant.EnterFriendMatch(enteringRoom);
    }

    /// <summary>
    /// Acts on the most recently registered popup. If it is an invite, the invite is declined to
    /// the server and removed from the invite lists; otherwise the popup is only closed.
    /// </summary>
    public void HideView()
    {
        if (FriendMatchNotifications.Contains(ActivePopups[ActivePopups.Count - 1]))
        {
            int i = FriendMatchNotifications.IndexOf(ActivePopups[ActivePopups.Count -1]);

            PvPAccept(0, FriendMatchSerials[i]);

            ClosePopupButton(FriendMatchNotifications[i]);

            FriendMatchNotifications.RemoveAt(i);
            FriendMatchSerials.RemoveAt(i);
            FriendMatchStages.RemoveAt(i);
        }
        else
        {
            ClosePopupButton(ActivePopups[ActivePopups.Count - 1]);
        }
    }

    #endregion
}
