/*
 * Drives the main lobby screen. It wires ReferenceManager events, the club battle model and
 * network replies to its own handlers, builds three sub-menu controllers that it shows, hides and
 * unsubscribes together, and fires the startup server requests from Init. Each ShowView fades the
 * background in, re-requests tournament, event, roulette and mission data, and resumes the
 * scrolling message banner. Replies update badges, notices and one-time announcements, while local
 * and gacha messages are queued and shown one at a time, each finished banner tween starting the
 * next. Attendance checks and the global announcement loop run as coroutines hosted on the NetData
 * singleton.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MainLobbyController : Controller
{

    #region Fields
    private MainLobbyVP VP;
    private MainLobbyModel Data;
    private ClubBattleMenuModel clubBattleData;

    private LeftTopLobbyController leftTopController;
    private MoneyLobbyController moneyLobbyController;
    private CenterLobbyController centerLobbyController;

    /// <summary>
    /// The constructor replaces this array with the three sub-controllers in the order left-top,
    /// money, center; show, hide and unsubscribe all walk it in that order.
    /// </summary>
    private LobbyMenuController[] allMovingMenus = new LobbyMenuController[3];

    /// <summary>
    /// Guards the club battle announcement so it is added at most once per controller.
    /// </summary>
    private bool hasClubBattleBeenAnnounced;

    private bool movingAnimation;

    /** Messages **/
    private const int QueueSize = 20;
    /// <summary>
    /// One cached WaitForSeconds, reused by every announcement delay instead of allocating a new
    /// one each time.
    /// </summary>
    private WaitForSeconds delay = new WaitForSeconds(UIDefine.AnnouncementDisplayDelay);
    /// <summary>
    /// Local announcement texts; the banner always drains this list before gachaMessageQueue. The
    /// 20 is only the starting capacity, not a limit.
    /// </summary>
    private List<string> firstMessageQueue = new List<string>(20);
    private List<string> gachaMessageQueue = new List<string>(20);
    private string message;
    /// <summary>
    /// The banner tween runs from x = 628 to x = -2200, a distance of 2828 units; over 15.5 seconds
    /// that is about 182 units per second.
    /// </summary>
    private Vector3 startPos = new Vector3(628.0f, 0f, 0f);
    private Vector3 endPos = new Vector3(-2200.0f, 0f, 0f);
    /// <summary>
    /// True while no banner message is scrolling; ProcFirstMessageQueue clears it and
    /// FirstQueueFinished sets it again.
    /// </summary>
    private bool firstQueueReady = true;
    /// <summary>
    /// Stays true until the first club tournament announcement is added, then blocks any further
    /// ones.
    /// </summary>
    private bool onceClubTournamentAnnounced = true;

    /// <summary>
    /// Members count up from 3100 in declaration order, so Tinny is 3101 and Arin is 3114.
    /// </summary>
    enum Character
    {
        Bunny = 3100,
        Tinny,
        Gyungli,
        Suji,
        Grace,
        Kara,
        Kori,
        Davi,
        Luci,
        Niah,
        Kyuri,
        Ara,
        Biki,
        Dracula,
        Arin
    }

    #endregion



    #region Life-cycle Methods

    /// <summary>
    /// Every ReferenceManager, model and network subscription made here has a matching removal in
    /// Unsubscribe, so new subscriptions must be added in both places.
    /// </summary>
    public MainLobbyController(MainLobbyVP vp)
    {
        // Event Subscribe
        ReferenceManager.OpenMainLobbyMenu += ShowView;
        ReferenceManager.CloseMainLobbyMenu += HideView;
        ReferenceManager.CheckAttendance += CheckAttendance;
        ReferenceManager.IterateAnnouncementQueue += IterateAnnouncementQueue;
        ReferenceManager.GachaQueueData += GachaMessageQueueing;
        ReferenceManager.MainLobbyBlockInput += InputBlock;

        // VP References
        VP = vp;

        // Data References
        Data = UIModelManager.MainLobbyModel;
        clubBattleData = UIModelManager.ClubBattle;
        clubBattleData.ReceivedGuildLeagueInfoData += OnReceiveClubInfo;

        // sub-controllers
        leftTopController = new LeftTopLobbyController(VP.LeftTopLobbyVP);
        moneyLobbyController = new MoneyLobbyController(VP.MoneyLobbyVP);
        centerLobbyController = new CenterLobbyController(VP.CenterLobbyVP);

        // all-menu array
        allMovingMenus = new LobbyMenuController[] { leftTopController, moneyLobbyController, centerLobbyController };

        // For Announcement
        hasClubBattleBeenAnnounced = false;

        // FirstQueueFinished runs whenever the banner tween completes, which is what chains one
        // banner message to the next.
        EventDelegate.Set(VP.GachaPositionAnimation.onFinished, FirstQueueFinished);

        //Network
        MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_event_list_event += NET_RS_EVENT_LIST;
        MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_roulette_event += NET_RS_ROULETTE;
        MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_mission_list_event += NET_RS_MISSION_LIST;
        MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_mission_reward_event += NET_RS_MISSION_REWARD;
        MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_check_attendance_event += NET_RS_CHECK_ATTENDANCE;
        MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_read_post_event += NET_RS_READ_POST;
        MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_ads_event += NET_RS_ADS_EVENT;

        // Init runs last because it relies on VP, the sub-controllers and the handlers wired
        // above.
        Init();
    }

    public override void Unsubscribe()
    {
        // Event Unsubscribe
        ReferenceManager.OpenMainLobbyMenu -= ShowView;
        ReferenceManager.CloseMainLobbyMenu -= HideView;
        ReferenceManager.CheckAttendance -= CheckAttendance;
        ReferenceManager.IterateAnnouncementQueue -= IterateAnnouncementQueue;
        ReferenceManager.GachaQueueData -= GachaMessageQueueing;
        ReferenceManager.MainLobbyBlockInput -= InputBlock;
        clubBattleData.ReceivedGuildLeagueInfoData -= OnReceiveClubInfo;

        // sub-controllers
        foreach (LobbyMenuController subController in allMovingMenus)
        {
            subController.Unsubscribe();
        }

        // The network removals are guarded by Verify, so when the session singleton is gone at
        // teardown they are skipped rather than touching it.
        EventDelegate.Remove(VP.GachaPositionAnimation.onFinished, FirstQueueFinished);

        //Network
        if (MonoSingleton<LordeTec.NetworkSession>.Verify())
        {
            MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_event_list_event -= NET_RS_EVENT_LIST;
            MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_roulette_event -= NET_RS_ROULETTE;
            MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_mission_list_event -= NET_RS_MISSION_LIST;
            MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_mission_reward_event -= NET_RS_MISSION_REWARD;
            MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_check_attendance_event -= NET_RS_CHECK_ATTENDANCE;
            MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_read_post_event -= NET_RS_READ_POST;
            MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_ads_event -= NET_RS_ADS_EVENT;
        }
    }

    /// <summary>
    /// Server Data Request for Main Lobby Init 
    /// </summary>
    private void Init()
    {
        // Android auto-lock release
        UnityEngine.Screen.sleepTimeout = SleepTimeout.NeverSleep;
        MonoSingleton<PopupManager>.Instant.HideLoadingScreen();
        MonoSingleton<BackButtonManager>.Instant.Reset();

        // These startup requests are sent once per controller, unlike the ones in ShowView, which
        // repeat on every show.
        InitDataRequest();

        LobbyFlowManager.StartContextUI();

        //update user and league information in top left
        GlobalProfileInfo.Instant.UpdateUserInfo();

        // Starts the global announcement loop only if texts were queued before the lobby was
        // built.
        if (MonoSingleton<LordeTec.NetData>.Instant.queuedGlobalAnnounceDataExists)
            IterateAnnouncementQueue();

        if (MonoSingleton<LordeTec.NetData>.Instant.queuedLocalAnnounceDataExists)
            LocalMessageQueuing();

        // The handler is attached before the request so the reply cannot be missed; it detaches
        // itself only after it has announced.
        MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_arena_info_event += Net_rs_arena_info;
        MonoSingleton<LordeTec.NetworkSession>.Instant.On_rq_arena_info();
    }

    public override void ShowView()
    {
        // Returns without doing anything if the lobby is already shown or BackButtonManager
        // reports a friend match being entered.
        if (IsActive || MonoSingleton<BackButtonManager>.Instant.EnterFriendMatch)
            return;

        base.ShowView();

        VP.BG_Lobby.SetActive(true);

        // Replays the background fade from alpha 0 to 1 each time the lobby is shown.
        TweenAlpha bgLobby = VP.BG_Lobby.GetComponent<TweenAlpha>();
        bgLobby.enabled = true;
        bgLobby.ResetToBeginning();
        bgLobby.from = 0.0f;
        bgLobby.to = 1.0f;

        //Network
        MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_clubtm_info_event += Net_rs_clubtm_info;
        // Handlers are attached before the requests are sent; Net_rs_clubtm_info removes itself
        // after one reply, so re-adding it on each show gives one refresh per show.
        MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_clubmtr_remain_time_event += NET_RS_CLUBMTR_REMAIN_TIME;

        //ClubTournament
		MonoSingleton<LordeTec.NetworkSession>.Instant.On_rq_clubmtr_remain_time();        
        MonoSingleton<LordeTec.NetworkSession>.Instant.On_rq_clubtm_info();

        MonoSingleton<LordeTec.NetworkSession>.Instant.On_rq_event_list();
        MonoSingleton<LordeTec.NetworkSession>.Instant.On_rq_roulette_list();
        MonoSingleton<LordeTec.NetworkSession>.Instant.On_rq_mission_list();

        // The event-page badge is set immediately here and refreshed again by the roulette,
        // mission, attendance and post replies.
        VP.TotalEventAlarm.gameObject.SetActive(UIModelManager.EventPagePopupModel.CheckEventPageAlarm());

        // Forces the banner back to ready so a queued message starts on show even if an earlier
        // tween never reported finishing.
        firstQueueReady = true;
        ShowMessageQueue();
    }

    public override void HideView()
    {
        base.HideView();
    }

    protected override void InitData()
    {
        VP.Show();
        MonoSingleton<LordeTec.NetworkSession>.Instant.On_rq_guild_league_info();
        // Calls ShowView on each sub-menu in array order; ResetData mirrors this by hiding them.
        MoveInAllMenus();
    }

    protected override void ResetData()
    {
        MoveOutAllMenus();
    }

    private void MoveOutAllMenus()
    {
        foreach (LobbyMenuController controller in allMovingMenus)
        {
            controller.HideView();
        }
    }

    private void MoveInAllMenus()
    {
        foreach (LobbyMenuController controller in allMovingMenus)
        {
            controller.ShowView();
        }
    }

    private void InitDataRequest()
    {
        //post, my league, player stage data process
        MonoSingleton<LordeTec.NetworkSession>.Instant.On_rq_post_count();
        MonoSingleton<LordeTec.NetworkSession>.Instant.On_rq_my_league_status();
        MonoSingleton<LordeTec.NetworkSession>.Instant.On_rq_stage_list();
        MonoSingleton<LordeTec.NetworkSession>.Instant.On_rq_load_mission_stages(1);
        MonoSingleton<LordeTec.NetworkSession>.Instant.On_rq_mission_status(0);
        // Requests profile data for the player's own account serial ID.
        MonoSingleton<LordeTec.NetworkSession>.Instant.On_rq_user_info(MonoSingleton<LordeTec.NetData>.Instant.AccountProfile.account.serialID);
    }
    #endregion

    #region Methods
    private void InputBlock(bool active)
    {
        VP.InputBlock.SetActive(active);
    }

    private void OnReceiveClubInfo()
    {
        if (!IsActive)
            return;

        // The battle effect follows the server status on every reply, but the popup message is
        // added only on the first active reply.
        VP.ClubBattleFX.gameObject.SetActive(clubBattleData.BattleStatusData.IsActive);

        if (clubBattleData.BattleStatusData.IsActive && !hasClubBattleBeenAnnounced)
        {
            MonoSingleton<PopupManager>.Instant.AddClubBattleAnnouncementMsg();
            hasClubBattleBeenAnnounced = true;
        }
    }
    #endregion

    #region For Attendance Logics
    private void CheckAttendance(float waitTime)
    {
        // The coroutine is hosted by the NetData singleton, and it reads attendance data only
        // after waitTime seconds.
        MonoSingleton<LordeTec.NetData>.Instant.StartCoroutiner(CheckAttendanceEnumerator(waitTime));
    }

    IEnumerator CheckAttendanceEnumerator(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        AttendanceModel model = UIModelManager.AttendanceDataModel;
        // eventCnt stays 0 for user types other than EVENT_NEW and EVENT_RETURN.
        int eventCnt = 0;
        if (model.currAttendUserType == AttendanceModel.AttendanceUserType.EVENT_NEW)
            eventCnt = model.AttendanceCount(AttendanceModel.LoginBonusType.EVENT_NEW);
        else if (model.currAttendUserType == AttendanceModel.AttendanceUserType.EVENT_RETURN)
            eventCnt = model.AttendanceCount(AttendanceModel.LoginBonusType.EVENT_RETURN);

        // The event attendance popup wins when its reward is unclaimed, event data exists and the
        // count is at most 6; for example, EVENT_NEW with count 6 opens it, but count 7 falls
        // through to the normal check.
        if (!model.isReciveEventReward() && model.AttendanceEventData.Count != 0 && eventCnt <= 6)
        {
            if (model.currAttendUserType == AttendanceModel.AttendanceUserType.EVENT_NEW
                || model.currAttendUserType == AttendanceModel.AttendanceUserType.EVENT_RETURN)
            {
				ReferenceManager.ShowAccumulateAttendPopup();
				// Ends the coroutine so the normal attendance page and the after-login queue are
				// skipped this time.
				yield break;
            }
        }

        if (!model.isReciveNormalReward() && model.AttendanceData.Count != 0)
        {
			ReferenceManager.ShowEventPagePopup();
			UIControllerManager.Instant.EventPageVP.Setting_MainPage(EventPageVP.CurrentMainPage.AttendancePage, 0);
		}
        else
        {
            // Only when the normal reward is already claimed, or there is no normal attendance
            // data, does the after-login queue advance.
            QueueManager.IterateAfterLoginQueue();
        }
    }
    #endregion

    #region For Announcement, Queue Data Logics

    IEnumerator AnnouncementQueueDelay()
    {
        yield return delay;
        IterateAnnouncementQueue();
    }

    void IterateAnnouncementQueue()
    {
        // Stops if there is nothing queued or the current scene is not the lobby, which also ends
        // any pending delay chain.
        if (MonoSingleton<LordeTec.NetData>.Instant.queuedAnnounceData == null || !GeneralUtils.CurrSceneLobby())
            return;

        // Within a round, shows the text at the played index, advances the index and calls itself
        // again after the delay, so texts appear one per delay.
        if (MonoSingleton<LordeTec.NetData>.Instant.queuedAnnouncePlayedMessagesCount < MonoSingleton<LordeTec.NetData>.Instant.queuedGlobalAnnounceDataTexts.size)
        {
			MonoSingleton<PopupManager>.Instant.AddAnnouncementMsg(MonoSingleton<LordeTec.NetData>.Instant.queuedGlobalAnnounceDataTexts[MonoSingleton<LordeTec.NetData>.Instant.queuedAnnouncePlayedMessagesCount]);
            MonoSingleton<LordeTec.NetData>.Instant.queuedAnnouncePlayedMessagesCount++;

            MonoSingleton<LordeTec.NetData>.Instant.StartCoroutiner(AnnouncementQueueDelay());
        }
        else if (MonoSingleton<LordeTec.NetData>.Instant.queuedAnnounceTotalPlayCount < UIDefine.AnnouncementDisplayCount)
        {
            // At the end of a round, the round count goes up and the index resets, but nothing is
            // rescheduled; the next round starts only on a later call to this method.
            MonoSingleton<LordeTec.NetData>.Instant.announcementTimerStart = true;
            MonoSingleton<LordeTec.NetData>.Instant.queuedAnnounceTotalPlayCount++;
            MonoSingleton<LordeTec.NetData>.Instant.queuedAnnouncePlayedMessagesCount = 0;
        }
        else if (UIDefine.AnnouncementDisplayCount >= MonoSingleton<LordeTec.NetData>.Instant.queuedAnnounceTotalPlayCount)
        {
            // This branch is reached only when the total round count is at least the display
            // count, so it clears the flag only when the two are equal. For example, with 2 texts
            // and a display count of 2, the texts play in three rounds before the flag is cleared.
            MonoSingleton<LordeTec.NetData>.Instant.queuedGlobalAnnounceDataExists = false;
        }
    }

    void LocalMessageQueuing()
    {
        // Appends each non-empty local text to the front-priority queue; the source texts are not
        // cleared, so a second call queues them again.
        for (int i = 0; i < MonoSingleton<LordeTec.NetData>.Instant.queuedLocalAnnounceDataTexts.size; i++)
        {
            if (!string.IsNullOrEmpty(MonoSingleton<LordeTec.NetData>.Instant.queuedLocalAnnounceDataTexts[i]))
            {
                firstMessageQueue.Add(MonoSingleton<LordeTec.NetData>.Instant.queuedLocalAnnounceDataTexts[i]);
            }
        }
    }

    void GachaMessageQueueing(rs_send_chat data)
    {
        if (!GeneralUtils.CurrSceneLobby())
            return;

        if (data.chatIndex == (int)rs_send_chat.ChatType.SHOP_GACHA)
        {
            // The shop gacha message is built from the player name in strArgs[0] and from the cue
            // made from intArgs[0] and intArgs[1], formatted as grade, star string, space, name.
            LordeTec.CueData cueData = LordeTec.CueModel.CreateShopCueData(data.intArgs[0], data.intArgs[1]);
            message = string.Format(UIDefine.CueGachaMessage, data.strArgs[0], cueData.Grade + UIDefine.StarString + " " + cueData.Name);
        }
        else if (data.chatIndex == (int)rs_send_chat.ChatType.SPECIAL_GACHA)
        {
            CharacterData characterData = CharacterModel.CreateLibraryCharacterData(data.intArgs[0], data.intArgs[1]);
            message = string.Format(UIDefine.CharacterGachaMessage, data.strArgs[0], characterData.charGrade + UIDefine.StarString + " " + characterData.Name);
        }

        // The message is queued only when it is non-empty, and ShowMessageQueue then starts it
        // right away if the banner is idle.
        if (!string.IsNullOrEmpty(message))
            gachaMessageQueue.Add(message);

        ShowMessageQueue();
    }

    void ShowMessageQueue()
    {
        if (!firstQueueReady)
            return;

        if (!GeneralUtils.CurrSceneLobby())
            return;
        
        // With both queues empty the banner stays idle and firstQueueReady remains true.
        if (firstMessageQueue.Count == 0 && gachaMessageQueue.Count == 0)
            return;

        ProcFirstMessageQueue();
    }

    void ProcFirstMessageQueue()
    {
        // Takes one message per call, first from the local queue and otherwise from the gacha
        // queue; each is removed as it is shown.
        if (firstMessageQueue.Count > 0)
        {
            VP.GachaMessageLabel.text = firstMessageQueue[0];
            firstMessageQueue.RemoveAt(0);
        }
        else if (gachaMessageQueue.Count > 0)
        {
            VP.GachaMessageLabel.text = gachaMessageQueue[0];
            gachaMessageQueue.RemoveAt(0);
        }
        else
            return;

        // Marks the banner busy until the tween's onFinished calls FirstQueueFinished.
        firstQueueReady = false;

        VP.GachaMessageGO.SetActive(true);

        // Scrolls the label linearly from startPos to endPos over 15.5 seconds.
        TweenUtils.Set(VP.GachaPositionAnimation, startPos, endPos, 15.5f, UITweener.Method.Linear);
    }

    void FirstQueueFinished()
    {
        firstQueueReady = true;

        ShowMessageQueue();
    }
    #endregion


    public void Net_rs_arena_info(rs_arena_info Protocol)
    {
        LordeTec.ArenaMatchInfoData.MyArenaInfoData myArenaInfo = MonoSingleton<LordeTec.NetData>.Instant.ArenaMatchInfo.GetMyArenaInfo();

        // Returns while any of openTime, elapsedOpenTime or remainTime is 0 or less, keeping the
        // handler attached so a later reply can announce.
        if (myArenaInfo == null || myArenaInfo.openTime <= 0 || myArenaInfo.elapsedOpenTime <= 0 || myArenaInfo.remainTime <= 0)
            return;

        MonoSingleton<PopupManager>.Instant.AddArenaBattleAnnouncementMsg();
        MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_arena_info_event -= Net_rs_arena_info;
    }

    public void Net_rs_clubtm_info(rs_clubtm_info Protocol)
    {
      
        if (Protocol.state == 0)//not 신청 
        {
            VP.ClubTournamentQualifier.gameObject.SetActive(false);
            VP.ClubTournamentFX.gameObject.SetActive(false);
        }
        else
        {
            // The qualifier badge needs both state above 1 and a nonzero qualifier; for example,
            // state 1 with qualifier 3 hides the badge but still shows the effect.
            if (Protocol.state > 1 && Protocol.qualifier != 0)//state  1 진출전   qualifier 예선 진출위치 qualifier == 참가중 
            {
                VP.ClubTournamentQualifier.gameObject.SetActive(true);
            }
            else
            {
                VP.ClubTournamentQualifier.gameObject.SetActive(false);
            }
            VP.ClubTournamentFX.gameObject.SetActive(true);
        }
        MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_clubtm_info_event -= Net_rs_clubtm_info;
    }

    public void NET_RS_CLUBMTR_REMAIN_TIME(rs_clubmtr_remain_time Protocol)//1 진행중 2 대기중
    {
      
        // Any nonzero state announces, passing state and subState through, but only the first such
        // reply adds a message.
        if (Protocol.state != 0)//0=종료중
        {
            if(onceClubTournamentAnnounced) {
                MonoSingleton<PopupManager>.Instant.AddClubTournamentAnnouncementMsg(Protocol.state, Protocol.subState);
                onceClubTournamentAnnounced = false;
            }
        }
    }

    private void Setting_MainLobbyCharacter(string CharName)
    {
        // Removes the previous mascot before adding the new one, so the holder keeps at most one.
        NGUITools.DestroyChildren(VP.CharHolder);

        string lobbyCharName = CharName;
        string lobbyAnimatorname = CharName + "Lobby";

        // The name gets the "Char" suffix unless it already contains "Char" anywhere; for example,
        // "Davi" becomes "DaviChar" with animator "DaviCharLobby", while "DaviChar" is used as it
        // is.
        if (!CharName.Contains("Char"))
        {
            lobbyCharName = CharName + "Char";
            lobbyAnimatorname = lobbyCharName + "Lobby";
        }

        // If no prefab exists under that name, a debug popup is shown and the DaviChar prefab and
        // animator are used instead.
        if (Resources.Load<GameObject>("GUI/UI_MascotAnim/" + lobbyCharName) == null)
        {
            GeneralUtils.DebugPopup("Char Resource Load Error!!!");
            lobbyCharName = "DaviChar";
            lobbyAnimatorname = "DaviCharLobby";
        }

        GameObject go = MonoSingleton<LordeTec.NetData>.Instant.Instantiater(Resources.Load<GameObject>("GUI/UI_MascotAnim/" + lobbyCharName));
        go.transform.parent = VP.CharHolder;
        go.name = lobbyCharName;
        go.transform.localScale = Vector3.one;
        // The animator controller goes on the prefab's first child, so every mascot prefab needs
        // an Animator on child 0.
        go.transform.GetChild(0).GetComponent<Animator>().runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("GUI/UI_MascotAnim/" + lobbyAnimatorname);

        Vector3 newPos = Vector3.zero;
        Vector3 newScale = Vector3.one;

        // Each known mascot gets its own offset and scale; any name not listed keeps position zero
        // and scale one.
        switch (lobbyCharName)
        {
            case "AraChar":
                newPos.Set(-170f, 440f, 0f);
                newScale.Set(1.1f, 1.1f, 1.1f);
                break;
            case "ArinChar":
                newPos.Set(-220f, 370f, 0f);
                newScale.Set(0.9f, 0.9f, 0.9f);
                break;
            case "BikiChar":
                newPos.Set(-180f, 400f, 0f);
                newScale.Set(0.9f, 0.9f, 0.9f);
                break;
            case "BunnyChar":
                newPos.Set(-160f, 490f, 0f);
                newScale.Set(1.1f, 1.1f, 1.1f);
                break;
            case "DaviChar":
                newPos.Set(-130f, 270f, 0f);
                newScale.Set(1.1f, 1.1f, 1.1f);
                break;
            case "DraculaChar":
                newPos.Set(-160f, 370f, 0f);
                newScale.Set(1.2f, 1.2f, 1.2f);
                // Turns off the child named "Particle System" under the Dracula mascot's first
                // child, which FindChild expects to find there.
                go.transform.GetChild(0).FindChild("Particle System").gameObject.SetActive(false);
                break;
            case "GraceChar":
                newPos.Set(-280f, 390f, 0f);
                newScale.Set(1.2f, 1.2f, 1.2f);
                break;
            case "GyungliChar":
                newPos.Set(-160f, 270f, 0f);
                newScale.Set(1f, 1f, 1f);
                break;
            case "KaraChar":
                newPos.Set(-100f, 450f, 0f);
                newScale.Set(1.1f, 1.1f, 1.1f);
                break;
            case "KoriChar":
                newPos.Set(-100f, 250f, 0f);
                newScale.Set(1f, 1f, 1f);
                break;
            case "KyuriChar":
                newPos.Set(-120f, 440f, 0f);
                newScale.Set(1.1f, 1.1f, 1.1f);
                break;
            case "LuciChar":
                newPos.Set(-130f, 240f, 0f);
                newScale.Set(1.1f, 1.1f, 1.1f);
                break;
            case "NiahChar":
                newPos.Set(-170f, 460f, 0f);
                newScale.Set(1.1f, 1.1f, 1.1f);
                break;
            case "SujiChar":
                newPos.Set(-220f, 320f, 0f);
                newScale.Set(1.1f, 1.1f, 1.1f);
                break;
            case "TinnyChar":
                newPos.Set(-170f, 270f, 0f);
                newScale.Set(1f, 1f, 1f);
                break;
        }

        // The first child is reset to the origin so that only the root's offset decides where the
        // mascot sits.
        go.transform.GetChild(0).localPosition = Vector3.zero;
        go.transform.localPosition = newPos;
        go.transform.localScale = newScale;
    }

    public void NET_RS_EVENT_LIST(rs_event_list Data)
    {
        if (!VP.IsActive)
            return;

        #region Event Notice Logic
        // Picks the listed event with the smallest Tab_Order; indexes missing from the table are
        // skipped and ties keep the earlier entry. For example, indexes 12 and 7 with orders 3 and
        // 1 select 7.
        int minOrder = int.MaxValue;
        LordeTec.BS_EVENT_LIST eventData;

        int IndexNum = 0;

        for (int i = 0; i < Data.eventIndex.Count; i++)
        {
            eventData = LordeTec.TableUtil.EventList(Data.eventIndex[i]);

            if (eventData != null && minOrder > eventData.Tab_Order)
            {
                minOrder = eventData.Tab_Order;
                IndexNum = Data.eventIndex[i];
            }

            eventData = null;
        }

        // An IndexNum of 0 means no usable event was found, so the notice is hidden.
        if (IndexNum != 0)
        {
            VP.EventNotice.gameObject.SetActive(true);
            VP.EventNoticeLabel.text = Localization.Get(LordeTec.TableUtil.EventList(IndexNum).Event_Name.ToString());
        }
        else
        {
            VP.EventNotice.gameObject.SetActive(false);
        }

        #endregion
    }

    public void NET_RS_ROULETTE(rs_roulette Data)
    {
        // Unlike the other alarm handlers below, this one skips the refresh while the lobby view
        // is inactive.
        if (!VP.IsActive)
            return;

        VP.TotalEventAlarm.gameObject.SetActive(UIModelManager.EventPagePopupModel.CheckEventPageAlarm());
        VP.TrophyShopAlarm.gameObject.SetActive(UIModelManager.EventPagePopupModel.CheckEventPageAlarm(EventPageVP.CurrentMainPage.RoulettePage));
    }

    public void NET_RS_MISSION_LIST(rs_mission_list Data)
    {
        VP.TotalEventAlarm.gameObject.SetActive(UIModelManager.EventPagePopupModel.CheckEventPageAlarm());
        VP.TrophyShopAlarm.gameObject.SetActive(UIModelManager.EventPagePopupModel.CheckEventPageAlarm(EventPageVP.CurrentMainPage.RoulettePage));
    }

    public void NET_RS_MISSION_REWARD(rs_mission_reward Protocol)
    {
        VP.TotalEventAlarm.gameObject.SetActive(UIModelManager.EventPagePopupModel.CheckEventPageAlarm());
        VP.TrophyShopAlarm.gameObject.SetActive(UIModelManager.EventPagePopupModel.CheckEventPageAlarm(EventPageVP.CurrentMainPage.RoulettePage));
    }

    public void NET_RS_CHECK_ATTENDANCE(rs_check_attendance Protocol)
    {
        VP.TotalEventAlarm.gameObject.SetActive(UIModelManager.EventPagePopupModel.CheckEventPageAlarm());

        VP.TrophyShopAlarm.gameObject.SetActive(UIModelManager.EventPagePopupModel.CheckEventPageAlarm(EventPageVP.CurrentMainPage.RoulettePage));
    }

    public void NET_RS_READ_POST(rs_read_post Protocol)
    {
        VP.TotalEventAlarm.gameObject.SetActive(UIModelManager.EventPagePopupModel.CheckEventPageAlarm());
        VP.TrophyShopAlarm.gameObject.SetActive(UIModelManager.EventPagePopupModel.CheckEventPageAlarm(EventPageVP.CurrentMainPage.RoulettePage));
    }

    public void NET_RS_ADS_EVENT(rs_ads_event Protocol)
    {
        // Requests the mission list again; its reply reaches NET_RS_MISSION_LIST, which refreshes
        // both alarm badges.
        MonoSingleton<LordeTec.NetworkSession>.Instant.On_rq_mission_list();
    }
}
