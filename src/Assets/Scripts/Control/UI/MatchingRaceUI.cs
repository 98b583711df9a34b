/*
 * Drives the tournament matchmaking overlay in three stages. ReadyMatchingTournament slides in a
 * loading screen, with balls for the players found so far. StartTournament swaps it for the start
 * layout and runs a countdown; Update counts down and starts the game. FinishedTournament shows
 * the placings instead. ExitTournamentMatch unregisters, slides out whichever panel is up, and on
 * tween finish opens room selection and resets everything; the movingOut flag blocks a second exit
 * while a slide is running.
 */
using System.Collections.Generic;
using UnityEngine;
using LordeTec;

public class MatchingRaceUI : MonoBehaviour
{
    /// <summary>
    /// Set only in Awake, so it holds whichever instance woke last.
    /// </summary>
    private static MatchingRaceUI _Instant = null;
    public static MatchingRaceUI Instant
    {
        get { return _Instant; }
    }

    [Header("Loading Screen")] public GameObject NormalMatch;
    public TweenAlpha LoadingScreenFadeAnimation;
    public GameObject LoadingScreen;
    public GameObject LoadingBalls;
    public UITexture LoadingScreenRoomLogo;
    public UITexture LoadingScreenTrophy;

    [Header("MatchingRace")] public GameObject MatchingRace;
    public Transform StartPortraits;
    public Transform FinishPortraits;
    public GameObject StartLayout;
    public GameObject FinishLayout;
    public UILabel CountdownLabel;
    public UILabel FirstPrizeMoneyLabel;
    public UILabel SecondPrizeMoneyLabel;
    public UITexture WinnerTrophy;
    public UITexture RoomLogo;
    public UISprite GameTypeSprite;

    [Header("GeoMatch Room")] public GameObject GeoMatch;
    public TweenAlpha GeoMatchFadeAnimation;
    public UISprite RoomSprite;
    public UILabel RoomTitleLabel;
    public UISprite GameModeSprite;
    public UILabel GameModeLabel;

    [Header("Buttons")] public UIButton LoadingBackButton;

    public UIButton TournamentBackButton;

    private bool WonTournament = false;
    /// <summary>
    /// Filled once in Awake: four start slots, two podium slots (first and second place) and two
    /// slots for the remaining finishers.
    /// </summary>
    private List<MatchRacePortrait> startMatchPortraits = new List<MatchRacePortrait>(MaxRacePlayers);
    private List<MatchRacePortrait> winnerPortraits = new List<MatchRacePortrait>(2);
    private List<MatchRacePortrait> finishMatchPortraits = new List<MatchRacePortrait>(2);
    private GameObject[] matches;
    /// <summary>
    /// While true, Update runs the countdown; it is cleared on expiry, on finish and on exit, and
    /// currCountdownTime is reset to CountdownTime each time.
    /// </summary>
    private bool countdownActive = false;
    private const float CountdownTime = 5.5f; //5.5
    private float currCountdownTime = CountdownTime;

    /// <summary>
    /// Off-screen start points for the slide tweens, copied from each panel's TweenPosition 'from'
    /// value in Awake.
    /// </summary>
    private Vector3 loadingScreenOutsidePos;
    private Vector3 tournamentOutSidePos;
    /// <summary>
    /// Index 0 is the LoadingBalls transform itself, so the ball for player n is at index n.
    /// </summary>
    private Transform[] loadingBalls;

    private const int MaxRacePlayers = 4;

    /// <summary>
    /// True while the loading screen slides in or either panel slides out; ExitTournamentMatch
    /// returns at once while it is set.
    /// </summary>
    private bool movingOut = false;
    // 컴퓨터 연결단계부터 사용.
    public bool isActive = false;

    /// <summary>
    /// Builds the portrait lists from child order. StartPortraits needs at least four children; in
    /// FinishPortraits, children 0 and 1 are the first and second place slots and children 2 and 3
    /// are the other finishers.
    /// </summary>
    private void Awake()
    {
        _Instant = this;

        //setup all the players' UI stuff
        for (int i = 0; i < MaxRacePlayers; i++)
        {
            startMatchPortraits.Add(InitializePortraits(StartPortraits.transform.GetChild(i)));
        }

        for (int i = 0; i < 2; i++)
        {
            winnerPortraits.Add(InitializePortraits(FinishPortraits.transform.GetChild(i)));
        }
        for (int i = 2; i < 4; i++)
        {
            finishMatchPortraits.Add(InitializePortraits(FinishPortraits.transform.GetChild(i)));
        }

        // The panels' TweenPosition 'from' values are read here, before any TweenUtils.Set call,
        // and reused as their off-screen positions.
        TweenPosition tween = LoadingScreen.GetComponent<TweenPosition>();
        loadingScreenOutsidePos = tween.from;
        tween = MatchingRace.GetComponent<TweenPosition>();
        tournamentOutSidePos = tween.from;
    }

