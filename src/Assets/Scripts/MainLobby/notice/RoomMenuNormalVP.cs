/*
 * Fills and drives one normal room card in the room-selection lobby. Set either turns the card
 * into a cross-promotion tile, or applies the base room data and then this card's extras: the
 * race-mode table swap, the lock, the rule icons, the rule text and the back face. The card flips
 * between its faces in two 90-degree tween halves chained through onFinished callbacks, and input
 * stays blocked until the last half ends. Clicking the front face runs the entry checks (level,
 * coins, card-mode slots, all-in confirmation) before EnterMatch registers with the server and
 * opens the matching screen for the match type.
 */
using System;
using LordeTec;
using UnityEngine;

// Normal Room
public class RoomMenuNormalVP : RoomMenuVP
{
    //################ RoomMenuNormal Variable ################//

    [Header("RoomMenuNormal")]
    public TweenRotation FrontToMiddle;                 // 프론트면에서 90도 회전
    public TweenRotation MiddleToBack;                  // 90도에서 빽면으로 회전

    public GameObject Front;                            // 프론트 면
    public GameObject Back;                             // 백면

    [Header("Front")]
    public GameObject Others;                           // 프론트면에 있는 스킨 보물상자와 마스터 보물상자
    public GameObject Lock;                             // 잠금 아이콘
    public GameObject RaceMode;                         // 경쟁 모드 아이콘
    public GameObject LockRoomGO;                       // Lock Room
    public GameObject Shadow;                           // 음영
    public GameObject NoGuideLine;                      // 노라인 아이콘
    public GameObject EndWithCushion;                   // 쿠션으로 끝내기 아이콘

    public UILabel OnlinePlayersLabel;                  // 온라인 유저수
    public UILabel InfoLabel;                           // Tip for more... 
    public UIButtonX InfoButton;                        // Rotat Button

    public UIButtonX ChampMode;                         // 챔피언십 정보
    public GameObject NewModeAlarm;                     // 신규모드 설명 버튼

    [Header("Back")]
    public UITexture BackFaceBGTexture;		            // 뒷면 배경
    public UIButtonX ReturnButton;                      // 원위치 Button
    public UILabel RuleTitleLabel;                      // 룰 올라운드 정리
    public UILabel RuleWinInfo;                         // 룰 승리 조건
    public UILabel RuleLoseInfo;                        // 룰 패배 조건
    public GameObject RuleFoulTitleLabel;               // 룰 반칙 주의 출력 오브젝트
    public UILabel RuleFoulInfo;                        // 룰 반칙 사항

    //############### RoomMenuNormal Variable End #############//

    [HideInInspector]
    public bool IsLocked = false;

    /// <summary>
    /// Set while a flip or return is running. Clicks on rotate or return are ignored until
    /// FinishAnimation clears it.
    /// </summary>
    bool inAnimation = false;       // 애니메이션 중복 호출 방지
    /// <summary>
    /// True when the shown table is the race-mode target stage. EnterMatch then registers with both
    /// the original and the target stage indices instead of the shown index.
    /// </summary>
    bool isEventRoom = false;
    /// <summary>
    /// Holds the table this card showed before RaceModeCheck swapped in the race target, so it can
    /// be restored later; null while no swap is active.
    /// </summary>
    BS_GAMETABLE originalGametable = null;

    //Cross Promotion
    CrossPromotionModel CPData = null;
    string crossPromotionOpenURL;
    string crossPromotionOpenPackage;
    /// <summary>
    /// Random index chosen by UpdateCrossPromotion into the model's parallel texture, link and
    /// metadata arrays.
    /// </summary>
    int CPIndex;


    /// <summary>
    /// startPos and endPos are both zero rotation. The back face can rest at the same angle as the
    /// front because the faces are swapped at the 90-degree midpoint, when the card is edge-on.
    /// </summary>
    Vector3 startPos = Vector3.zero;			// 뒤집는 시작지점 
    Vector3 midPos = new Vector3(0, 90, 0);	    // 정중앙 90도 지점                 
    Vector3 endPos = new Vector3(0, 0, 0);		// 뒤집는 마지막 지점 

    //##########################################################
    #region PRE TREAT
    //##########################################################
    protected override void UnityAwake()
    {
        // The button handlers are wired here, before the base awake runs.
        InfoButton.Clicked += OnClickRotate;
        ReturnButton.Clicked += OnClickReturn;
        ChampMode.Clicked += OnClickChampButton;
        base.UnityAwake();
    }
    #endregion

