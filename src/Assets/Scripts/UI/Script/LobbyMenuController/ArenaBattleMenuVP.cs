/*
 * Runs the arena lobby panel, with the server's arena data as the only source of its state. Show
 * subscribes to five network response events and requests the player's own rank, the arena info
 * and the stage list; Hide removes the same handlers and destroys the entry effect. Each arena
 * info response goes through RefreshArenaStatus, which derives currStatus, currRound and the room
 * fields from the stored arena info, and then through the menu, my-info and room refreshes. It
 * also restarts myInfoTimer, and UnityUpdate requests the arena info again when that timer
 * finishes, so the panel keeps polling while shown. Every frame, the status text counts down from
 * the last server time snapshot.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LordeTec;

/// <summary>
/// 대회전 Menu Root - Display 처리 부분
/// </summary>
public class ArenaBattleMenuVP : ComponentMenuVP
{
    #region [Inspector 설정]
    [Header("Root")]
    [SerializeField]
    public GameObject objArenaBattleMenu;
    public GameObject objArenaRoot;
    public GameObject objARenaRankingRoot;
    public GameObject objArenaBackground;
    public GameObject objLibraryButton;

    [Header("MyInfo")]
    public GameObject objMyInfoRoot;
    public UILabel uiTicketCount;
    public UILabel uiArenaStatusTitle;
    public UILabel uiArenaStatus;
    public UILabel uiTotalRank;
    public UILabel uiTotalPercent;
    public UISprite uiRankUpgrade;
    public UILabel uiRankUpgradeLabel;
    public UILabel uiArenaRecord;
    public UILabel[] uiArenaPoint = new UILabel[3];
    public UISprite[] uiArenaGaugeSprite = new UISprite[3];

    [Header("BattleInfo")]
    public GameObject objBattleInfoRoot;
    public UILabel uiPrize;
    public UILabel uiEntryFee;
    public UILabel uiOnlinePlayer;
    public GameObject objGuideLine;


    [Header("CloseInfo")]
    public UILabel uiCloseInfo;

    [Header("Buttons")]
    public UIButton[] arenaItemButton = new UIButtonX[3];

    [Header("Effect")]
    public GameObject ArenaOpenEnterFXPrefab;
    GameObject ArenaOpenEnterFX;
    #endregion
     

    /// <summary>
    /// Set together with currStatus in RefreshArenaStatus and passed to the ticket popup when entry
    /// fails for lack of a ticket or an advance failure.
    /// </summary>
    LordeTec.ArenaRound currRound = LordeTec.ArenaRound.ArenaEnd;
    /// <summary>
    /// Drives most branches here: Closed stops the countdown and shows the battle info root, and
    /// the two Ready states block entry. It keeps its previous value across Hide and Show until the
    /// next arena info response.
    /// </summary>
    [HideInInspector]public ArenaStatus currStatus;
    ArenaStatus oldStatus;
    ArenaEntryResult currEntryResult;
    int groupId;
    /// <summary>
    /// groupId, arenaIndex and sendRoomNumber are copied from myInfo and sent with the register
    /// request. sendRoomNumber also selects the game table row and the user count entry.
    /// </summary>
    int arenaIndex;
    int sendRoomNumber;
    /// <summary>
    /// Snapshots from the last arena info response. The pass-time floats accumulate seconds since
    /// then and are reset to zero on each snapshot, so the countdown restarts from server values.
    /// </summary>
    long serverRemainTime;
    float clientPassTime = 0.0f;
    long serverElapTime;
    float clientElapPassTime = 0.0f;
    [HideInInspector]public long clientTime;
    [HideInInspector]public long clientElapTime;

    int gachaNum;

    /// <summary>
    /// Limits the entry effect to one spawn per showing. Without it, every arena info poll would
    /// rebuild the effect. Hide sets it back to true.
    /// </summary>
    bool openFX = true;

    /// <summary>
    /// False until the first rank list response after Show, which is the own-rank request Show
    /// sends. That response only fills labels, and later responses, such as those from the ranking
    /// button, open the ranking popup.
    /// </summary>
    bool firstShow = false;

    [HideInInspector]public LordeTec.ArenaMatchInfoData.MyArenaInfoData myInfo;
    [HideInInspector]public LordeTec.ArenaMatchInfoData.ArenaRankList rankList;
    [HideInInspector]public LordeTec.ArenaMatchInfoData.ArenaRankList rankMyList;

    /// <summary>
    /// Polling timer, started by each arena info response and stopped by UnityUpdate when it
    /// finishes.
    /// </summary>
    ElapsedTimer myInfoTimer = new ElapsedTimer();

    /// <summary>
    /// 초기 Data과 VP Setting
    /// </summary>
    protected override void InitData()
    {
        // Starts on the arena root with the ranking root closed; the rank labels and arrow stay
        // hidden until rank or info responses decide their state.
        objArenaRoot.SetActive(true);
        objARenaRankingRoot.SetActive(false);
        uiCloseInfo.text = Localization.Get("22030215");
        uiTotalRank.gameObject.SetActive(false);
        uiTotalPercent.gameObject.SetActive(false);
        uiRankUpgrade.gameObject.SetActive(false);
    }

    /// <summary>
    /// 정기 Update 실행
    /// </summary>
    protected override void UnityUpdate()
    {
        base.UnityUpdate();

        float deltaTime = Time.deltaTime;
        if (myInfoTimer.isActive())
        {
            // The timer advances by the frame delta and is deactivated right after firing, so each
            // arena info response triggers exactly one follow-up request pair.
            myInfoTimer.UpdateFrame(deltaTime);
            if (myInfoTimer.isFinish())
            {
                LordeTec.NetworkSession.Instant.On_rq_arena_info();
                LordeTec.NetworkSession.Instant.On_rq_stage_list();
                myInfoTimer.Active(false);
            }
        }
        // The countdown runs every frame, whether or not the timer is active.
        RefreshArenaTime();
    }

    /// <summary>
    /// 대회전 UI Display
    /// </summary>
    public override void Show()
    {
        base.Show();
        
        if (LordeTec.PAM.Instant.isArenaShopEnable())
        {
            objLibraryButton.SetActive(true);
        }
        else
        {
            objLibraryButton.SetActive(false);
        }

        objArenaBattleMenu.SetActive(true);
        objArenaBackground.SetActive(true);
        // Rewinding the tween before enabling it makes the background fade replay on every Show,
        // not only the first.
        objArenaBackground.GetComponent<TweenAlpha>().ResetToBeginning();
        objArenaBackground.GetComponent<TweenAlpha>().enabled = true;

        // Uses the status left from the previous showing until fresh arena info arrives.
        RefreshArenaMenu(currStatus);

        // These additions are undone one for one in Hide. A Show without a Hide in between would
        // attach each handler twice, and every response would then be handled twice.
        LordeTec.NetworkSession.Instant.Event.rs_arena_info_event += Net_rs_arena_info;
        LordeTec.NetworkSession.Instant.Event.rs_arena_rank_list_event += Net_rs_arena_rank_list;
        LordeTec.NetworkSession.Instant.Event.rs_pvp_arena_register_event += Net_rs_pvp_arena_register;
        LordeTec.NetworkSession.Instant.Event.rs_stage_list_event += RefreshRoomPlayerCount;
        LordeTec.NetworkSession.Instant.Event.rs_reward_item_list_event += Net_rs_reward_item_list;

        // A start of -1 is what Net_rs_arena_rank_list treats as the player's own rank request.
        LordeTec.NetworkSession.Instant.On_rq_arena_rank_list(1, -1, 1);
        LordeTec.NetworkSession.Instant.On_rq_arena_info();
        LordeTec.NetworkSession.Instant.On_rq_stage_list();
    }

    /// <summary>
    /// 대회전 UI 숨기기
    /// </summary>
    public override void Hide()
    {
        base.Hide();
        // Makes the own-rank response of the next Show update labels without opening the ranking
        // popup.
        firstShow = false;
        objArenaBattleMenu.SetActive(false);
        objArenaBackground.SetActive(false);

        LordeTec.NetworkSession.Instant.Event.rs_arena_info_event -= Net_rs_arena_info;
        LordeTec.NetworkSession.Instant.Event.rs_arena_rank_list_event -= Net_rs_arena_rank_list;
        LordeTec.NetworkSession.Instant.Event.rs_pvp_arena_register_event -= Net_rs_pvp_arena_register; 
        LordeTec.NetworkSession.Instant.Event.rs_stage_list_event -= RefreshRoomPlayerCount;
        LordeTec.NetworkSession.Instant.Event.rs_reward_item_list_event -= Net_rs_reward_item_list;

        if (ArenaOpenEnterFX != null)
        {
            Destroy(ArenaOpenEnterFX);
        }

        // Allows the next arena info after reopening to spawn the entry effect again.
        openFX = true;
    }

    /// <summary>
    /// 참가 Button Event
    /// </summary>
    public void OnEntryButton()
    {
        // 대회 종료에 따른 입장 불가 Popup 출력 Logic
        if (currStatus == ArenaStatus.Arena2_Ready)
        {
            PopupManager.Instant.AddToastMsg(null, Localization.Get("22030256"));
            return;
        }
        else if (currStatus == ArenaStatus.Arena3_Ready)
        {
            PopupManager.Instant.AddToastMsg(null, Localization.Get("22030257"));
            return;
        }

        if (CheckEntryBattle(this.currStatus, this.sendRoomNumber))
        {
            LordeTec.NetworkSession.Instant.On_rq_pvp_arena_register(this.groupId, this.arenaIndex, this.sendRoomNumber);
        }
    }

    /// <summary>
    /// 랭킹 Button Event
    /// </summary>
    public void OnEventRankButton()
    {
        // Closed sends the fixed value 3 in place of a status, and other statuses send their enum
        // integer, with 0 and 51 as the other arguments. The response arrives with firstShow
        // already true, so it opens the ranking popup.
        if (currStatus == ArenaStatus.Closed)
        {
            LordeTec.NetworkSession.Instant.On_rq_arena_rank_list(3, 0, 51);
        }
        else
        {
            LordeTec.NetworkSession.Instant.On_rq_arena_rank_list((int)currStatus, 0, 51);
        } 
    }

    /// <summary>
    /// 대회 보상 Button Event
    /// </summary>
    /// <param name="target">Target.</param>
    public void OnGachaBoxButton(Transform target)
    {
        // The box number comes from the button's object name: the text after the first underscore
        // is parsed, so "Box_2" gives 2. A name without an underscore throws
        // IndexOutOfRangeException, and non-numeric text throws FormatException. The loading
        // screen shown here is hidden in Net_rs_reward_item_list.
        if (gameObject.activeSelf)
        {
            gachaNum = int.Parse(target.name.Split('_')[1]);

            LordeTec.NetworkSession.Instant.On_rq_arena_gacha_box(gachaNum);
            PopupManager.Instant.AddLoadingScreen(true);
        }
    }

    /// <summary>
    /// 도감 Button Event
    /// </summary>
    public void Onclick_ShowLibraryButton()
    {
        // The back button state is set before hiding, so the library can return here. The Library
        // exit type makes the controller's AfterMoveOut deactivate Top instead of showing the main
        // lobby.
        MonoSingleton<BackButtonManager>.Instant.PreviousMenu = UIControllerManager.Instant.LibraryMenu;
        MonoSingleton<BackButtonManager>.Instant.ReturnMenuName = "ArenaBattleToLibrary";
        ReferenceManager.HideArenaMenu(ExitType.Library);
    }

    /// <summary>
    /// 대회 보상 Button Event
    /// </summary>
    public void OnEventRewardButton()
    {
        ReferenceManager.ShowArenaInfoPopup();
    }

    /// <summary>
    /// 대회 정보 Server에서 수신
    /// </summary>
    /// <param name="Protocol">Receive Data</param>
    public void Net_rs_arena_info(rs_arena_info Protocol)
    {
        // The response payload is not read here. RefreshArenaStatus must run first because it
        // loads myInfo and sets currStatus and sendRoomNumber, which every later call depends on.
        // When myInfo is null the status is Closed, and RefreshMyInfo is skipped because it
        // dereferences myInfo.
        RefreshArenaStatus(currStatus);
        if (myInfo != null)
        {
            RefreshMyInfo(currStatus);
        }
        RefreshArenaMenu(currStatus);
        RefreshRoomInfo(currStatus, this.sendRoomNumber);

        // Restarts polling, so arena info is fetched again when the timer finishes.
        myInfoTimer.StartTimer(10);
    }

    /// <summary>
    /// 대회 List 보상 정보 Server에서 수신
    /// </summary>
    /// <param name="Protocol">Receive Data</param>
    public void Net_rs_arena_rank_list(rs_arena_rank_list Protocol)
    {
        // Requests with start -1, as sent in Show, are the player's own rank. Any other start is
        // the full list.
        if (Protocol.start == -1)
        {
            rankMyList = NetData.Instant.ArenaMatchInfo.GetArenaMyRankList();
        }
        else
        {
            rankList = NetData.Instant.ArenaMatchInfo.GetArenaRankList();
        }

        if (Protocol.start == -1)
        {
            // For the own rank, arenaRank[0] of 0 and an empty list show the same unranked text,
            // and a negative rank shows another text. A positive rank shows the rank and
            // arenaRankRate[0]/10 with integer division, so 235 shows as 23.
            if (Protocol.arenaRank.Count != 0)
            {
                if (Protocol.arenaRank[0] == 0)
                {
                    uiTotalRank.gameObject.SetActive(false);
                    uiTotalPercent.gameObject.SetActive(true);
                    uiTotalRank.text = string.Empty;
                    uiTotalPercent.text = Localization.Get("22030237");
                }
                else if (Protocol.arenaRank[0] < 0)
                {
                    uiTotalRank.gameObject.SetActive(false);
                    uiTotalPercent.gameObject.SetActive(true);
                    uiTotalRank.text = Localization.Get("22030240");
                    uiTotalPercent.text = string.Empty;
                }
                else
                {
                    uiTotalRank.gameObject.SetActive(true);
                    uiTotalPercent.gameObject.SetActive(true);
                    uiTotalRank.text = string.Format(Localization.Get("22030211"), Protocol.arenaRank[0]);
                    uiTotalPercent.text = string.Format(Localization.Get("22030212"), Protocol.arenaRankRate[0]/10);
                }
            }
            else
            {
                uiTotalRank.gameObject.SetActive(false);
                uiTotalPercent.gameObject.SetActive(true);
                uiTotalRank.text = string.Empty;
                uiTotalPercent.text = Localization.Get("22030237");
            }
        }

        // Opens the ranking popup only after the first response of this showing, and only while
        // the ranking root is not already active.
        if (!objARenaRankingRoot.activeSelf && firstShow)
        {
            ReferenceManager.ShowArenaRankingPopup();
        }

        firstShow = true;
    }

    /// <summary>
    /// 대회 Entrance 정보 Server에서 수신
    /// </summary>
    /// <param name="Protocol">Receive Data</param>
    public void Net_rs_pvp_arena_register(rs_pvp_arena_register Protocol)
    {
        currEntryResult = (ArenaEntryResult)Protocol.result;

        if (currEntryResult == ArenaEntryResult.Success)
        {
            // On success the controller leaves with MatchingMenu, the room chosen by
            // sendRoomNumber is set as the game info, and 1v1 matching starts. Any other result
            // goes to NotifyArenaEntryResult.
            ReferenceManager.HideArenaMenu(ExitType.MatchingMenu);

            RoomUtils.SetGameInfo(this.sendRoomNumber);
            UIControllerManager.Instant.Matching1v1Controller.EnterMatching1v1();
        }
        else
        {
            NotifyArenaEntryResult(currEntryResult);
        }
    }

    /// <summary>
    /// 대회 보상 정보 Server에서 수신
    /// </summary>
    /// <param name="Protocol">Receive Data</param>
    public void Net_rs_reward_item_list(rs_reward_item_list Protocol)
    {
        Debug.Log(Protocol.itemIndex.Count);

        // Only rewardType 10 is handled here, which is the type that the gacha box flow closes its
        // loading screen on. Arena info is requested again so the box buttons and points refresh
        // after opening. A 10-item result opens the full obtain popup, a 1-item result builds a
        // cue from the first item index and param, and any other count shows nothing.
        if (Protocol.rewardType == 10)
        {
            LordeTec.NetworkSession.Instant.On_rq_arena_info();

            MonoSingleton<PopupManager>.Instant.HideLoadingScreen();

            if (Protocol.itemIndex.Count == 10)
            {
                UIModelManager.ObtainItemsFullPopup.SetGachaResult(Protocol, false, false, Localization.Get("22030371"));
                ReferenceManager.ReceivedGachaData();
            }
            else if (Protocol.itemIndex.Count == 1)
            {
                ReferenceManager.ReceivedGachaCue(LordeTec.CueModel.CreateShopCueData(Protocol.itemIndex[0], Protocol.param1[0]), null);
            }
        }
    }

    /// <summary>
    /// 대회 상태에 따른 참가 버튼 Display
    /// </summary>
    /// <param name="status">대회전 Status</param>
    void RefreshArenaMenu(ArenaStatus status)
    {
        // Closed shows only the battle info root, and every other status shows only the arena
        // root.
        if (status == ArenaStatus.Closed)
        {
            objBattleInfoRoot.SetActive(true);
            objArenaRoot.SetActive(false);
        }
        else
        {
            objBattleInfoRoot.SetActive(false);
            objArenaRoot.SetActive(true);
        }
    }

    /// <summary>
    /// 대회전 진행 방 정보 Display
    /// </summary>
    /// <param name="status">대회전 진행 Status</param>
    /// <param name="tableIndex">Room Index</param>
    void RefreshRoomInfo(ArenaStatus status, int tableIndex)
    {
        // Closed ignores the passed index and always reads table row 4000; other statuses read the
        // row of the current room. Both fill prize and entry fee, and both hide the guide line
        // only when the room's second rule is EGAME_ROOM_RULE_LINE.
        if (status == ArenaStatus.Closed)
        {
            tableIndex = 4000;
            LordeTec.BS_GAMETABLE gameTable = LordeTec.TableUtil.gameTable(tableIndex);

            uiPrize.text = gameTable.game_RoomPrizeGold.ToString();
            uiEntryFee.text = gameTable.game_RoomEntranceMoney.ToString();

            if (gameTable.game_RoomRule2 == LordeTec.BS_DATA.EGAME_ROOM_RULE2.EGAME_ROOM_RULE_LINE)
            {
                objGuideLine.SetActive(false);
            }
            else
            {
                objGuideLine.SetActive(true);
            }
        }
        else
        {
            LordeTec.BS_GAMETABLE gameTable = LordeTec.TableUtil.gameTable(tableIndex);

            uiPrize.text = gameTable.game_RoomPrizeGold.ToString();
            uiEntryFee.text = gameTable.game_RoomEntranceMoney.ToString();

            if (gameTable.game_RoomRule2 == LordeTec.BS_DATA.EGAME_ROOM_RULE2.EGAME_ROOM_RULE_LINE)
            {
                objGuideLine.SetActive(false);
            }
            else
            {
                objGuideLine.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 방 정보 List에서 방 Player Num Display
    /// </summary>
    /// <param name="list"> 방 정보 List에서 </param>
    void RefreshRoomPlayerCount(rs_stage_list list)
    {
        // stageIndex and userCount are parallel lists: the position of the current room in
        // stageIndex picks its player count. When Closed, the label is left unchanged.
        if (currStatus != ArenaStatus.Closed)
        {
            uiOnlinePlayer.text = list.userCount[list.stageIndex.IndexOf(sendRoomNumber)].ToString();
        }
    }

    /// <summary>
    /// 대회전 진행을 위한 Time 정보 Display
    /// </summary>
    void RefreshArenaTime()
    {
        if (currStatus == ArenaStatus.Closed) return;

        // The float seconds are truncated when cast, so the text changes once per whole second.
        // For example, serverRemainTime 120 with 3.7 seconds passed shows 117.
        clientPassTime += Time.deltaTime;
        clientElapPassTime += Time.deltaTime;
        clientTime = serverRemainTime - (long)clientPassTime;
        // serverElapTime holds the negated elapsedOpenTime. The Ready states are only reached with
        // elapsedOpenTime ≤ 0, so the value starts non-negative and counts down. For example,
        // elapsedOpenTime -300 gives 300, and after 10 seconds it shows 290.
        clientElapTime = serverElapTime - (long)clientElapPassTime;

        // Running rounds show the time left; the Ready states show the time until opening.
        if (currStatus == ArenaStatus.Arena1 || currStatus == ArenaStatus.Arena2 || currStatus == ArenaStatus.Arena3)
        {
            uiArenaStatus.text = string.Format(Localization.Get("22030252"), GeneralUtils.ParseTime(clientTime));
        }
        else
        {
            uiArenaStatus.text = string.Format(Localization.Get("22030253"), GeneralUtils.ParseTime(clientElapTime));
        }
    }

    /// <summary>
    /// 내 대회전 정보 Display 처리 부분
    /// </summary>
    /// <param name="status">Status값</param>
    void RefreshMyInfo(ArenaStatus status)
    {
        // Count of material entry 2300, or 0 when the player has none.
        uiTicketCount.text = InventoryModel.MyMaterialsIndex.ContainsKey(2300) ? InventoryModel.MyMaterialsIndex[2300].Count.ToString() : 0.ToString();

        // Branches on currStatus while the closing switch uses the parameter; the only caller
        // passes currStatus, so both agree.
        if (currStatus == ArenaStatus.Closed)
        {
            uiTotalRank.gameObject.SetActive(true);
            uiTotalPercent.gameObject.SetActive(true);
            uiRankUpgrade.gameObject.SetActive(false);
            uiArenaStatusTitle.text = Localization.Get("22030254");
            uiArenaStatus.text = Localization.Get("22030255");
        }
        else
        {
            uiTotalRank.gameObject.SetActive(false);
            uiTotalPercent.gameObject.SetActive(false);
            uiRankUpgrade.gameObject.SetActive(true);

            // The arrow rule uses integer division: with a positive rank, a rate of 1 to 509 gives
            // at most 50 and points up, so 505 points up and 510 points down. A rate of 0 points
            // down. A rank of 0 and a negative rank each get their own label.
            if (myInfo.arenaRank > 0)
            {
                if (myInfo.arenaRankRate != 0 && myInfo.arenaRankRate / 10 <= 50)
                {
                    uiRankUpgrade.spriteName = "arrow_rankup";
                    uiRankUpgradeLabel.text = Localization.Get("22030210");
                }
                else
                {
                    uiRankUpgrade.spriteName = "arrow_rankdown_red";
                    uiRankUpgradeLabel.text = Localization.Get("22030241");
                }
            }
            else if (myInfo.arenaRank == 0)
            {
                uiRankUpgrade.spriteName = "arrow_rankdown_red";
                uiRankUpgradeLabel.text = Localization.Get("22030237");
            }
            else
            {
                uiRankUpgrade.spriteName = "arrow_rankdown_red";
                uiRankUpgradeLabel.text = Localization.Get("22030240");
            }

            // In Arena3 this overrides whatever the rank rule chose.
            if (currStatus == ArenaStatus.Arena3)
            {
                uiRankUpgrade.spriteName = "arrow_rankup";
                uiRankUpgradeLabel.text = Localization.Get("22030242");
            }
        }

        // Losses are total plays minus total wins, summed over all entries of both lists.
        int totalCount = 0;
        int totalWinCount = 0;
        for (int i = 0; i < myInfo.arenaPlayCount.Count; i++)
        {
            totalCount += myInfo.arenaPlayCount[i];
        }

        for (int i = 0; i < myInfo.arenaWinCount.Count; i++)
        {
            totalWinCount += myInfo.arenaWinCount[i];
        }

        int totalLoseCount = totalCount - totalWinCount;
        int winRate;
        if (totalCount != 0)
        {
            // Truncated percentage: 7 wins of 12 plays gives 58.33, which shows as 58. Zero plays
            // give 0, which avoids dividing by zero.
            winRate = (int)(((float)totalWinCount / (float)totalCount) * 100);
        }
        else
        {
            winRate = 0;
        }

        // Closed shows wins, losses and win rate. Otherwise a rank of 0 or below shows the
        // unranked text, and a positive rank shows the rank with rate/10 raised to at least 1, so
        // a rate of 7 shows as 1.
        uiArenaRecord.text = (currStatus == ArenaStatus.Closed) ? string.Format(Localization.Get("22030213"), totalWinCount, totalLoseCount, winRate) : (myInfo.arenaRank <= 0) ? Localization.Get("22030237") : string.Format(Localization.Get("22030230"), myInfo.arenaRank, myInfo.arenaRankRate / 10 == 0 ? 1 : myInfo.arenaRankRate / 10);

        // Entry i uses arena table row i+1. arenaPoint and the three-element UI arrays must have
        // at least as many entries as arenaPlayCount, or this throws. Reaching BoxPoint swaps the
        // gauge for the box button. Otherwise the gauge fills by the ratio, so 30 of 120 gives
        // 0.25.
        for (int i = 0; i < myInfo.arenaPlayCount.Count; i++)
        {
            LordeTec.BS_ARENA arenaData = LordeTec.Document.Instant.Table.FindData<LordeTec.BS_ARENA>(i + 1);
            
            if (myInfo.arenaPoint[i] >= arenaData.BoxPoint)
            {
                arenaItemButton[i].gameObject.SetActive(true);
                uiArenaPoint[i].gameObject.SetActive(false);
                uiArenaGaugeSprite[i].gameObject.SetActive(false);
            }
            else
            {
                uiArenaPoint[i].text = string.Format(Localization.Get("22030229"), myInfo.arenaPoint[i], arenaData.BoxPoint);
                uiArenaGaugeSprite[i].fillAmount = (float)myInfo.arenaPoint[i] / arenaData.BoxPoint;
                arenaItemButton[i].gameObject.SetActive(false);
                uiArenaPoint[i].gameObject.SetActive(true);
                uiArenaGaugeSprite[i].gameObject.SetActive(true);
            }
        }

        // Closed falls through to the default case and keeps the title set above.
        switch (status)
        {
            case ArenaStatus.Arena1:
                uiArenaStatusTitle.text = Localization.Get("22030206");
                break;
            case ArenaStatus.Arena2:
                uiArenaStatusTitle.text = Localization.Get("22030207");
                break;
            case ArenaStatus.Arena3:
                uiArenaStatusTitle.text = Localization.Get("22030208");
                break;
            case ArenaStatus.Arena2_Ready:
                uiArenaStatusTitle.text = Localization.Get("22030244");
                break;
            case ArenaStatus.Arena3_Ready:
                uiArenaStatusTitle.text = Localization.Get("22030245");
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 대회전 Process 상황에 따른 Display설정 Process 처리 부분
    /// </summary>
    /// <param name="status">대회전 Status</param>
    void RefreshArenaStatus(ArenaStatus status)
    {
        // Reads the stored arena info instead of the response.
        myInfo = NetData.Instant.ArenaMatchInfo.GetMyArenaInfo();        

        // With no info, the status becomes Closed and the method returns before the time snapshot
        // and room fields are updated, so groupId, arenaIndex and sendRoomNumber keep their
        // previous values.
        if (myInfo == null)
        {
            currStatus = ArenaStatus.Closed;
            currRound = LordeTec.ArenaRound.ArenaEnd;
            oldStatus = currStatus;
            return;
        }

        serverRemainTime = myInfo.remainTime;
        serverElapTime = -myInfo.elapsedOpenTime;
        clientPassTime = 0;
        clientElapPassTime = 0;

        // 폐쇄 조건
        if (myInfo == null || myInfo.openTime <= 0 || myInfo.elapsedOpenTime <= 0 || myInfo.remainTime <= 0)
        {
            if (myInfo.elapsedOpenTime <= 0 && myInfo.remainTime > 0)
            {
                switch (myInfo.arenaIndex)
                {
                    case 1:
                        currStatus = ArenaStatus.Closed;
                        currRound = LordeTec.ArenaRound.ArenaEnd;
                        break;
                    case 2:
                        currStatus = ArenaStatus.Arena2_Ready;
                        currRound = LordeTec.ArenaRound.Arena1;
                        ArenaEnterFX(false, Localization.Get("22030248"));
                        break;
                    case 3:
                        currStatus = ArenaStatus.Arena3_Ready;
                        currRound = LordeTec.ArenaRound.Arena2;
                        ArenaEnterFX(false, Localization.Get("22030250"));
                        break;
                }
            }
            else
            {
                currStatus = ArenaStatus.Closed;
                currRound = LordeTec.ArenaRound.ArenaEnd;
            }
        }
        else
        {
            // All times positive means the indexed round is running, with the green entry effect.
            // An index outside 1 to 3 leaves the status unchanged.
            switch (myInfo.arenaIndex)
            {
                case 1:
                    currStatus = ArenaStatus.Arena1;
                    currRound = LordeTec.ArenaRound.Arena1;
                    ArenaEnterFX(true, Localization.Get("22030247"));
                    break;
                case 2:
                    currStatus = ArenaStatus.Arena2;
                    currRound = LordeTec.ArenaRound.Arena2;
                    ArenaEnterFX(true, Localization.Get("22030249"));
                    break;
                case 3:
                    currStatus = ArenaStatus.Arena3;
                    currRound = LordeTec.ArenaRound.Arena3;
                    ArenaEnterFX(true, Localization.Get("22030251"));
                    break;
                default:
                    break;
            }
        }

        groupId = myInfo.groupId;
        arenaIndex = myInfo.arenaIndex;
        sendRoomNumber = myInfo.stageIndex;
        oldStatus = currStatus;
    }

    /// <summary>
    /// 대회전 참가 가능 여부 확인
    /// </summary>
    /// <param name="status">대회전 진행 Status값</param>
    /// <param name="stageIndex">대회전 진행 Index</param>
    bool CheckEntryBattle(ArenaStatus status, int stageIndex)
    {
        // Entry needs at least twice the room's entrance money in coins: a fee of 500 needs 1000,
        // and 999 opens the no-money popup. When the table has no row for the room, the coin check
        // is skipped.
        if (status == ArenaStatus.Closed)
        {
            return false;
        }

        BS_GAMETABLE gameTableData = LordeTec.Document.Instant.Table.FindData<LordeTec.BS_GAMETABLE>(stageIndex);

        if (gameTableData != null && NetData.Instant.AccountProfile.money.Coin < gameTableData.game_RoomEntranceMoney * 2)
        {
            GeneralUtils.NoMoneyPopup3Cushion();

            return false;
        }

        return true;
    }

    /// <summary>
    /// Entrance Error Code 에 따른 Display
    /// </summary>
    /// <param name="result"></param>
    void NotifyArenaEntryResult(ArenaEntryResult result)
    {
        // Success and ShortLevel show nothing. AdvanceFail and ShortTicket both open the ticket
        // popup for currRound, with false and true as the first argument.
        switch (result)
        {
            case ArenaEntryResult.Success:
                break;
            // 방 정보 불일치
            case ArenaEntryResult.StageFail:
                PopupManager.Instant.AddToastMsg(null, Localization.Get("22030221"));
                break;
            // 시나리오 변경(폐쇄)
            case ArenaEntryResult.ArenaClosed:
                PopupManager.Instant.AddToastMsg(null, Localization.Get("22030220"));
                break;
            // 다음 단계의 시나리오를 시도 할 경우
            case ArenaEntryResult.AdvanceFail:
                ReferenceManager.ShowArenaTicketPopup(false, currRound);
                break;
            // 골드 부족할 경우
            case ArenaEntryResult.ShortGold:
                GeneralUtils.NoMoneyPopup();
                break;
            // 레벨 부족할 경우
            case ArenaEntryResult.ShortLevel:
                break;
            // 입장권 부족할 경우
            case ArenaEntryResult.ShortTicket:
                ReferenceManager.ShowArenaTicketPopup(true, currRound);
                break;
            // 참가시간이 지나 참가 불가능한 경우
            case ArenaEntryResult.OutTryCount:
                PopupManager.Instant.AddToastMsg(null, Localization.Get("22030258"));
                break;
        }
    }

    /// <summary>
    /// 대회전 Entrance 화면 연출
    /// </summary>
    /// <param name="Arena_run">대회전 진행 중 여부</param>
    /// <param name="text">표시할 문구</param>
    void ArenaEnterFX(bool Arena_run, string text)
    {
        if (openFX)
        {
            // Any earlier instance is destroyed, so at most one effect exists under this panel.
            if (ArenaOpenEnterFX != null)
            {
                Destroy(ArenaOpenEnterFX);
            }

            ArenaOpenEnterFX = Instantiate(ArenaOpenEnterFXPrefab);
            // Setting the parent keeps the world position, so the local position and scale are
            // reset to place the effect at the panel origin at normal size.
            ArenaOpenEnterFX.transform.parent = transform;
            ArenaOpenEnterFX.transform.localPosition = Vector3.zero;
            ArenaOpenEnterFX.transform.localScale = Vector3.one;
            ArenaOpenEnterFX.GetComponent<ClubBattleEnterFXVP>().FXLabel.text = text;

            // A running round gets a green gradient, and a Ready wait gets a pale yellow one.
            if (Arena_run)
            {
                ArenaOpenEnterFX.GetComponent<ClubBattleEnterFXVP>().FXLabel.gradientTop = new Color32(0, 255, 86, 255);
                ArenaOpenEnterFX.GetComponent<ClubBattleEnterFXVP>().FXLabel.gradientBottom = new Color32(166, 255, 0, 255);
            }
            else
            {
                ArenaOpenEnterFX.GetComponent<ClubBattleEnterFXVP>().FXLabel.gradientTop = new Color32(253, 255, 126, 255);
                ArenaOpenEnterFX.GetComponent<ClubBattleEnterFXVP>().FXLabel.gradientBottom = new Color32(221, 255, 126, 255);
            }

            openFX = false;
        }
    }

    public void ShowMenu()
    {

    }
}