    /// <summary>
    /// Wraps one slot's widgets by fixed child paths; each path must exist under the slot, or
    /// FindChild gives null and the GetComponent call throws.
    /// </summary>
    private MatchRacePortrait InitializePortraits(Transform portraitTransform)
    {
        MatchRacePortrait porTrait = new MatchRacePortrait();
        porTrait.UserProfile = portraitTransform.FindChild("UserProfile").GetComponent<UITexture>();
        porTrait.ProfileBorder = portraitTransform.FindChild("UserProfile/ProfileBorder").GetComponent<UISprite>();
        porTrait.MyBG = portraitTransform.FindChild("MyBG").gameObject;
        porTrait.UserLvLLabel = portraitTransform.FindChild("UserProfile/UserLvLBG/UserLvLLabel").GetComponent<UILabel>();
        porTrait.UserLvLBG = portraitTransform.FindChild("UserProfile/UserLvLBG").GetComponent<UISprite>();
        porTrait.UsernameLabel = portraitTransform.FindChild("UsernameLabel").GetComponent<UILabel>();

        return porTrait;
    }

    void Start()
    {
        // Both back buttons share one exit handler; StartTournament disables them and ResetObjects
        // enables them again.
        EventDelegate.Add(LoadingBackButton.onClick, ExitTournamentMatch);
        EventDelegate.Add(TournamentBackButton.onClick, ExitTournamentMatch);

        //store loadingBalls children
        loadingBalls = LoadingBalls.GetComponentsInChildren<Transform>(true);
        // GetComponentsInChildren includes the parent's own Transform first, so skipping index 0
        // hides the balls while LoadingBalls stays active.
        foreach (Transform t in loadingBalls)
        {
            if (t != loadingBalls[0])
            {
                t.gameObject.SetActive(false);
            }

        }
    }

    /// <summary>
    /// Counts down from 5.5 s; the label shows the truncated whole seconds 5, 4, 3, 2, 1, 0. On the
    /// first frame below zero the timer is reset for the next use, and the game is started once.
    /// </summary>
    void Update()
    {
        if (countdownActive)
        {

            currCountdownTime -= Time.deltaTime;
            CountdownLabel.text = (int)currCountdownTime + UIDefine.GameCountdown;
            if (currCountdownTime < 0f)
            {
                currCountdownTime = CountdownTime;
                countdownActive = false;

                GeneralUtils.GameStart(false, false);
            }
        }
    }


    #region Matching/Start/Finish

    /// <summary>
    /// Opens the loading stage: clears the win flag, slides the loading screen in from off-screen
    /// over 0.3 s, sets up the geo or normal room header, fades the logo in and shows one ball per
    /// waiting player.
    /// </summary>
    public void ReadyMatchingTournament()
    {
        //game object setup
        isActive = true;
        WonTournament = false;
        LoadingScreen.SetActive(true);
        // Exit is blocked until the slide-in finishes; the one-shot callback clears the flag.
        movingOut = true;
        TweenPosition tween = LoadingScreen.GetComponent<TweenPosition>();
        TweenUtils.Set(tween, loadingScreenOutsidePos, Vector3.zero, 0.3f, UITweener.Method.EaseIn);
        EventDelegate.Add(tween.onFinished, () => { movingOut = false; }, true);

        if (GlobalGameData.Instant.isGeoMatch)
        {
            GeoMatchSetting();
        }
        else
        {
            NormalMatchSetting();
        }
        
        FadeInRoomLogo();

        //update
        UpdateLoadingScreen();
    }

    /// <summary>
    /// Normal rooms show the current room's logo and trophy textures.
    /// </summary>
    private void NormalMatchSetting()
    {
        GeoMatch.SetActive(false);
        NormalMatch.SetActive(true);
        LoadingScreenRoomLogo.mainTexture = RoomUtils.RoomLogoTexture();
        LoadingScreenTrophy.mainTexture = RoomUtils.RoomTrophyTexture();
    }