    //##########################################################
    #region SET DATA_APPLY_UPDATE
    //##########################################################
    public override void Set(BS_GAMETABLE gametable)
    {
        // Cross-promotion tables skip base.Set entirely, so GameTable keeps its previous value and
        // none of the room setup below runs.
        if (gametable.game_CrossPromotion == true)
        {
            SetCrossPromotionRoom();
            return;
        }

        // base.Set stores GameTable, which every later step reads.
        base.Set(gametable);

        // This can replace GameTable with the race target table. The lock icon, rule icons, labels
        // and back face below then describe the target stage, while SetChampionMode and
        // SetNewModeAlarm still receive the original argument.
        RaceModeCheck();
        Lock.SetActive(GameTable.game_ServiceType);

        if (!GameTable.game_GeoMatch && RoomUtils.Is3CushionRace(GameTable))
        {
            SetRaceMode();
        }

        // All-in rooms relabel the fee and prize area; see SetAllInMode.
        if (RoomUtils.IsAllIn(GameTable))
        {
            SetAllInMode();
        }

        EndWithCushion.SetActive(GameTable.game_RoomRule1 == BS_DATA.EGAME_ROOM_RULE1._4BALL_END_WITH_3CUSHION);

        NoGuideLine.SetActive(GameTable.game_RoomRule2 == BS_DATA.EGAME_ROOM_RULE2.EGAME_ROOM_RULE_NOLINE);

        // With descriptions "A" and "B" the label reads "A/B"; with an empty or null second
        // description it reads just "A".
        if (!string.IsNullOrEmpty(GameTable.game_RoomRule2_Desc))
            InfoLabel.text = GameTable.game_RoomRule1_Desc + "/" + GameTable.game_RoomRule2_Desc;
        else
            InfoLabel.text = GameTable.game_RoomRule1_Desc;

        // OnClickRotate reads this ID back through UIButtonX.current to look up the table.
        InfoButton.ID = GameTable.index;

        FrontFaceButton.Clicked += OnClickEnterMatch;

        SetChampionMode(gametable);
        SetNewModeAlarm(gametable);

        BackFaceSet();
    }

    void BackFaceSet()
    {
        // The back face uses the same background texture as the front, picked by game_RoomBG.
        BackFaceBGTexture.mainTexture = MenuSelectRoom.Instant.RoomTexture[GameTable.game_RoomBG];
        RuleTitleLabel.text = GameTable.game_RoomHint1;
        RuleWinInfo.text = GameTable.game_RoomHint2;
        RuleLoseInfo.text = GameTable.game_RoomHint3;

        // The foul title is hidden when the fourth hint is null or empty.
        RuleFoulTitleLabel.SetActive(!string.IsNullOrEmpty(GameTable.game_RoomHint4));
        RuleFoulInfo.text = GameTable.game_RoomHint4;
    }

    public void RaceModeCheck()
    {
        if (GameTable == null)
        {
            return;
        }

        // There are three cases. If the event is active and the shown table is the event's
        // original stage, the original is remembered and the target is shown. Otherwise, if a swap
        // is active and either the event has ended or the target no longer matches the shown
        // table, the original is restored. In all other cases GameTable is left as it is.
        if (UIModelManager.MainLobbyModel.IsRaceModeEventActive &&
            UIModelManager.MainLobbyModel.RaceModeData.OriginialStageIndex == GameTable.index)
        {
            originalGametable = TableUtil.gameTable(UIModelManager.MainLobbyModel.RaceModeData.OriginialStageIndex);
            GameTable = TableUtil.gameTable(UIModelManager.MainLobbyModel.RaceModeData.TargetStageIndex);
        }
        else if (originalGametable != null)
        {
            if (UIModelManager.MainLobbyModel.RaceModeData.TargetStageIndex != GameTable.index
                || !UIModelManager.MainLobbyModel.IsRaceModeEventActive)
            {
                GameTable = originalGametable;
                originalGametable = null;
            }
        }

        // The entry button ID follows the shown table, possibly the race target, so
        // OnClickEnterMatch looks up that table.
        FrontFaceButton.ID = GameTable.index;
        isEventRoom = (UIModelManager.MainLobbyModel.RaceModeData.TargetStageIndex == GameTable.index);
        RaceMode.SetActive(UIModelManager.MainLobbyModel.RaceModeData.TargetStageIndex == GameTable.index);
    }

