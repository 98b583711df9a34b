/*
 * Drives the main lobby screen. Init runs E_Init, which caches the player profile, sends the first
 * data requests and routes every button to one of three click handlers. It also gathers the child
 * TweenPositions in group 0 into index-aligned lists, which MoveOutAllMenus, MoveInAllMenus and
 * ShowTopBottomInfo use to slide the menu panels between their stored off-screen positions and
 * zero. Some menus are stored in menuQueue and open only after the slide-out finishes. Other parts
 * handle content-lock overlays, a rotating cross-promotion button, announcement and gacha tickers
 * fed from NetData, the shop and equipment alarm icons, and review and seven-day checks kept in
 * PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LordeTec;
using System;
using System.Text;

public class MainLobbyUI : MonoBehaviour
{
    #region variables

    private static readonly Vector3 topLeftButtonPos_iOS = new Vector3(-80f, 0, 0);
    /// <summary>
    /// Offset that E_Init assigns to TopLeftButtonsTransform.
    /// </summary>
    private static readonly Vector3 topLeftButtonPos_Android = new Vector3(0, 0, 0);

    // 상점, 토너먼트, 마이 섹션
    [Header("ButtonCategories")]
    public GameObject leftTop;
    public GameObject money;
    public GameObject bottom;


    // 매치 섹션
    [Header("MatchButtons")]
    public UIButtonX Ball81v1Button;    // 1vs1 당구 버튼
    public UIButtonX Ball8TournamentButton;     // 당구 대회 버튼
    public UIButtonX Cushion31v1Button;     // 1vs1 쓰리쿠션 버튼
    public UIButtonX Cushion3TournamentButton;  // 쓰리쿠션 레이스 버튼

    // 상단 버튼들
    [Header("TopButtons")]
    public UIButtonX SettingsButton;
    public UIButtonX BackButton;
    public UIButtonX CashButton;
    public UIButtonX CoinButton;
    public UIButtonX CrystalButton;
    public Transform TopLeftButtonsTransform;

    // 중간 버튼들
    [Header("CenterButtons")]
    public UIButtonX ProfileButton;
    public UIButtonX RankingButton;
    public UIButtonX ClubButton;
    public UIButtonX TrophyButton;
    public UIButtonX ShopButton;
    public UIButtonX MyEquipmentButton;
    public UIButtonX LibraryButton;

    // 하단 버튼들
    [Header("BottomButtons")]
    public UIGrid BottomButtonGrid;
    public UIButtonX AchievementButton;
    public UIButtonX PostButton;
    public UIButtonX FriendButton;
    public UIButtonX MinigameButton;
    public UIButtonX EventButton;

    // 우측 버튼들
    [Header("RightButtons")]
    public UIButtonX PvPShopButton;
    public UIButtonX LeagueRewardButton;
    public UIButtonX ClosePvPButton;
    public UIButtonX SingleMissionButton;

    // 기타 버튼들
    [Header("OtherButtons")]
    public GameObject GoogleController;
    public UIButtonX CrossPromotionButton;
    public UITexture CrossPromotionTexture;
    public TweenScale CrossPromotionTimer;

    //버튼의 경고 표시
    [Header("ButtonAlarms")]
    public GameObject EventAlarmIcon;
    public GameObject FriendInviteAlarmIcon;

    // 하단 메뉴 버튼들
    [Header("BottomMenuButtons")]
    public UIButtonX BottomProfileButton;
    public UIButtonX BottomPostButton;
    public UIButtonX BottomFriendButton;
    public UIButtonX BottomLeagueButton;
    public UIButtonX BottomShopButton;

    // 라벨들
    [Header("Labels")]
    public GameObject CollectLabel;
    public GameObject TimeLabel;
    public GameObject Alert;
    public UILabel TipLabel;
    public UILabel GradeRank;
    public UILabel PvPCoinMission_3Cushion;
    public UILabel PvPCoinMission_8Ball;
    public UILabel PvPCoinMission_3CushionRace;
    public UILabel PvPCoinMission_8BallTournament;
    public UILabel GachaMessageLabel;
    public GameObject GachaMessageGO;
    private TweenPosition PositionAnimation;

    // PvP 코인 모음
    [Header ("PvPCoinInfo")]
    public GameObject GameInfo;

    // 메인 로비로 올 때 움직이는 애니메이션
    private bool movingAnimation;
    /// <summary>
    /// movingMenus, objectInsideBool and moveOutTweenPos are parallel lists. Each is indexed by
    /// movingMenus.IndexOf(tween): the tween, whether its panel currently rests at zero, and its
    /// off-screen position taken from the tween's original `to`.
    /// </summary>
    private List<TweenPosition> movingMenus = new List<TweenPosition>();
    private List<bool> objectInsideBool = new List<bool>();
    private List<Vector3> moveOutTweenPos = new List<Vector3>();
    private ProfileAccount myProfile;

    /// <summary>
    /// One cached wait object, reused for the pause between announcement messages.
    /// </summary>
    private WaitForSeconds delay = new WaitForSeconds(UIDefine.AnnouncementDisplayDelay);

    /// <summary>
    /// Filled lazily by ContentLocks(). Index 0 to 4 follow the button order Cushion 1v1, 8Ball
    /// 1v1, Cushion tournament, 8Ball tournament, ClosePvP. The same indices select entries in
    /// NetData.LobbyBlock.
    /// </summary>
    private GameObject[] contentLocks;

    [Header("Tournament Info")]
    public UILabel RequiredTournamentWin;
    public UILabel CurrentTrophyAmount;

    [Header("Other")]
    public GameObject UpgradeAlarm;

    // 크로스 프로모션에 쓰이는 변수들
    private List<TweenPosition> categoriesTweenPositionsList = new List<TweenPosition>();
    private CrossPromotionModel CPData;
    /// <summary>
    /// While true, OnClickMainMenuButton and OnClickMatchButton return at once.
    /// </summary>
    private bool preloadInputBlock;
    /// <summary>
    /// True once the current cross-promotion texture is usable. MainMenuButtonsActive only toggles
    /// the cross-promotion button when this is set.
    /// </summary>
    private bool activateCrossPromotion;
    private string crossPromotionOpenURL;
    private string crossPromotionOpenPackage;

    //가챠 메시지
    private StringBuilder builder = new StringBuilder();
    /// <summary>
    /// Action run after a slide-out finishes, so the chosen menu opens once the lobby panels have
    /// left. OnFinishMovingOut invokes it once and then sets it to null.
    /// </summary>
    public EventDelegate.Callback menuQueue;
    /// <summary>
    /// Each sliding tween fires its own onFinished. This flag lets only the first one of a
    /// slide-out run menuQueue.
    /// </summary>
    private bool moveOutActionTaken;
    /// <summary>
    /// firstMessageQueue holds messages scrolled once, in arrival order. gachaMessageQueue and
    /// messagesShownTimes are parallel and drive the repeating rotation. Every new message goes
    /// into both queues.
    /// </summary>
    private List<string> firstMessageQueue = new List<string>(QueueSize);
    private List<string> gachaMessageQueue = new List<string>(QueueSize);
    private List<int> messagesShownTimes = new List<int>(QueueSize);
    /// <summary>
    /// Only the initial capacity of the three lists; they grow past 20 entries.
    /// </summary>
    const int QueueSize = 20;
    int showCounter;
    /// <summary>
    /// Scratch string for the formatted gacha message.
    /// </summary>
    string message;
    /// <summary>
    /// True while the FirstMessageQueue chain is running, so new messages do not start a second
    /// chain.
    /// </summary>
    private bool firstQueueActive;

    /// <summary>
    /// The ticker scrolls from x = 628 to x = -2200 over 15 seconds.
    /// </summary>
    private Vector3 startPos = new Vector3(628f, 0, 0);
    private Vector3 endPos = new Vector3(-2200, 0, 0);

    [HideInInspector]
    public bool checkShopAlarmSwitch;
    [HideInInspector]
    public bool waitSaleData;

    /// <summary>
    /// Collects the results of several alarm checks. Contains(true) means at least one check
    /// passed. It is cleared before each use.
    /// </summary>
    private HashSet<bool> showMyEquipmentAlarm = new HashSet<bool>();
    #endregion
    private void Awake()
    {
        // Starts as an empty delegate, so OnFinishMovingOut has something to invoke before any
        // menu button sets it.
        menuQueue = () =>
        {

        };

        if (PositionAnimation == null)
        {
            // Caches the ticker's TweenPosition, which the gacha message coroutines reuse.
            PositionAnimation = GachaMessageGO.GetComponent<TweenPosition>();
        }
    }

    /// <summary>
    /// Finds the "ContentsLock" child of each match button on the first call and caches the array.
    /// Later calls return the cache. The array order sets the indices that LockState,
    /// ContentLockCheck and ContentLockedStateNotification pass around.
    /// </summary>
    private GameObject[] ContentLocks()
    {
        if (contentLocks != null)
        {
            return contentLocks;
        }

        contentLocks = new GameObject[5];
        UIButtonX[] contentLocksButtons = new UIButtonX[] { Cushion31v1Button, Ball81v1Button, Cushion3TournamentButton, Ball8TournamentButton, ClosePvPButton };
        for (int i = 0; i < contentLocks.Length; i++)
        {
            contentLocks[i] = contentLocksButtons[i].transform.FindChild("ContentsLock").gameObject;
        }

        return contentLocks;
    }

    /// <summary>
    /// 버튼 방식 설정!
    /// </summary>
    public void Init()
    {
        // Started by name, so StopCoroutine("E_Init") can stop it.
        StartCoroutine("E_Init");
    }

	IEnumerator E_Init()
	{
        Screen.sleepTimeout = SleepTimeout.SystemSetting;

        MonoSingleton<PopupManager>.Instant.HideLoadingScreen();

        // Unsubscribed in OnDestroy, so a destroyed lobby no longer receives league updates.
        ReferenceManager.MyLeagueData += UpdateRequiredTournamentInfo;

        // myProfile must be set before LockState, ContentLockCheck or UpdateRequiredTournamentInfo
        // read its level and rank.
        myProfile = MonoSingleton<NetData>.Instant.AccountProfile.account;
        InitDataRequest();

        // 메인 버튼들
        UIButtonX[] mainButtons = new UIButtonX[] 
        { 
            SettingsButton, BackButton, CashButton, CoinButton, CrystalButton, ProfileButton, RankingButton,
            ClubButton, TrophyButton, ShopButton, MyEquipmentButton, LibraryButton, AchievementButton, 
            PostButton, FriendButton, MinigameButton, EventButton, PvPShopButton, LeagueRewardButton, ClosePvPButton,
            SingleMissionButton,
            CrossPromotionButton
        };

        // Every main button shares one handler, which finds the clicked button through
        // UIButton.current.
        for (int i = 0; i < mainButtons.Length; i++)
        {
            EventDelegate.Add(mainButtons[i].onClick, OnClickMainMenuButton);
        }

        // 매치 선수 선택 버튼들
        UIButtonX[] matchButtons = new UIButtonX[] { Cushion31v1Button, Ball81v1Button, Cushion3TournamentButton};
        // Ball8TournamentButton is not in this list. In OnClickMatchButton, the final else maps
        // any other button to Tournament with lock index 3.
        for (int i = 0; i < matchButtons.Length; i++)
        {
            EventDelegate.Add(matchButtons[i].onClick, OnClickMatchButton);
        }

        // 하단 메뉴 버튼들
        UIButtonX[] bottomButtons = new UIButtonX[] { BottomProfileButton, BottomPostButton, BottomFriendButton, BottomLeagueButton, BottomShopButton };
        for (int i = 0; i < bottomButtons.Length; i++)
        {
            EventDelegate.Add(bottomButtons[i].onClick, OnClickBottomButton);
        }

        yield return null;

        TweenPosition[] categoriesTweenPositions = GetComponentsInChildren<TweenPosition>(true); // true는 false 객체 또한 찾기 위한 설정
        categoriesTweenPositionsList = new List<TweenPosition>(categoriesTweenPositions);

        // Removes tweens whose tweenGroup is not 0. The i-- keeps the index on the element that
        // shifted into the removed slot. For example, with [A(0), B(1), C(0)], B is removed at i =
        // 1, i goes back to 0, and the next pass checks C at index 1.
        for (int i = 0; i < categoriesTweenPositionsList.Count; i++)
        {
            var tween = categoriesTweenPositionsList[i];
            if (tween.tweenGroup != 0)
            {
                categoriesTweenPositionsList.Remove(tween);
                i--;
            }
        }
        
        // Records each kept tween's `to` as its off-screen position and marks it outside. The
        // first MoveInAllMenus therefore slides every panel from `to` to zero.
        for (int i = 0; i < categoriesTweenPositionsList.Count; i++)
        {
            var tween = categoriesTweenPositionsList[i];
            movingMenus.Add(tween);
            moveOutTweenPos.Add(tween.to);
            objectInsideBool.Add(false);
        }

        // 이전에 열려서 남아있을 수 있는 Menu들을 강제적으로 비운다
        MonoSingleton<BackButtonManager>.Instant.PreviousMenu = null;
        MonoSingleton<BackButtonManager>.Instant.EnterFriendMatch = false;

        LobbyFlowManager.StartContextUI();


        GlobalProfileInfo.Instant.UpdateUserInfo();

        //상점 알람띄우기
        ScriptSingleton<ShopProducts>.Instant.RegisterAlarmEnterShop(ShopAlarmSwitch);
        checkShopAlarmSwitch = true;

        // 튜토리얼 킨 상태 한정
        
        if (!DebuggingOptions.TurnTutorialOff && TutorialManager.IsSingleMissionClear)
        {
            LockState();
        }

        // Starts announcements that were already queued in NetData before the lobby opened.
        if (NetData.Instant.queuedGlobalAnnounceDataExists)
        {
            IterateAnnouncementQueue();
        }

        if (NetData.Instant.queuedLocalAnnounceDataExists)
        {
            LocalMessageQueuing();
        }

        // CPData must be assigned before CrossPromotionButtonInit reads it.
        CPData = UIModelManager.CrossPromotionModel;
        CrossPromotionButtonInit();

        FriendInviteAlarmIcon.SetActive(PAM.Instant.isEnableLinkFriend());
        UpgradeAlarm.SetActive(NetData.Instant.recommendUpgrade);

        TopLeftButtonsTransform.localPosition = topLeftButtonPos_Android;

        // The grid is repositioned a frame after the minigame button's parent is activated and the
        // cell width is changed, so the layout uses the new settings.
        MinigameButton.transform.parent.gameObject.SetActive(true);
        BottomButtonGrid.cellWidth = 104.3f;

        yield return null;

        BottomButtonGrid.Reposition();
        yield return null;
    }

	void OnDestroy()
	{
        // The singleton is checked first, mirroring the guarded subscription in
        // CrossPromotionButtonInit.
        if(MonoSingleton<NetData>.Verify())
        {
            NetData.FinishedDownload -= UpdateCrossPromotionTexture;
        }
        ReferenceManager.MyLeagueData -= UpdateRequiredTournamentInfo;
	}

    /// <summary>
    /// Slides the lobby panels out and blocks input. MoveInAllMenus and ShowTopBottomInfo call
    /// AllowInput again.
    /// </summary>
    public void HideView()
    {
        if(movingAnimation)
        {
            return;
        }

        MoveOutAllMenus();
        MonoSingleton<PopupManager>.Instant.BlockInput();
    }

    #region Cross Promotion Methods

    /// <summary>
    /// Does nothing if cross-promotion is off. UIDefine.WhiteTexture marks a texture that has not
    /// downloaded yet. In that case the button is hidden and UpdateCrossPromotionTexture waits for
    /// the download. Otherwise rotation starts at once.
    /// </summary>
    void CrossPromotionButtonInit()
    {
        if (!CPData.CrossPromotionActive)
        {
            return;
        }
        activateCrossPromotion = (CPData.CrossPromotionActive && CPData.CrossPromotionTexture[CPData.CrossPromotionQueueIndex].Texture != UIDefine.WhiteTexture);
        CrossPromotionButton.gameObject.SetActive(activateCrossPromotion);

        if (MonoSingleton<NetData>.Verify())
        {
            if (CPData.CrossPromotionTexture[CPData.CrossPromotionQueueIndex].Texture == UIDefine.WhiteTexture)
            {
                NetData.FinishedDownload += UpdateCrossPromotionTexture;
            }
        }
        if (activateCrossPromotion)
        {
            CrossPromotionRotation();
        }
    }
    /// <summary>
    /// Ignores downloads for other texture IDs. On a match it unsubscribes, so the rotation is
    /// started by one download only.
    /// </summary>
    void UpdateCrossPromotionTexture(int id)
    {
        if (id != CPData.CrossPromotionTextureID[CPData.CrossPromotionQueueIndex])
        {
            return;
        }
        activateCrossPromotion = true;
        if(MonoSingleton<NetData>.Verify())
        {
            NetData.FinishedDownload -= UpdateCrossPromotionTexture;
        }
        CrossPromotionRotation();
    }

    /// <summary>
    /// The timer tween scales from one to one over 10 seconds, so nothing visible changes; it only
    /// serves as a clock. Its onFinished calls this method again. Each call shows the current
    /// entry, stores its link and package, and advances the shared index. For example, with 3
    /// entries, index 2 is shown and the index wraps from 3 back to 0.
    /// </summary>
    void CrossPromotionRotation()
    {
        if (!CrossPromotionButton.gameObject.activeSelf)
        {
            CrossPromotionButton.gameObject.SetActive(true);
        }
        TweenUtils.Set(CrossPromotionTimer, Vector3.one, Vector3.one, 10f, UITweener.Method.Linear);   // 60 fps일 때 600 프레임 = 10초
        CrossPromotionTimer.SetOnFinished(CrossPromotionRotation);
        CrossPromotionTexture.mainTexture = CPData.CrossPromotionTexture[CPData.CrossPromotionQueueIndex].Texture;
        crossPromotionOpenURL = CPData.CrossPromotionLinkURL[CPData.CrossPromotionQueueIndex];
        crossPromotionOpenPackage = CPData.CrossPromotionMetaData[CPData.CrossPromotionQueueIndex];
        CPData.CrossPromotionQueueIndex++;
        if (CPData.CrossPromotionQueueIndex >= CPData.CrossPromotionLinkURL.size)
        {
            CPData.CrossPromotionQueueIndex = 0;
        }
    }
    /// <summary>
    /// Opens the installed app with the stored package name if there is one. Otherwise it opens the
    /// Android market page for that package.
    /// </summary>
    void OnClickCrossPromotionButton()
    {
        // 설치되어 있으면 앱으로 이동
        if (NORDEVEXAndroidManager.Instance.SearchInstalledApp(crossPromotionOpenPackage))
        {
            NORDEVEXAndroidManager.Instance.ExcuteInstalledApp(crossPromotionOpenPackage);
            return;
        }

        Application.OpenURL("market://details?id=" + crossPromotionOpenPackage);
    }
    #endregion

    /// <summary>
    /// Called during preloading to make main-menu and match clicks return at once, until
    /// PreloadInputAllow is called.
    /// </summary>
    public void PreloadInputBlock()
    {
        preloadInputBlock = true;
    }
    public void PreloadInputAllow()
    {
        preloadInputBlock = false;
    }

    /// <summary>
    /// Only sends the requests; the responses are handled elsewhere.
    /// </summary>
    private void InitDataRequest()
    {
         MonoSingleton<NetworkSession>.Instant.On_rq_post_count();
        MonoSingleton<NetworkSession>.Instant.On_rq_my_league_status();
        MonoSingleton<NetworkSession>.Instant.On_rq_stage_list();
        MonoSingleton<NetworkSession>.Instant.On_rq_load_mission_stages(1);
        MonoSingleton<NetworkSession>.Instant.On_rq_mission_status(0);
          MonoSingleton<NetworkSession>.Instant.On_rq_user_info(MonoSingleton<NetData>.Instant.AccountProfile.account.serialID);
    }

    /// <summary>
    /// Goes through every ConfigContents value, but only four of them set an overlay: indices 4, 0,
    /// 1 and 2. No case here sets overlay 3.
    /// </summary>
    public void LockState()
    {
        // left Top 메뉴는 아무런 변동 없음

        // Ads 는 아무런 변동 없음

        var configContents = GeneralUtils.GetValues<ConfigContents>();
        foreach (var item in configContents)
        {
            switch (item)
            {
                case ConfigContents.SingleMission:  break;
                case ConfigContents.NFCBattle:
                    // PvPClosedButton
                    ContentLocks()[4].SetActive(ContentLockCheck(item, 4));
                    break;
                case ConfigContents.Cushion3_1VS1:
                    // Cushion31vsAIButton
                    ContentLocks()[0].SetActive(ContentLockCheck(item, 0));
                    break;
                case ConfigContents.Ball8_1VS1:
                    // Ball81vsAIButton
                    ContentLocks()[1].SetActive(ContentLockCheck(item, 1));
                    break;
                case ConfigContents.Race:
                    // Cushion3TournamentAIButton
                    ContentLocks()[2].SetActive(ContentLockCheck(item, 2));
                    break;
                default:
                    break;
            }
        }
    }

    #region LockState Helper
    /// <summary>
    /// Runs three checks: level, mission stage, then status or lobby block. Each failing check
    /// overwrites the label, so the last one wins. For example, a level that is too low plus a
    /// non-Active status shows ProductionLockString. It then stores the lock flag by enum value in
    /// MainLobbyModel and returns it, and the caller uses that value to show the overlay. The label
    /// uses any status other than Active, while the flag counts only Dev.
    /// </summary>
    private bool ContentLockCheck(ConfigContents content, int contentLockIndex)
    {
        if (PAM.Instant.GetContentsUnlockLevel(content) > myProfile.lv)
        {
            ContentLocks()[contentLockIndex].transform.FindChild("LockLabel").GetComponent<UILabel>().text = string.Format(
                                                                                                       Localization.Get("22000261"),      // Level $Level$ 이상
                                                                                                       PAM.Instant.GetContentsUnlockLevel(content));
        }
        if (PAM.Instant.GetContentUnlockStageClear(content) > MonoSingleton<NetData>.Instant.GetLastMissionStage(GameType.Single3Cushion))
        {
            ContentLocks()[contentLockIndex].transform.FindChild("LockLabel").GetComponent<UILabel>().text = Localization.Get("22000262");  // 미션 클리어 후 이용 가능합니다
        }
        if (PAM.Instant.GetContentsStatus(content) != ConfigContentsStatus.Active || NetData.Instant.LobbyBlock[contentLockIndex])
        {
            ContentLocks()[contentLockIndex].transform.FindChild("LockLabel").GetComponent<UILabel>().text = UIDefine.ProductionLockString; // 개발 중
        }
        // Example: unlock level 10, player level 8. The first term is false, so the negation
        // stores true (locked) and the overlay appears.
        UIModelManager.MainLobbyModel.ContentLockStatus()[(int)content] = !((PAM.Instant.GetContentsUnlockLevel(content) <= myProfile.lv)
                     && (PAM.Instant.GetContentUnlockStageClear(content) <= MonoSingleton<NetData>.Instant.GetLastMissionStage(GameType.Single3Cushion))
                     && (PAM.Instant.GetContentsStatus(content) != ConfigContentsStatus.Dev)
                     && (NetData.Instant.LobbyBlock[contentLockIndex] == false));
        
        return UIModelManager.MainLobbyModel.ContentLockStatus()[(int)content];
    }

    /// <summary>
    /// Runs when a match button is clicked. It checks in order: Dev status, lobby block, level,
    /// mission stage. The first failure shows a toast and returns true, which makes
    /// OnClickMatchButton stop.
    /// </summary>
    bool ContentLockedStateNotification(ConfigContents content, int contentLockIndex)
    {
        ConfigContentsStatus contentsStatus = PAM.Instant.GetContentsStatus(content);
        if (contentsStatus == ConfigContentsStatus.Dev)
        {
            MonoSingleton<PopupManager>.Instant.AddToastMsg(null, UIDefine.ProductionLockString);
            return true;
        }
        if (NetData.Instant.LobbyBlock[contentLockIndex])
        {
            MonoSingleton<PopupManager>.Instant.AddToastMsg(null, UIDefine.ProductionLockString);
            return true;
        }
        if (PAM.Instant.GetContentsUnlockLevel(content) > myProfile.lv)
        {
            MonoSingleton<PopupManager>.Instant.AddToastMsg(null, String.Format(
                                                            Localization.Get("22000263")                                 // Level $Level$ 이상 이용 가능합니다
                                                , PAM.Instant.GetContentsUnlockLevel(content)));
            return true;
        }
        if (PAM.Instant.GetContentUnlockStageClear(content) > MonoSingleton<NetData>.Instant.GetLastMissionStage(GameType.Single3Cushion))
        {
            MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000264"));    // 미션 클리어 후 이용 가능합니다
            return true;
        }
        return false;
    }
    #endregion



    #region On Click Button Event

    /// <summary>
    /// 상단에 설정해 놓은 버튼의 메뉴들을 클릭시 동작 되는 Event 함수
    /// </summary>
    void OnClickMainMenuButton()
    {
        // Compares UIButton.current with each field, and the first match wins. Buttons near the
        // top open their popup immediately.
        if(preloadInputBlock)
        {
            return;
        }

        UIButton currentButton = UIButton.current;

        if (currentButton == SettingsButton)
        {
            ReferenceManager.ShowGameOptionPopup();
            return;
        }

        if (currentButton == BackButton)
        {
            MonoSingleton<BackButtonManager>.Instant.CloseLatestUI();
            return;
        }

        if (currentButton == CashButton)
        {
            ReferenceManager.ShowCashShopPopup();
            return;
        }

        if (currentButton == CoinButton)
        {
            ReferenceManager.ShowCoinShopPopup();
            return;
        }

        if (currentButton == CrystalButton)
        {

            ReferenceManager.ShowCrystalShopPopup();
            return;
        }

        if (currentButton == ProfileButton)
        {
            ReferenceManager.ShowProfileMenu();
            return;
        }

        if (currentButton == RankingButton)
        {
            ReferenceManager.ShowRankingMenu();
            return;
        }

        
        
        if (currentButton == ClubButton)
        {
            // The Club and Achievement buttons only show a toast.
            MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("11500008"));
            return;
        }
        
        

        if (currentButton == TrophyButton)
        {
            // Shows a toast only when the current grade's league needs no tournament wins (zero or
            // less). Otherwise the click does nothing.
            BS_LEAGUETABLE cl = TableUtil.leagueTable(MonoSingleton<NetData>.Instant.AccountProfile.account.grade);
            int requiredTournamentWin = cl.league_promotionTournamentWinCnt;
            if (requiredTournamentWin <= 0)
            {
                MonoSingleton<PopupManager>.Instant.AddToastMsg(null, String.Format(Localization.Get("22000290"), GeneralUtils.MyLeagueName()));
            }
            return;
        }

        if( currentButton == AchievementButton)
        {
            MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("11500008"));
            return;
        }

        if (currentButton == PostButton)
        {
            ReferenceManager.ShowReceivePostMenu();
            return;
        }

        if (currentButton == FriendButton)
        {
            ReferenceManager.ShowFriendMenu();
            return;
        }

        if (currentButton == MinigameButton)
        {
            // The minigame button opens the coupon registration popup.
            ReferenceManager.ShowCouponRegisterPopup();
            return;
        }

        if (currentButton == EventButton)
        {
            ReferenceManager.ShowEventPopup();
            return;
        }

        // 리그 보상은 랭킹 메뉴와 같다
        if (currentButton == LeagueRewardButton)
        {
            ReferenceManager.ShowRankingMenu();
            return;
        }

        if(currentButton == CrossPromotionButton)
        {
            OnClickCrossPromotionButton();
            return;
        }




        // Bottom , Right는 다른 메뉴와 다른 호출방식을 같는다
		if (currentButton == PvPShopButton)
        {
			// These menus open through menuQueue once the slide-out finishes. If no panel is
			// inside, no tween starts, so menuQueue does not run. A second click before the
			// slide-out finishes replaces the stored menu.
			menuQueue = ReferenceManager.ShowPvPShopMenu;
            MoveOutAllMenus();
			return;
		}

		if (currentButton == SingleMissionButton)
        {
			menuQueue = ReferenceManager.ShowSingleMissionMenu;
            MoveOutAllMenus();
			return;
		}

		if (currentButton == ShopButton)
        {
			menuQueue = ReferenceManager.ShowShopMenu;
            MoveOutAllMenus();
            return;
		}

		if (currentButton == MyEquipmentButton)
        {
			menuQueue = ReferenceManager.ShowMyEquipmentMenu;
            MoveOutAllMenus();
            return;
		}

		if (currentButton == LibraryButton)
        {
			menuQueue = ReferenceManager.ShowLibraryMenu;
            MoveOutAllMenus();
            return;
		}
    }

    /// <summary>
    /// 하단에 설정해 놓은 버튼의 메뉴들을 클릭시 동작 되는 Event 함수
    /// </summary>
    void OnClickBottomButton()
    {
        // Has no preloadInputBlock check. Each button opens its menu immediately. The shop here
        // uses ShowMainShopMenu, not the ShowShopMenu used by ShopButton.
        UIButton currentButton = UIButton.current;

        if (currentButton == BottomProfileButton)
        {
            ReferenceManager.ShowProfileMenu();
            return;
        }

        if (currentButton == BottomLeagueButton)
        {
            ReferenceManager.ShowRankingMenu();
            return;
        }

        if (currentButton == BottomShopButton)
        {
            ReferenceManager.ShowMainShopMenu();
            return;
        }

        if (currentButton == BottomPostButton)
        {
            ReferenceManager.ShowReceivePostMenu();
            return;
        }

        if (currentButton == BottomFriendButton)
        {
            ReferenceManager.ShowFriendMenu();
            return;
        }
    }

    /// <summary>
    /// 랭킹/트로피 UI내용 Update
    /// </summary>
    void UpdateRequiredTournamentInfo()
    {
        // A rank of 0 shows the "no rank" text. Otherwise rankRate is scaled by 0.1, so rank 37
        // with rankRate 125 reads "37…(12.5%)".
        if (myProfile.myRank == 0)
        {
            GradeRank.text = Localization.Get("10100029");       // 순위 없음
        }
        else
        {
            // Setting Length to 0 empties the shared builder so it can be reused.
            builder.Length = 0;
            GradeRank.text = builder.Append(myProfile.myRank).Append(Localization.Get("10100031")).Append(" (")
                .Append(myProfile.rankRate * 0.1f).Append("%)").ToString();
        }

        // Wins from both tournament types count toward promotion. If the required count is zero or
        // less, the qualified text always shows.
        int tournamentWin = myProfile._8BallTournamentWinCnt + myProfile._3CushionRaceWinCnt;
        int requiredTournamentWin = TableUtil.leagueTable(MonoSingleton<NetData>.Instant.AccountProfile.account.grade).league_promotionTournamentWinCnt;
        CurrentTrophyAmount.text = "x " + tournamentWin;
        if (tournamentWin >= requiredTournamentWin)
        {
            RequiredTournamentWin.text = Localization.Get("10100028");       // 리그 상승 자격 획득
        }
        else
        {
            builder.Length = 0;
            // Builds the text from the room name of the league's first promotion tournament and
            // the remaining wins, wrapped in an NGUI color tag. For example, 5 required and 3 won
            // gives "[FFCD00FF]2[-]".
            RequiredTournamentWin.text = builder.Append(TableUtil.gameTable(TableUtil.leagueTable(MonoSingleton<NetData>.Instant.AccountProfile.account.grade).
                                                        league_promotionTournamentIndex1).game_RoomName).Append(" ").
                                                        Append(Localization.Get("10100018")).Append(" ").Append("[FFCD00FF]").
                                                        Append((requiredTournamentWin - tournamentWin)).Append("[-] ").
                                                        Append(Localization.Get("10100019")).ToString();
        }
    }

    void OnClickMatchButton()
    {
        if(preloadInputBlock)
        {
            return;
        }

        UIButton currentButton = UIButton.current;

        int contentLockIndex;
        ConfigContents content;
        // Maps the clicked button to its content type and overlay index, which must match the
        // order in ContentLocks().
        if(currentButton == Ball81v1Button)
        {
            contentLockIndex = 1;
            content = ConfigContents.Ball8_1VS1;
        }
        else if(currentButton == Cushion31v1Button)
        {
            contentLockIndex = 0;
            content = ConfigContents.Cushion3_1VS1;
        }
        else if(currentButton == Cushion3TournamentButton)
        {
            contentLockIndex = 2;
            content = ConfigContents.Race;
        }
        else
        {
			contentLockIndex = 3;
            content = ConfigContents.Tournament;
        }


        if (ContentLockedStateNotification(content, contentLockIndex))
        {
            return;
        }

        // menuQueue is not set on this path. The slide-out only hides the lobby, and input stays
        // blocked until MoveInAllMenus or ShowTopBottomInfo allows it.
        movingAnimation = true;
        BackButton.gameObject.SetActive(true);
        MonoSingleton<PopupManager>.Instant.BlockInput();
        MoveOutAllMenus();
    }
    #endregion

    public void CheckAttendance(float waitTime)
    {
        StartCoroutine(CheckAttendanceEnumerator(waitTime));
    }

    /// <summary>
    /// After the wait, the login animation shows if login bonus data exists. Otherwise the
    /// after-login queue runs directly.
    /// </summary>
    IEnumerator CheckAttendanceEnumerator(float waitTime)
    {
        // 메인 먼저 뜨고 회복 처리 및 출석보상 보여주기
        yield return new WaitForSeconds(waitTime);
        if (NetData.Verify() && NetData.Instant.LoginBonusData.Verify)
        {
            UIControllerManager.Instant.LoginAniController.ShowView();
        }
        // 출석 보상 팝업이 종료시 실행되는 부분
        else
        {
            QueueManager.IterateAfterLoginQueue();
        }
    }

    /// <summary>
    /// 메인 메뉴들 좌우로 이동
    /// </summary>
    public void MoveOutAllMenus()
    {
        // Only panels currently inside slide out, from zero to their stored `to` over 0.2 seconds.
        // Each listener is added with oneShot true, so it removes itself after firing. Resetting
        // moveOutActionTaken lets the first finishing tween run menuQueue.
        movingAnimation = true;
        for (int i = 0; i < categoriesTweenPositionsList.Count; i++)
        {
            TweenPosition tween = categoriesTweenPositionsList[i];
            if (objectInsideBool[movingMenus.IndexOf(tween)] == true)
            {
                TweenUtils.Set(tween, Vector3.zero, moveOutTweenPos[movingMenus.IndexOf(tween)], 0.2f, UITweener.Method.EaseOut);
                objectInsideBool[movingMenus.IndexOf(tween)] = false;
                EventDelegate.Add(tween.onFinished, OnFinishMovingOut, true);
                moveOutActionTaken = false;
            }
        }
    }

    void OnFinishMovingOut()
    {
        // Later finishing tweens from the same slide-out return here.
        if (moveOutActionTaken)
        {
            return;
        }
        moveOutActionTaken = true;

        if (menuQueue == null)
        {
            return;
        }
        menuQueue.Invoke();
        menuQueue = null;
    }


    /// <summary>
    /// 메인 메뉴들 좌우로 유입
    /// </summary>
    public void MoveInAllMenus()
    {
        // Clears leftover back-button state, allows input, restores the lobby buttons, refreshes
        // the equipment alarm, and slides every panel outside back to zero over 0.2 seconds.
        MonoSingleton<BackButtonManager>.Instant.PreviousMenu = null;
        MonoSingleton<BackButtonManager>.Instant.EnterFriendMatch = false;

        movingAnimation = true;
        MonoSingleton<PopupManager>.Instant.AllowInput();

        MainMenuButtonsActive(true);
        CheckMyEquipmentAlarm();
        for (int i = 0; i < categoriesTweenPositionsList.Count; i++)
        {
            TweenPosition tween = categoriesTweenPositionsList[i];
            if (objectInsideBool[movingMenus.IndexOf(tween)] == false)
            {
                TweenUtils.Set(tween, moveOutTweenPos[movingMenus.IndexOf(tween)], Vector3.zero, 0.2f, UITweener.Method.EaseInOut);
                objectInsideBool[movingMenus.IndexOf(tween)] = true;
            }
        }
    }

    public void OnEnterRoom()
    {
        ShowTopBottomInfo();
    }

    public void ShowTopBottomInfo()
    {
        // Switches to in-room mode. It hides the lobby-only buttons and slides only the money,
        // leftTop and bottom panels in. Each of these must carry a group-0 TweenPosition collected
        // by E_Init. Otherwise IndexOf returns -1 and the list indexing throws.
        movingAnimation = false;
        MonoSingleton<PopupManager>.Instant.AllowInput();

        MainMenuButtonsActive(false);
        
        TweenPosition tween = money.GetComponent<TweenPosition>();
        TweenUtils.Set(tween, moveOutTweenPos[movingMenus.IndexOf(tween)], Vector3.zero, 0.2f, UITweener.Method.EaseIn);
        objectInsideBool[movingMenus.IndexOf(tween)] = true;

        tween = leftTop.GetComponent<TweenPosition>();
        TweenUtils.Set(tween, moveOutTweenPos[movingMenus.IndexOf(tween)], Vector3.zero, 0.2f, UITweener.Method.EaseIn);
        objectInsideBool[movingMenus.IndexOf(tween)] = true;

        tween = bottom.GetComponent<TweenPosition>();
        TweenUtils.Set(tween, moveOutTweenPos[movingMenus.IndexOf(tween)], Vector3.zero, 0.2f, UITweener.Method.EaseIn);
        objectInsideBool[movingMenus.IndexOf(tween)] = true;

        // Update Tip String
        TipLabel.text = Localization.Get("1030040" + UnityEngine.Random.Range(1, 10));
    }

    void MainMenuButtonsActive(bool activeOnMainMenu)
    {
        // true means lobby view: GameInfo, bottom and Back are hidden, and Crystal, Settings and
        // GoogleController are shown. false reverses this. The cross-promotion button is left
        // alone unless activateCrossPromotion is set.
        GameInfo.SetActive(!activeOnMainMenu);
        bottom.SetActive(!activeOnMainMenu);
        BackButton.gameObject.SetActive(!activeOnMainMenu);
        CrystalButton.gameObject.SetActive(activeOnMainMenu);
        if (activateCrossPromotion)
        {
            CrossPromotionButton.gameObject.SetActive(activeOnMainMenu);
        }
        SettingsButton.gameObject.SetActive(activeOnMainMenu);

        GoogleController.gameObject.SetActive(activeOnMainMenu);
    }

    IEnumerator AnnouncementQueueDelay()
    {
        // Spaces announcement messages one delay apart.
        yield return delay;
        IterateAnnouncementQueue();
    }
    public void IterateAnnouncementQueue()
    {
        // The playback position is kept in NetData, so it continues across lobby instances. Each
        // call shows one text, advances the index and schedules the next call.
        if (NetData.Instant.queuedAnnounceData == null)
        {
            return;
        }

        // sending to popupManager, counting text count one by one
        if (NetData.Instant.queuedAnnouncePlayedMessagesCount < NetData.Instant.queuedGlobalAnnounceDataTexts.size)
        {
            MonoSingleton<PopupManager>.Instant.AddAnnouncementMsg(NetData.Instant.queuedGlobalAnnounceDataTexts[NetData.Instant.queuedAnnouncePlayedMessagesCount]);
            ++NetData.Instant.queuedAnnouncePlayedMessagesCount;
            StartCoroutine(AnnouncementQueueDelay());
        }
        else
        {
            // when it finished counting all texts, calls timer and increase displayed count with 1
            if (NetData.Instant.queuedAnnounceTotalPlayCount < UIDefine.AnnouncementDisplayCount)
            {
                NetData.Instant.announcementTimerStart = true;
                ++NetData.Instant.queuedAnnounceTotalPlayCount;
                NetData.Instant.queuedAnnouncePlayedMessagesCount = 0;
            }
            //when reached serverset count, it calls data inside timer to finish iteration
            else if (UIDefine.AnnouncementDisplayCount >= NetData.Instant.queuedAnnounceTotalPlayCount)
            {
                NetData.Instant.queuedGlobalAnnounceDataExists = false;
            }
        }
    }

    void LocalMessageQueuing()
    {
        // Copies each local announcement into both queues with a shown count of 0.
        for (int i = 0; i < NetData.Instant.queuedLocalAnnounceDataTexts.size; ++i)
        {
            firstMessageQueue.Add(NetData.Instant.queuedLocalAnnounceDataTexts[i]);
            gachaMessageQueue.Add(NetData.Instant.queuedLocalAnnounceDataTexts[i]);
            messagesShownTimes.Add(0);
        }

        if (!firstQueueActive)
        {
            StartCoroutine(FirstMessageQueue());
        }
    }

    public void GachaMessageQueueing(rs_send_chat data)
    {
        // Builds the cue from the two int arguments. The message combines string argument 0 with
        // the cue's grade, star string and name.
        CueData cue = CueModel.CreateShopCueData
            (
            data.intArgs[0], data.intArgs[1]
            );
        message =string.Format(UIDefine.CueGachaMessage, data.strArgs[0], cue.Grade + UIDefine.StarString + " " + cue.Name);
        firstMessageQueue.Add(message);
        gachaMessageQueue.Add(message);
        messagesShownTimes.Add(0);

        if (!firstQueueActive)
        {
            StartCoroutine(FirstMessageQueue());
        }
    }

    /// <summary>
    /// Returns at once if the queue is empty, without setting firstQueueActive. Otherwise it shows
    /// and removes the head and starts a 15-second scroll. If more messages wait, it pauses one
    /// scroll length and recurses. If not, it makes FirstQueueFinished the scroll's only finish
    /// listener, removing it first so it is not added twice.
    /// </summary>
    IEnumerator FirstMessageQueue()
    {
        if (firstMessageQueue.Count < 1)
        {
            yield break;
        }

        firstQueueActive = true;
        GachaMessageGO.SetActive(true);
        GachaMessageLabel.text = firstMessageQueue[0];
        TweenUtils.Set(PositionAnimation, startPos, endPos, 15f, UITweener.Method.Linear);   // 60 fps일 때 900 프레임 = 15초
        firstMessageQueue.RemoveAt(0);

        if (firstMessageQueue.Count > 0)
        {
            yield return new WaitForSeconds(15f);
            StartCoroutine(FirstMessageQueue());
        }
        else
        {
            EventDelegate.Remove(PositionAnimation.onFinished, FirstQueueFinished);
            EventDelegate.Set(PositionAnimation.onFinished, FirstQueueFinished);
        }
    }

    /// <summary>
    /// Messages that arrived during the last scroll restart the one-time chain. Otherwise the chain
    /// ends and the 60-second repeating rotation begins.
    /// </summary>
    void FirstQueueFinished()
    {
        if (firstMessageQueue.Count > 0)
        {
            StartCoroutine(FirstMessageQueue());
            return;
        }
        firstQueueActive = false;
        StartCoroutine(ShowGachaMessages());
    }

    IEnumerator ShowGachaMessages()
    {
        // Each repeat waits 60 seconds. It stops if one-time messages are pending, because their
        // chain starts this rotation again when it ends.
        yield return new WaitForSeconds(60f);
        
        if (firstMessageQueue.Count > 0)
            yield break;

        // With nothing left, the ticker is hidden and NetData's local-announcement flag is
        // cleared.
        if (gachaMessageQueue.Count < 1)
        {
            EventDelegate.Remove(PositionAnimation.onFinished, () =>
            {
                StartCoroutine(ShowGachaMessages());
                return;
            });
            GachaMessageGO.SetActive(false);
            NetData.Instant.queuedLocalAnnounceDataExists = false;
            yield break;
        }
        GachaMessageGO.SetActive(true);
        GachaMessageLabel.text = gachaMessageQueue[0];
        // Each message shows three times in rotation. After its third show (count > 2) it is
        // removed. Until then it moves to the back with its count. For example, messages A and B
        // show as A, B, A, B, A, B.
        messagesShownTimes[0]++;
        if (messagesShownTimes[0] > 2)
        {
            gachaMessageQueue.RemoveAt(0);
            messagesShownTimes.RemoveAt(0);
        }
        else
        {
            gachaMessageQueue.Add(gachaMessageQueue[0]);
            messagesShownTimes.Add(messagesShownTimes[0]);
            gachaMessageQueue.RemoveAt(0);
            messagesShownTimes.RemoveAt(0);
        }
        TweenUtils.Set(PositionAnimation, startPos, endPos, 15f, UITweener.Method.Linear);//15초
        EventDelegate.Remove(PositionAnimation.onFinished, () =>
        {
            StartCoroutine(ShowGachaMessages());
            return;
        });
        // Set replaces all finish listeners, so after this 15-second scroll the next 60-second
        // wait begins.
        EventDelegate.Set(PositionAnimation.onFinished, () =>
        {
            StartCoroutine(ShowGachaMessages());
            return;
        });
    }
    
    void Update()
    {
        //상점 알람
        if (checkShopAlarmSwitch)
        {
            // Each frame, while polling is on, the alarm is refreshed whenever either gacha timer
            // check is false.
            if(!ScriptSingleton<ShopProducts>.Instant.VerifyFreeGachaTimer ||
                !ScriptSingleton<ShopProducts>.Instant.VerifyNonFreeGachaTimer)
            {
                ShopAlarmSwitch();
            }
        }
    }

    private void ShopAlarmSwitch()
    {
        if (ShopButton != null)
        {
            // The icon shows when free gachas remain and the free timer check is false, or when
            // the non-free timer check is false.
            if ((ScriptSingleton<ShopProducts>.Instant.FreeGachaCount > 0 && !ScriptSingleton<ShopProducts>.Instant.VerifyFreeGachaTimer) ||
                (!ScriptSingleton<ShopProducts>.Instant.VerifyNonFreeGachaTimer))
            {
                ShopButton.transform.Find("AlarmIcon").gameObject.SetActive(true);
            }
            else
            {
                ShopButton.transform.Find("AlarmIcon").gameObject.SetActive(false);
            }

            // Sends one sale-data request when the shop menu is closed, no non-free gacha is left
            // and the non-free timer check is false.
            if (!waitSaleData && 
                !UIControllerManager.Instant.ShopMenuVP.IsActive && 
                ScriptSingleton<ShopProducts>.Instant.NonFreeGachaCount == 0 &&
                !ScriptSingleton<ShopProducts>.Instant.VerifyNonFreeGachaTimer)
            {
                waitSaleData = true;
                MonoSingleton<NetworkSession>.Instant.On_rq_item_sale_data();
            }

            // Polling stops once both timer checks are false.
            if(!ScriptSingleton<ShopProducts>.Instant.VerifyFreeGachaTimer && 
                !ScriptSingleton<ShopProducts>.Instant.VerifyNonFreeGachaTimer)
            {
                checkShopAlarmSwitch = false;
            }
        }
    }

    /// <summary>
    /// Called when Enter MainLobby, PostMenu, ReceiveRewardPopup
    /// </summary>
    public void CheckMyEquipmentAlarm()
    {
        // Skipped while cue data is still on its first load.
        if (CueModel.FirstLoad)
        {
            return;
        }

        showMyEquipmentAlarm.Clear();
        // The icon shows if the equipped cue can be upgraded or a cue can be made from pieces.
        CueData cue = CueModel.MyCueData[MonoSingleton<NetData>.Instant.AccountProfile.account.equippedCueSerial];    //Owned Cue Information
        showMyEquipmentAlarm.Add(CueUtils.CueUpgradeCheck(cue));
        showMyEquipmentAlarm.Add(CueUtils.CuePieceCreatableCheck());
        MyEquipmentButton.transform.Find("AlarmIcon").gameObject.SetActive(showMyEquipmentAlarm.Contains(true));
    }

    #region Review Methods
    private void SaveReviewDate(int nextDay)
    {
        // Stores local midnight today plus nextDay as ticks. For example, nextDay 7 gives midnight
        // seven days ahead.
        DateTime dateTime = DateTime.Now.Date;
        dateTime = dateTime.AddDays(nextDay);
        PlayerPrefsX.SetLong("SavedReviewPopupDate", dateTime.Ticks);
    }
    private bool CheckDateReviewPopup()
    {
        // On the first call ever, it only schedules the first prompt and returns false. After that
        // it returns true while fewer than two reviews were accepted and the stored date has
        // passed. A missing date reads as tick 0, the earliest DateTime, so it counts as passed.
        bool first = PlayerPrefsX.GetBool("SavedReviewPopupFirst", true);
        int reviewCount = PlayerPrefsX.GetInt("SavedReviewPopupCount", 0);
        DateTime returnDate = new DateTime(PlayerPrefsX.GetLong("SavedReviewPopupDate", 0));
        bool returnValue = false;

        if (first)
        {
            PlayerPrefsX.SetBool("SavedReviewPopupFirst", false);
            SaveReviewDate(PAM.Instant.GetReviewRefreshDay());
        }
        else if (reviewCount < 2)
        {
            if (returnDate.Ticks < DateTime.Now.Ticks)
            {
                returnValue = true;
            }
        }
        LogFile.Write(string.Format("CheckReview Status : {0}, {1}, {2}, {3}", first, reviewCount, returnDate, returnValue));
        return returnValue;
    }
    public void OpenReviewPopup()
    {
        ConfigContentsStatus reviewStatus = PAM.Instant.GetContentsStatus(ConfigContents.ReviewPopup);
        // CheckDateReviewPopup runs before the status test, so its first-run scheduling happens
        // even when the popup is disabled.
        if (CheckDateReviewPopup() && reviewStatus == ConfigContentsStatus.Active)
        {
            string marketUrl = ScriptSingleton<PlayerSetting>.Instant.GetMarketUrl();
            GenericPopup g = MonoSingleton<PopupManager>.Instant.AddMsgBoxOkCancel(
                () => {
                    // Accepting counts one review, delays the next prompt by seven days and opens
                    // the market URL. After two accepts the popup stops.
                    int reviewCount = PlayerPrefsX.GetInt("SavedReviewPopupCount", 0);
                    reviewCount += 1;
                    PlayerPrefsX.SetInt("SavedReviewPopupCount", reviewCount);
                    SaveReviewDate(7);
                    Application.OpenURL(marketUrl);
                },
                () => {
                    // Declining pushes the next prompt back by the configured refresh interval.
                    SaveReviewDate(PAM.Instant.GetReviewRefreshDay());
                },
                "게임이 즐거우셨나요?\n\n게임에 만족하시면 리뷰 남겨 주시면 정말 큰 힘이 되요.",
                "좋아요!",
                "다음에 할게요",
                false, true
                );

            g.PopupText.width = 580;

            //리뷰 별표 추가
            UIAtlas AtlasStorage = null;
            // Searches every loaded UIAtlas for "UI_Common2". If none is found, the stars get a
            // null atlas.
            UnityEngine.Object[] atlasList = Resources.FindObjectsOfTypeAll(typeof(UIAtlas));
            foreach (UIAtlas uiat in atlasList)
            {
                if (uiat.name.Equals("UI_Common2"))
                {
                    AtlasStorage = uiat;
                    break;
                }
            }
            for (int i = 0; i < 5; i++)
            {
                var starObj = new GameObject("StarSprite_" + i);
                starObj.transform.parent = g.PopupText.transform.parent; // PopupText의 부모는 팝업창 
                // Five stars sit 40 units apart at x = -80, -40, 0, 40, 80 and y = 110, above the
                // popup text.
                starObj.transform.localPosition = new Vector3(40f * (i - 2), 110);
                starObj.transform.localScale = Vector3.one;
                starObj.layer = g.PopupText.gameObject.layer;
                starObj.AddComponent<UISprite>();
                starObj.GetComponent<UISprite>().atlas = AtlasStorage;
                starObj.GetComponent<UISprite>().spriteName = "cue_grade_on";
                starObj.GetComponent<UISprite>().depth = 4;
                starObj.GetComponent<UISprite>().width = 30;
                starObj.GetComponent<UISprite>().height = 30;
            }
        }
    }
    #endregion

    public void CheckAdwords7Days()
    {
        // The first call stores local midnight seven days ahead. Later calls, once that moment has
        // passed, mark the check done and send the conversion report and the seven-day log event.
        // After that neither branch runs again.
        if (!PlayerPrefsX.GetBool("CheckAdwords7Days_Checked",false) &&
            PlayerPrefsX.GetLong("CheckAdwords7Days_Ticks", 0) == 0)
        {
            DateTime dateTime = DateTime.Now.Date;
            dateTime = dateTime.AddDays(7);
            PlayerPrefsX.SetLong("CheckAdwords7Days_Ticks", dateTime.Ticks);
        }
        else if (!PlayerPrefsX.GetBool("CheckAdwords7Days_Checked", false))
        {
            DateTime tick = new DateTime(PlayerPrefsX.GetLong("CheckAdwords7Days_Ticks", 0));
            TimeSpan diff = DateTime.Now - tick;
            if (diff.TotalDays >= 0)
            {
                PlayerPrefsX.SetBool("CheckAdwords7Days_Checked", true);
                ScriptSingleton<FirebaseManager>.Instant.Get().AdWordsConversionReporter(AdWordsConversionType.NewComebackTwo);
                ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(UserStep.SevenDay, "0");
            }
        }
    }
}