    /// <summary>
    /// Geo rooms show the room icon and name from the game table, plus a mode sprite and label
    /// chosen by room type and rule.
    /// </summary>
    private void GeoMatchSetting()
    {
        GeoMatch.SetActive(true);
        NormalMatch.SetActive(false);

        BS_GAMETABLE data = TableUtil.gameTable(GlobalGameData.Instant.CurrentRoomIndex);

        RoomSprite.spriteName = data.game_RoomIcon;
        RoomTitleLabel.text = data.game_RoomName;
        GameModeLabel.gameObject.SetActive(true);
        // Carom rooms default to the three-cushion sprite; four-ball rules switch it to the
        // four-ball sprite with a localized label, the 1v1 three-cushion room hides the label, and
        // other carom rooms show a different localized label.
        if (RoomUtils.IsCaromMatch(data.game_RoomType))
        {
            // "3CUSHION 경기 방 이거나 1:1 경기 방
            GameModeSprite.spriteName = "3cushion_text";
            if (data.game_RoomRule1 == BS_DATA.EGAME_ROOM_RULE1._4BALL_NO_CUSHION
               || data.game_RoomRule1 == BS_DATA.EGAME_ROOM_RULE1._4BALL_END_WITH_3CUSHION)
            {
                GameModeSprite.spriteName = "4ball_text";
                if (data.game_RoomType == BS_DATA.EGAME_ROOM_TYPE._3CUSHION_1V1)
                {
                    GameModeLabel.text = Localization.Get("22000218"); // +4구 ~3쿠션 이상시
                }
                else
                {
                    GameModeLabel.text = Localization.Get("22000218"); // +4구 ~3쿠션 이상시
                }
            }
            // "3CUSHION 1:1 3 Cushion" or "3COUCHINON 3 Cushion Only" 표시하지 않음
            else if (data.game_RoomType == BS_DATA.EGAME_ROOM_TYPE._3CUSHION_1V1)
            {
                GameModeLabel.gameObject.SetActive(false);
            }
            // "3CUSHION 기본 3쿠션 경기 일때 3쿠션 으로 표시."
            else
            {
                GameModeLabel.text = Localization.Get("220002198");
            }
        }
        else
        {    // "BILLIARD 일때"
            GameModeSprite.spriteName = "8ball_text";
            GameModeLabel.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Clamps the server's group count to four, then turns balls 1..n on and the rest off; for
    /// example, a count of 2 shows balls 1 and 2 and hides 3 and 4, and a count of 7 shows all
    /// four.
    /// </summary>
    public void UpdateLoadingScreen()
    {
        int numberOfMatches = NetData.Instant.GroupMatchUserCount;
        if (numberOfMatches > MaxRacePlayers)
        {
            numberOfMatches = MaxRacePlayers;
        }
        for (int i = 0; i < numberOfMatches; i++)
        {
            // The activeSelf checks call SetActive only when the state actually changes.
            if (!loadingBalls[i + 1].gameObject.activeSelf)
            {
                loadingBalls[i + 1].gameObject.SetActive(true);
            }
        }
        for (int i = numberOfMatches; i < MaxRacePlayers; i++)
        {
            if (loadingBalls[i + 1].gameObject.activeSelf)
            {
                loadingBalls[i + 1].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Moves from loading to the start stage: the back buttons are disabled so the countdown can't
    /// be left, the start slots are filled, the race panel slides in while the loading screen
    /// slides out and is switched off when that tween ends, and the countdown begins.
    /// </summary>
    public void StartTournament()
    {
        isActive = true;
        FinishLayout.SetActive(false);
        StartLayout.SetActive(true);
        LoadingBackButton.enabled = false;
        TournamentBackButton.enabled = false;
        LoadBasicTournamentInfo();
        PopulateStartInfo();

        MatchingRace.SetActive(true);
        TweenPosition tween = MatchingRace.GetComponent<TweenPosition>();
        TweenUtils.Set(tween, tournamentOutSidePos, Vector3.zero, 0.3f, UITweener.Method.EaseOut);


        tween = LoadingScreen.GetComponent<TweenPosition>();
        FadeOutRoomLogo();
        TweenUtils.Set(tween, Vector3.zero, loadingScreenOutsidePos, 0.3f, UITweener.Method.EaseOut);
        // Registered as one-shot, so the loading screen is turned off once, after it has left the
        // screen.
        EventDelegate.Add(tween.onFinished, TurnOffLoadingScreen, true);

        countdownActive = true;
    }

    /// <summary>
    /// Shows placings: it stops and resets any running countdown, fills the podium and other slots,
    /// and slides the race panel in with the finish layout.
    /// </summary>
    public void FinishedTournament()
    {
        isActive = true;
        MatchingRace.SetActive(true);
        countdownActive = false;
        currCountdownTime = CountdownTime;
        LoadBasicTournamentInfo();
        PopulateFinishInfo();

        FinishLayout.SetActive(true);
        StartLayout.SetActive(false);
        TweenPosition tween = MatchingRace.GetComponent<TweenPosition>();
        TweenUtils.Set(tween, tournamentOutSidePos, Vector3.zero, 0.3f, UITweener.Method.EaseOut);

    }

    #endregion

    #region Exit Tournament

    /// <summary>
    /// Cancels the tournament registration on the server, stops the countdown and disables both
    /// buttons, then slides out whichever panel is active, checking the loading screen first.
    /// </summary>
    public void ExitTournamentMatch()
    {
        if (movingOut)
            return;

        // 토너먼트 등록을 취소한다.
        NetworkSession.Instant.On_rq_pvp_unregister();

        isActive = false;
        countdownActive = false;
        currCountdownTime = CountdownTime;
        LoadingBackButton.enabled = false;
        TournamentBackButton.enabled = false;

        TweenPosition tween = null;
        movingOut = true;
        // If both panels are active, only the loading screen is slid out here; ResetObjects later
        // hides both.
        if (LoadingScreen.activeSelf)
        {
            tween = LoadingScreen.GetComponent<TweenPosition>();
            FadeOutRoomLogo();
            TweenUtils.Set(tween, Vector3.zero, loadingScreenOutsidePos, 0.3f, UITweener.Method.EaseOut);
        }
        else if (MatchingRace.activeSelf)
        {
            tween = MatchingRace.GetComponent<TweenPosition>();
            TweenUtils.Set(tween, Vector3.zero, tournamentOutSidePos, 0.3f, UITweener.Method.EaseOut);       
        }

        // 홈 버튼을 막는다.
        PopupManager.Instant.BlockInput();
        // The one-shot callbacks run in the order added: room selection opens first, then this
        // overlay resets its objects and flags.
        EventDelegate.Add(tween.onFinished, MoveOut, true);
        EventDelegate.Add(tween.onFinished, ResetObjects, true);
    }

    #endregion

    /// <summary>
    /// Sets the room logo, the game-type sprite and the two prize labels.
    /// </summary>
    private void LoadBasicTournamentInfo()
    {
        RoomLogo.mainTexture = RoomUtils.RoomLogoTexture();
        // Only four-ball and three-cushion modes set the sprite; any other mode keeps the sprite
        // it had before.
        if (GlobalGameData.Instant.gameMode == GameMode.Mode4Ball)
        {
            GameTypeSprite.spriteName = "4ball_text";
        }
        else if (GlobalGameData.Instant.gameMode == GameMode.Mode3Cushion)
        {
            GameTypeSprite.spriteName = "3cushion_text";
        }

        //rightside labels
        FirstPrizeMoneyLabel.text = GeneralUtils.MoneyLimitParse(
            TableUtil.gameTable(GlobalGameData.Instant.CurrentRoomIndex).game_RoomPrizeGold);
        // The second label shows the room's entrance money, formatted the same way as the
        // first-prize gold.
        SecondPrizeMoneyLabel.text = GeneralUtils.MoneyLimitParse(
            TableUtil.gameTable(GlobalGameData.Instant.CurrentRoomIndex).game_RoomEntranceMoney);
    }

    /// <summary>
    /// Called after the loading screen's slide-out tween ends.
    /// </summary>
    private void TurnOffLoadingScreen()
    {
        if (LoadingScreen.activeSelf)
            LoadingScreen.SetActive(false);
    }


    /// <summary>
    /// Fills the four start slots in server order from the parallel arrays in GroupPlayerInfo, each
    /// read at the same index i.
    /// </summary>
    private void PopulateStartInfo()
    {
        GroupPlayerInfo data = NetData.Instant.GroupPlayerInfo;
        for (int i = 0; i < MaxRacePlayers; i++)
        {
            // Slots past the player count have their level badge and highlight hidden and the
            // level text cleared.
            if (i < data.userSerial.Count)
            {
                // The local player's picture and border come from their own account; other
                // players' pictures come from the avatar and profile values sent for them.
                if (NetData.Instant.isMySerialID(data.userSerial[i]))
                {
                    NetData.Instant.GetMyMainPicture(startMatchPortraits[i].UserProfile);
                    GeneralUtils.BorderSetting(true, startMatchPortraits[i].ProfileBorder, NetData.Instant.AccountProfile.account.profileBorder);
                }
                else
                {
                    NetData.Instant.GetOtherPricture(startMatchPortraits[i].UserProfile, data.avatar[i], data.profile[i]);
                    GeneralUtils.BorderSetting(true, startMatchPortraits[i].ProfileBorder, data.profileBorder[i]);
                }

                startMatchPortraits[i].MyBG.SetActive(NetData.Instant.isMySerialID(data.userSerial[i]));
                startMatchPortraits[i].UserLvLLabel.text = data.lvl[i].ToString();
                startMatchPortraits[i].UserLvLBG.gameObject.SetActive(true);
                startMatchPortraits[i].UserLvLBG.spriteName = GeneralUtils.GradeSprite(data.grade[i]);
                startMatchPortraits[i].UsernameLabel.text = data.nickname[i];

            }
            else
            {
                startMatchPortraits[i].UserLvLBG.gameObject.SetActive(false);
                startMatchPortraits[i].MyBG.SetActive(false);
                startMatchPortraits[i].UserLvLLabel.text = string.Empty;
            }
        }
    }

    /// <summary>
    /// Places players by the winner code: 1 goes to podium slot 0, 2 goes to podium slot 1, and
    /// everyone else fills the two finisher slots in order. The local player hears the win sound
    /// only in first place and the lose sound in any other place.
    /// </summary>
    private void PopulateFinishInfo()
    {
        //하단 부 트로피 
        WinnerTrophy.mainTexture = RoomUtils.RoomTrophyTexture();
        GroupPlayerInfo data = NetData.Instant.GroupPlayerInfo;

        // Both places default to index 0; if no entry has code 1, player 0 takes first place, and
        // if codes repeat, the last match wins.
        int firstPlace = 0;
        int secondPlace = 0;
        for (int i = 0; i < data.userSerial.Count; i++)
        {
            if (data.winner[i] == 1)
            {
                firstPlace = i;
            }
            else if (data.winner[i] == 2)
            {
                secondPlace = i;
            }
        }
        int finishPlayers = 0;
        // The first-place check comes first, so if firstPlace and secondPlace are the same index,
        // that player fills only podium slot 0.
        for (int i = 0; i < data.userSerial.Count; i++)
        {
            if (i == firstPlace)
            {
                if (NetData.Instant.isMySerialID(data.userSerial[i]))
                {
                    NetData.Instant.GetMyMainPicture(winnerPortraits[0].UserProfile);
                    GeneralUtils.BorderSetting(true, winnerPortraits[0].ProfileBorder, data.profileBorder[i]);
                }
                else
                {
                    NetData.Instant.GetOtherPricture(winnerPortraits[0].UserProfile, data.avatar[i], data.profile[i]);
                    GeneralUtils.BorderSetting(true, winnerPortraits[0].ProfileBorder, data.profileBorder[i]);
                }
                // WonTournament is set only when the local player is first.
                if (NetData.Instant.isMySerialID(data.userSerial[i]))
                {
                    JukeBox.Instant.Play(UIDefine.SFX_WinTournament, false);
                    WonTournament = true;
                }
                winnerPortraits[0].MyBG.SetActive(NetData.Instant.isMySerialID(data.userSerial[i]));
                winnerPortraits[0].UserLvLLabel.text = data.lvl[i].ToString();
                winnerPortraits[0].UserLvLBG.gameObject.SetActive(true);
                winnerPortraits[0].UserLvLBG.spriteName = GeneralUtils.GradeSprite(data.grade[i]);
                winnerPortraits[0].UsernameLabel.text = data.nickname[i];
            }
            else if (i == secondPlace)
            {
                if (NetData.Instant.isMySerialID(data.userSerial[i]))
                {
                    NetData.Instant.GetMyMainPicture(winnerPortraits[1].UserProfile);
                    GeneralUtils.BorderSetting(true, winnerPortraits[1].ProfileBorder, data.profileBorder[i]);
                }
                else
                {
                    NetData.Instant.GetOtherPricture(winnerPortraits[1].UserProfile, data.avatar[i], data.profile[i]);
                    GeneralUtils.BorderSetting(true, winnerPortraits[1].ProfileBorder, data.profileBorder[i]);
                }
                if (NetData.Instant.isMySerialID(data.userSerial[i]))
                {
                    JukeBox.Instant.Play(UIDefine.SFX_LoseTournament, false);
                }
                winnerPortraits[1].MyBG.SetActive(NetData.Instant.isMySerialID(data.userSerial[i]));
                winnerPortraits[1].UserLvLLabel.text = data.lvl[i].ToString();
                winnerPortraits[1].UserLvLBG.spriteName = GeneralUtils.GradeSprite(data.grade[i]);
                winnerPortraits[1].UsernameLabel.text = data.nickname[i];
            }
            else
            {
                if (NetData.Instant.isMySerialID(data.userSerial[i]))
                {
                    NetData.Instant.GetMyMainPicture(finishMatchPortraits[finishPlayers].UserProfile);
                    GeneralUtils.BorderSetting(true, finishMatchPortraits[finishPlayers].ProfileBorder, data.profileBorder[i]);
                    
                }
                else
                {
                    NetData.Instant.GetOtherPricture(finishMatchPortraits[finishPlayers].UserProfile, data.avatar[i], data.profile[i]);
                    GeneralUtils.BorderSetting(true, finishMatchPortraits[finishPlayers].ProfileBorder, data.profileBorder[i]);
                }
                if (NetData.Instant.isMySerialID(data.userSerial[i]))
                {
                    JukeBox.Instant.Play(UIDefine.SFX_LoseTournament, false);
                }
                finishMatchPortraits[finishPlayers].MyBG.SetActive(NetData.Instant.isMySerialID(data.userSerial[i]));
                finishMatchPortraits[finishPlayers].UserLvLLabel.text = data.lvl[i].ToString();
                finishMatchPortraits[finishPlayers].UserLvLBG.spriteName = GeneralUtils.GradeSprite(data.grade[i]);
                finishMatchPortraits[finishPlayers].UsernameLabel.text = data.nickname[i];

                finishPlayers++;
            }
        }

        // Clears any finisher slots left unused; with three players, finishPlayers ends at 1 and
        // only slot 1 is cleared.
        for (int i = finishPlayers; i < 2; i++)
        {
            finishMatchPortraits[i].UserLvLLabel.text = string.Empty;
            finishMatchPortraits[i].UserLvLBG.gameObject.SetActive(false);
            finishMatchPortraits[i].MyBG.SetActive(false);
        }
    }

    /// <summary>
    /// Runs after the exit slide: it hides both panels and the balls (but not their parent), and
    /// re-enables the back buttons.
    /// </summary>
    private void ResetObjects()
    {
        MatchingRace.SetActive(false);
        LoadingScreen.SetActive(false);
        foreach (Transform t in loadingBalls)
        {
            if (t != loadingBalls[0])
            {
                t.gameObject.SetActive(false);
            }
        }
        LoadingBackButton.enabled = true;
        TournamentBackButton.enabled = true;

        WonTournament = false;
        // Clearing this lets ExitTournamentMatch run again.
        movingOut = false;
    }

    /// <summary>
    /// Always returns to the three-cushion room selection list, entered through the matching menu.
    /// </summary>
    private void MoveOut()
    {
        ReferenceManager.ShowRoomSelectionMenu(RoomSelectionType.Room3Cushion, EnterType.MatchingMenu);
    }

    /// <summary>
    /// Fades in the header of the active room style, geo or normal, linearly over 0.3 s.
    /// </summary>
    private void FadeInRoomLogo()
    {
        if (GlobalGameData.Instant.isGeoMatch)
        {
            TweenUtils.Set(GeoMatchFadeAnimation, 0f, 1f, 0.3f, UITweener.Method.Linear);
        }
        else
        {
            TweenUtils.Set(LoadingScreenFadeAnimation, 0f, 1f, 0.3f, UITweener.Method.Linear);
        }
    }

    /// <summary>
    /// Fades the header out over 0.3 s, the same time as the panel slides it goes with.
    /// </summary>
    private void FadeOutRoomLogo()
    {
        if (GlobalGameData.Instant.isGeoMatch)
        {
            TweenUtils.Set(GeoMatchFadeAnimation, 1f, 0f, 0.3f, UITweener.Method.EaseOut);
        }
        else
        {
            TweenUtils.Set(LoadingScreenFadeAnimation, 1f, 0f, 0.3f, UITweener.Method.EaseOut);
        }
    }
}