    public void LockRoom(int standardRoom, int subValue)
    {
        if (GameTable == null)
        {
            return;
        }

        // All-in rooms never lock. Other rooms lock when subValue exceeds the unlock count: with a
        // count of 3, a subValue of 5 locks and a subValue of 3 does not.
        IsLocked = !RoomUtils.IsAllIn(GameTable) && subValue > PAM.Instant.GetGameRoomUnlockCount();
        LockRoomGO.SetActive(IsLocked);
    }

    void SetRaceMode()
    {
    }

    void SetAllInMode()
    {
        ParticipationFeeTitleLabel.text = Localization.Get("10300002");    //10300002 절정
        PrizeMoneyLabel.text = Localization.Get("10300010");               //10300010 완주
        // Moves the prize label to x = -37.6 and keeps y. Going through Vector2 sets the assigned
        // z to 0.
        Vector2 ParLoc = (Vector2)PrizeMoneyTransform.localPosition;
        ParLoc.x = -37.6f;
        PrizeMoneyTransform.localPosition = ParLoc;
        L_PrizeMoneyLabel.SetActive(false);
    }

    void OnClickEnterMatch()
    {
        // The table comes from the ID of the button that was clicked.
        BS_GAMETABLE gametab = TableUtil.gameTable((int)UIButtonX.current.ID);
        // Championship rooms check the level first and then require coins of at least twice the
        // entrance money: a fee of 1000 needs 2000 coins.
        if (RoomUtils.Is3CushionChampion(gametab))
        {
            if (!RoomUtils.UserLvCheckToEnter(gametab))
            {
                MonoSingleton<PopupManager>.Instant.AddToastMsg(null, string.Format((Localization.Get("22010131")), gametab.game_RoomEntranceLv));
                return;
            }

            if (MonoSingleton<LordeTec.NetData>.Instant.AccountProfile.money.Coin <
                gametab.game_RoomEntranceMoney * 2)
            {
                GeneralUtils.NoMoneyPopup3Cushion();
                return;
            }
        }

        // Card-mode entry clears the card-mode data, then requires coins of at least the entrance
        // money times the configured multiplier.
        if (RoomUtils.Is3CushionCardMode(gametab))
        {
            UIModelManager.CardModeDataModel.Clear_All_Data();
            if (MonoSingleton<LordeTec.NetData>.Instant.AccountProfile.money.Coin <
                gametab.game_RoomEntranceMoney * PAM.Instant.GetCardModeEntryMultiple())
            {
                MonoSingleton<PopupManager>.Instant.AddToastMsg(null, string.Format((Localization.Get("22091023")), PAM.Instant.GetCardModeEntryMultiple()));
                return;
            }
            // Only cues with a rareness of 6 or more have their card-mode slots checked. A slot
            // value of 2, or a value above 2 whose material index is not in the inventory, stops
            // the loop and sends the player to the prepare popup instead of entering directly.
            if (CueModel.MyEquippedCueData().Rareness >= 6)
            {
                bool isFull = false;
                for (int i = 0; i < CueModel.MyEquippedCueData().CardmodeSlot.Length; i++)
                {
                    if (CueModel.MyEquippedCueData().CardmodeSlot[i] == 2)
                    {
                        //2는 오너의 증표 슬롯 빈칸
                        isFull = true;
                        break;
                    }
                    else if (CueModel.MyEquippedCueData().CardmodeSlot[i] > 2
                        && !InventoryModel.MyMaterialsIndex.ContainsKey(CueModel.MyEquippedCueData().CardmodeSlot[i]))
                    {
                        // 3부터는 일반 재료 빈칸
                        isFull = true;
                        break;
                    }
                }

                if (isFull)
                {
                    // Rebinds the prepare popup's enter button to call EnterMatch by method name,
                    // passing this table as its single parameter, so confirming there enters this
                    // match.
                    UIEventTrigger confirm = UIControllerManager.Instant.PrepareCardmodeVP.EnterGameButton;
                    confirm.onClick.Clear();
                    if (confirm.onClick.Count == 0)
                    {
                        EventDelegate cellDg = new EventDelegate(this, "EnterMatch");

                        EventDelegate.Parameter par = new EventDelegate.Parameter();
                        par.value = gametab;
                        par.expectedType = typeof(BS_GAMETABLE);
                        cellDg.parameters[0] = par;


                        EventDelegate.Add(confirm.onClick, cellDg);
                    }

                    ReferenceManager.ShowPrepareCardmodePopup();
                    return;
                }
            }
        }



        // All-in rooms ask for OK or cancel first, and only OK enters the match.
        if (RoomUtils.IsAllIn(gametab))
        {
            MonoSingleton<PopupManager>.Instant.AddMsgBoxOkCancel(() =>
            {
                EnterMatch(gametab);
            }, null, Localization.Get("22000284"), GeneralUtils.OK, GeneralUtils.CANCEL, true, true);
        }
        else
        {
            EnterMatch(gametab);
        }
    }

    void EnterMatch(BS_GAMETABLE gametable)
    {
        if (gametable == null)
        {
            // A null table only shows an error box.
            MonoSingleton<PopupManager>.Instant.AddMsgBoxOk(null, Localization.Get("12600009"), GeneralUtils.OK, false, true);
            return;
        }
        // 퀵매칭 시작
        int roomid = gametable.index;
        // The checks run in order: the lock (skipped for geo-match rooms), then the service-type
        // test lock, then registration. Geo-match rooms skip the entrance-fee check and the
        // race-mode registration.
        if (!gametable.game_GeoMatch && IsLocked)
        {
            MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000331"));
        }
        else if (gametable.game_ServiceType)
        {
            MonoSingleton<PopupManager>.Instant.AddToastMsg(null, UIDefine.TestLockString);
        }
        else
        {
            if (gametable.game_GeoMatch)
            {
                MonoSingleton<NetworkSession>.Instant.On_rq_pvp_register_geomatch(roomid);
            }
            else
            {
                if (RoomUtils.IsEntranceFeeCheckFail(gametable))
                {
                    // Returning on a failed fee check leaves the room menu open.
                    return;
                }

                if (!isEventRoom)
                {
                    MonoSingleton<NetworkSession>.Instant.On_rq_pvp_register(roomid);
                }
                else
                {
                    MonoSingleton<NetworkSession>.Instant.On_rq_pvp_register(
                        UIModelManager.MainLobbyModel.RaceModeData.OriginialStageIndex,
                        UIModelManager.MainLobbyModel.RaceModeData.TargetStageIndex);
                }
            }

            // 로비 메뉴들 및 방메뉴 종료
            ReferenceManager.HideRoomSelectionMenu(ExitType.MatchingMenu);
            RoomUtils.SetGameInfo(roomid);
            // One-vs-one and all-in open the 1v1 matching screen. Other match types go by game
            // mode: 3-cushion and 4-ball open the tournament matching screen, and 8-ball does
            // nothing more.
            switch (GlobalGameData.Instant.matchType)
            {
                case MatchType.OneVSOne:
                case MatchType.AllIn:
                    UIControllerManager.Instant.Matching1v1Controller.EnterMatching1v1();
                    break;
                default:
                    switch (GlobalGameData.Instant.gameMode)
                    {
                        case GameMode.Mode3Cushion:
                        case GameMode.Mode4Ball:
                            MatchingRaceUI.Instant.ReadyMatchingTournament();
                            break;
                        case GameMode.Mode8Ball:
                            break;
                    }
                    break;
            }
        }
    }

    void SetCrossPromotionRoom()
    {
        CPData = UIModelManager.CrossPromotionModel;
        UpdateCrossPromotion();
        Others.SetActive(false);

        FrontFaceButton.Clicked += OnClickCrossPromotionButton;
    }

    public void UpdateCrossPromotion()
    {
        // The integer overload's upper bound is exclusive, so with a count of 3 the index is 0, 1
        // or 2.
        CPIndex = UnityEngine.Random.Range(0, CPData.CrossPromotionCount);
        FrontFaceBGTexture.mainTexture = CPData.CrossPromotionRoomTexture[CPIndex].Texture;
        crossPromotionOpenURL = CPData.CrossPromotionLinkURL[CPIndex];
        crossPromotionOpenPackage = CPData.CrossPromotionMetaData[CPIndex];
    }

    void OnClickCrossPromotionButton()
    {
        // Launches the promoted app by package name if it is installed; otherwise opens its store
        // page by the same package name.
        if (NORDEVEXAndroidManager.Instance.SearchInstalledApp(crossPromotionOpenPackage))
        {
            NORDEVEXAndroidManager.Instance.ExcuteInstalledApp(crossPromotionOpenPackage);
        }
        else
        {
            Application.OpenURL(string.Format("market://details?id={0}", crossPromotionOpenPackage));
        }
    }

    void SetChampionMode(BS_GAMETABLE gametable)
    {
        bool b_check = RoomUtils.Is3CushionChampion(gametable);

        ChampMode.gameObject.SetActive(b_check);
    }

    void SetNewModeAlarm(BS_GAMETABLE gametable)
    {
        bool b_check = RoomUtils.Is3CushionCardMode(gametable);
        // When new-mode alarms are disabled, the alarm object is left in whatever state it already
        // had.
        if (PAM.Instant.isEnableNewmodeAlarm())
        {
            NewModeAlarm.gameObject.SetActive(b_check);
        }
    }

    void OnClickChampButton()
    {
        ReferenceManager.ShowChampionRankPopup();
    }

    void OnClickRotate()
    {
        BS_GAMETABLE gametab = TableUtil.gameTable((int)UIButtonX.current.ID);
        // Card-mode rooms open an info popup instead of flipping, without checking inAnimation.
        if (RoomUtils.Is3CushionCardMode(gametab))
        {
            ReferenceManager.ShowCardmodeInfoPopup();
        }
        else
        {
            if (inAnimation == true)
            {
                return;
            }
            RotateAnimation();
        }
    }
    #endregion

    //##########################################################
    #region EVENT_CLICK
    //##########################################################
    void RotateAnimation()
    {
        // The true argument includes inactive children, so no button under the card can be pressed
        // mid-flip; FinishAnimation re-enables them all.
        Collider[] cols = this.transform.GetComponentsInChildren<Collider>(true);
        foreach(Collider col in cols)
        {
            col.enabled = false;
        }

        // The first half turns the card from 0 to 90 degrees in 0.2 seconds. EventDelegate.Set
        // replaces any earlier onFinished handler, which matters because the return path reuses
        // the same two tweens with other callbacks.
        TweenUtils.Set(FrontToMiddle, startPos, midPos, 0.2f, UITweener.Method.Linear);	// 90도 지점 
        EventDelegate.Set(FrontToMiddle.onFinished, SecondRotateAnimation);

        inAnimation = true;
    }

    void SecondRotateAnimation()
    {
        // At 90 degrees the card is edge-on, so swapping faces here is not visible.
        Front.SetActive(false);
        Back.SetActive(true);
        TweenUtils.Set(MiddleToBack, midPos, endPos, 0.2f, UITweener.Method.Linear);
        EventDelegate.Set(MiddleToBack.onFinished, FinishAnimation);
    }


    void OnClickReturn()
    {
        if (inAnimation == true)
        {
            return;
        }

        ReturnAnimation();
    }
    /// <summary>
    /// Mirrors the flip: MiddleToBack runs back from end to the midpoint, then
    /// SecondReturnAnimation swaps the faces and FrontToMiddle runs from the midpoint to the start.
    /// </summary>
    public void ReturnAnimation()
    {
        Collider[] cols = this.transform.GetComponentsInChildren<Collider>(true);
        foreach (Collider col in cols)
        {
            col.enabled = false;
        }

        TweenUtils.Set(MiddleToBack, endPos, midPos, 0.2f, UITweener.Method.Linear);	// 90도 지점 
        EventDelegate.Set(MiddleToBack.onFinished, SecondReturnAnimation);

        inAnimation = true;
    }

    void SecondReturnAnimation()
    {
        Front.SetActive(true);
        Back.SetActive(false);
        TweenUtils.Set(FrontToMiddle, midPos, startPos, 0.2f, UITweener.Method.Linear);
        EventDelegate.Set(FrontToMiddle.onFinished, FinishAnimation);
    }

    void FinishAnimation()
    {
        // The last tween half of either direction ends here, unblocking clicks.
        inAnimation = false;

        Collider[] cols = this.transform.GetComponentsInChildren<Collider>(true);
        foreach (Collider col in cols)
        {
            col.enabled = true;
        }
    }
    //##########################################################
    #endregion
    //##########################################################
}
