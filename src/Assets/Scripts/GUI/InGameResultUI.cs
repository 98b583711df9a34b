/*
 * Shows the end-of-match result screen in several layouts: normal, race, club race, club
 * tournament prematch and club tournament. Callers reach the live instance through Instant and
 * call one public Show method, which sets resultState, toggles panels, starts timers and plays a
 * win or lose sound. Update then runs timer, started by the normal and race paths, which enables
 * the back collider and reveals the notify panel. It also runs stateTimer, which turns FinishWait
 * into Finish. A race can pass through SecondWait: ShowRaceWinResult fills only the winner slot
 * and a later ShowRaceResult fills the rest. isGameOutReady reports Finish.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using LordeTec;

/// <summary>
/// Scene singleton: Awake sets the static reference and OnDestroy clears it, so Instant is null
/// before Awake and after the component is destroyed.
/// </summary>
public class InGameResultUI : MonoBehaviour {
    static InGameResultUI _Instant = null;
    public static InGameResultUI Instant {
        get { return _Instant; }
    }

    /// <summary>
    /// Why the match ended. Any value other than Normal makes ShowResultNotify show an extra result
    /// message, and the prematch screen gives TimeOut its own texts.
    /// </summary>
    public enum ResultReason {
        Normal = 1,
        DisconnectPenalty = 2,
        TimeOut = 3,
        RoomOut = 4,
    }

    /// <summary>
    /// Progress of the screen. It is Play until a Show method runs and SecondWait while a race
    /// winner waits for the other ranks. It is FinishWait during the four-second stateTimer, and
    /// Finish once isGameOutReady may return true.
    /// </summary>
    public enum ResultState {
        Play = 0,
        SecondWait = 1,
        FinishWait = 2,
        Finish = 3,
    }

    [Header("Base")]
    public GameObject objBack;
    public GameObject objLeague;
    public GameObject[] objRankPlayer;
    public GameObject objSecondWait;
    public GameObject objResultNotify;

    public UILabel ResultMsgDesc;
    public UILabel WinMsg;

    public GameObject objClubRace;

    public GameObject ClubTournamentPrematch;
    public GameObject ClubTournament;

    [Header("ClubTournament Prematch")] 

    public Transform P_backHighlight;
    public Transform P_Highlight;
    public Transform P_trophyColor;
    public Transform p_trophyGrey;
    public Transform[] P_Wings;
    public UILabel P_RankNum;
    public UILabel P_timeLabel;
    public UILabel P_notice1;
    public UILabel P_notice2;
    public Transform P_BestRecord;

    [Header("ClubTournament")]

    public Transform trophyColor;
    public Transform trophyGrey;
    public UILabel topNotice;
    public Transform Highlight;
    public Transform[] Player;
    public Transform Effect_large;
    public Transform Effect_small;
    public UISprite[] Arrows;
    public UISprite ShowArrow;

    Transform transStarEff1;
    Transform transStarEff2;

    /// <summary>
    /// Last countdown second drawn in the second-wait panel. Update redraws the digit sprites only
    /// when the truncated remaining match time differs from this value.
    /// </summary>
    int secondWaitRemainTime = 30;
    /// <summary>
    /// Tens and ones digit sprites, looked up on the first countdown change and kept for later
    /// frames.
    /// </summary>
    UISprite uiSecondTime1;
    UISprite uiSecondTime2;

    bool isRaceMatch;
    bool isWinner;
    ResultReason resultReason = ResultReason.Normal;
    /// <summary>
    /// Serials set by the race Show methods. RaceProfileUser compares against them to pick which
    /// prize and coin reward each slot displays.
    /// </summary>
    long winnerSerialID;
    long secondSerialID;
    ResultState resultState = ResultState.Play;
    /// <summary>
    /// timer delays the notify panel and the back collider after a result is shown. stateTimer
    /// holds FinishWait for four seconds before Finish.
    /// </summary>
    ElapsedTimer timer = new ElapsedTimer();
    ElapsedTimer stateTimer = new ElapsedTimer();

    void Awake() {
        _Instant = this;
    }

    void Start() {
        // Only club race matches keep the club race panel visible from the start;
        // ShowClubRaceResult turns it on again when needed.
        if(MatchHelper.isClubRaceMatch() == false) {
            objClubRace.SetActive(false);
        }
    }

    void Update() {
        float elapsedTime = Time.deltaTime;

        // timer is one-shot: it is deactivated on finishing, so the collider enable and
        // ShowResultNotify run once per StartTimer call.
        if(timer.isActive()) {
            timer.UpdateFrame(elapsedTime);

            if(timer.isFinish()) {
                timer.Active(false);

                // The background collider is switched on only after the delay. A background
                // without a BoxCollider2D is skipped.
                BoxCollider2D collider = objBack.GetComponent<BoxCollider2D>();
                if(collider != null) {
                    collider.enabled = true;
                }

                ShowResultNotify();
            }
        }

        // In SecondWait the countdown follows the match's remaining time. Casting to int
        // truncates, so 27.8 seconds is shown as 27.
        if(resultState == ResultState.SecondWait) {
            int remainTime = (int)Cushion3Match.Instant.RemainMatchTime();
            if(remainTime != secondWaitRemainTime) {
                secondWaitRemainTime = remainTime;

                if(uiSecondTime1 == null || uiSecondTime2 == null) {
                    uiSecondTime1 = objSecondWait.transform.FindChild("TimeSec1").GetComponent<UISprite>();
                    uiSecondTime2 = objSecondWait.transform.FindChild("TimeSec2").GetComponent<UISprite>();
                }

                // Tens and ones digits become sprite names: 27 gives "2" and "7". A value of 100
                // or more would produce a two-character tens name.
                uiSecondTime1.spriteName = string.Format("{0}", secondWaitRemainTime / 10);
                uiSecondTime2.spriteName = string.Format("{0}", secondWaitRemainTime % 10);
            }

        } else if(resultState == ResultState.FinishWait) {
            stateTimer.UpdateFrame(elapsedTime);
            if(stateTimer.isFinish()) {
                resultState = ResultState.Finish;
            }
        }
        // ShowArrow is set by ShowClubTournamentResult, which resets its fill to 0. Each frame
        // then adds the frame time, so the fill grows by one per second.
        if (ShowArrow == null)
            return;
        ShowArrow.fillAmount += 1 * Time.deltaTime;
    }

    void OnDestroy() {
        _Instant = null;
    }

    /// <summary>
    /// Fills the league grade sprite and league name for the local player from GeneralUtils.
    /// ShowResult calls this for every layout it builds.
    /// </summary>
    void ShowLeagueMark() {
        Transform transLeagueGrade = objLeague.transform.FindChild("LeagueGrade");
        Transform transLeagueName = objLeague.transform.FindChild("LeagueName");
        UISprite uiLeagueMark = transLeagueGrade.GetComponent<UISprite>();
        UILabel uiLeagueName = transLeagueName.GetComponent<UILabel>();

        uiLeagueMark.spriteName = GeneralUtils.MyGradeSprite();
        uiLeagueName.text = GeneralUtils.MyLeagueName();
    }

    /// <summary>
    /// Runs from Update when timer finishes. A loser gets the lose message, and the win decorations
    /// are hidden; a winner's notify children are left as they are. The description label is hidden
    /// first and shown again only for TimeOut.
    /// </summary>
    void ShowResultNotify() {
        objResultNotify.SetActive(true);
        if(isWinner == false) {
            Transform transWinMsg = objResultNotify.transform.FindChild("WinMsg");
            Transform transLoseMsg = objResultNotify.transform.FindChild("LoseMsg");
            Transform transLineEffect = objResultNotify.transform.FindChild("LineEffect");
            Transform transCircleLight = objResultNotify.transform.FindChild("CircleLight");
            Transform transStarEffect1 = objResultNotify.transform.FindChild("StarEffect1");
            Transform transStarEffect2 = objResultNotify.transform.FindChild("StarEffect2");

            transWinMsg.gameObject.SetActive(false);
            transLoseMsg.gameObject.SetActive(true);
            transLineEffect.gameObject.SetActive(false);
            transStarEffect1.gameObject.SetActive(false);
            transStarEffect2.gameObject.SetActive(false);
            transCircleLight.gameObject.SetActive(false);
        }

        Transform transResultMsg = objResultNotify.transform.FindChild("ResultMsg");
        Transform transResultMsgDesc = objResultNotify.transform.FindChild("ResultMsgDesc");
        transResultMsgDesc.gameObject.SetActive(false);

        // A Normal result hides the reason message. Other reasons show it with a localized text
        // per reason, and TimeOut also rewrites the description and win message labels. A reason
        // outside the enum shows the label with its text unchanged.
        if(resultReason == ResultReason.Normal) {
            transResultMsg.gameObject.SetActive(false);
        } else {
            transResultMsg.gameObject.SetActive(true);

            UILabel uiResultMsg = transResultMsg.GetComponent<UILabel>();

            if(resultReason == ResultReason.TimeOut) {
                transResultMsgDesc.gameObject.SetActive(true);
                uiResultMsg.text = Localization.Get("11110001");
                ResultMsgDesc.text = Localization.Get("22000289");
                WinMsg.text = Localization.Get("22040062");
            } else if(resultReason == ResultReason.DisconnectPenalty) {
                uiResultMsg.text = Localization.Get("11110002");
            } else if(resultReason == ResultReason.RoomOut) {
                uiResultMsg.text = Localization.Get("11110013");
            }
        }

    }

    /// <summary>
    /// Mirrors resultState: the second-wait panel is visible only in SecondWait. It runs from
    /// WinNotifyFinish and from ShowRaceResult after leaving SecondWait, which hides the panel.
    /// </summary>
    void ShowSecondWait() {
        if(resultState == ResultState.SecondWait) {
            objSecondWait.SetActive(true);
        } else {
            objSecondWait.SetActive(false);
        }
    }

    /// <summary>
    /// Fills one race rank slot; a null player shows the NoUser object instead. rank is the slot
    /// index, and it is used only to pick the battle coin reward for slots 2 and 3 when the player
    /// is neither winner nor second.
    /// </summary>
    void RaceProfileUser(Player p, Transform transUser, Transform transNoUser, int rank) {
        if(p == null) {
            transUser.gameObject.SetActive(false);
            transNoUser.gameObject.SetActive(true);
        } else {
            transUser.gameObject.SetActive(true);
            transNoUser.gameObject.SetActive(false);

            Transform transProfile = transUser.FindChild("Profile");
            Transform transGrade = transUser.FindChild("Grade");
            Transform transLv = transUser.FindChild("Lv");
            Transform transName = transUser.FindChild("Name");
            Transform transScoreLabel = transUser.FindChild("ScoreLabel");
            Transform transWinPrize = transUser.FindChild("WinPrize");
            Transform transBattleCoin = transUser.FindChild("BattleCoin");

            UISprite uiGrade = transGrade.GetComponent<UISprite>();
            uiGrade.spriteName = GeneralUtils.GradeSprite(p.grade);


            UILabel uiLv = transLv.GetComponent<UILabel>();
            uiLv.text = string.Format("{0}", p.lv);

            UILabel uiName = transName.GetComponent<UILabel>();
            uiName.text = p.nickName;

            UILabel uiScore = transScoreLabel.GetComponent<UILabel>();
            uiScore.text = string.Format(Localization.Get("22000676"), p.CushionScore);

            UILabel uiBattleCoin = transBattleCoin.GetComponent<UILabel>();
            // Reward table row for the current race stage. When no row is found, the battle coin
            // label keeps its existing text.
            BS_STAGE_EVENT_INFO event_info = Document.Instant.Table.FindData<BS_STAGE_EVENT_INFO>(UIModelManager.MainLobbyModel.RaceModeData.TargetStageIndex);
            UILabel uiWinPrize = transWinPrize.GetComponent<UILabel>();

            // The winner shows MatchPrizeMoney and reward 0, the second shows the entry fee and
            // reward 1, and anyone else shows a "0" prize. A third player drawn in slot 2 gets
            // RewardParam1[2], while the same player in slot 1 gets no coin text update.
            if(p.serialID == winnerSerialID) {
                uiWinPrize.text = NetData.Instant.MatchPrizeMoney;
                if(event_info != null) {
                    uiBattleCoin.text = string.Format("{0}", event_info.RewardParam1[0]);
                }
            } else if(p.serialID == secondSerialID) {
                uiWinPrize.text = string.Format("{0}", NetData.Instant.MatchEntryFee);
                if(event_info != null) {
                    uiBattleCoin.text = string.Format("{0}", event_info.RewardParam1[1]);
                }
            } else {
                uiWinPrize.text = "0";
                if(event_info != null && rank >= 2 && rank <= 3) {
                    uiBattleCoin.text = string.Format("{0}", event_info.RewardParam1[rank]);
                }
            }

            // When the local player's RewardCurrCount has reached RewardMaxCount, the coin label
            // is replaced by a localized message in white, overriding whatever was set above.
            if(NetData.Instant.isMySerialID(p.serialID) && UIModelManager.MainLobbyModel.RaceModeData.RewardCurrCount >= UIModelManager.MainLobbyModel.RaceModeData.RewardMaxCount) {
                uiBattleCoin.color = Color.white;
                uiBattleCoin.text = Localization.Get("22000675");
            }

            // Profile pictures load through the DownPicture coroutine, so the texture changes
            // later, when the download ends.
            if(string.IsNullOrEmpty(p.userProfile) == false && transProfile != null) {
                UITexture uiProfile = transProfile.GetComponent<UITexture>();
                StartCoroutine(DownPicture(p.userProfile, uiProfile));
            }

        }
    }

    /// <summary>
    /// Builds the shared result layout: league mark, hidden star effects, hidden notify panel, and
    /// both tournament panels hidden. It also caches the star effect transforms that
    /// StarEffect1Finish, StarEffect2Finish and WinNotifyFinish use, so this method or
    /// ShowClubRaceResult must run before those.
    /// </summary>
    void ShowResult() {
        ShowLeagueMark();
        Debug.Log(GlobalGameData.Instant.gameMode);
        transStarEff1 = objResultNotify.transform.FindChild("StarEffect1");
        transStarEff2 = objResultNotify.transform.FindChild("StarEffect2");

        transStarEff1.gameObject.SetActive(false);
        transStarEff2.gameObject.SetActive(false);

        objResultNotify.SetActive(false);

        ClubTournament.SetActive(false);
        ClubTournamentPrematch.SetActive(false);
        

        // Non-race results center the league mark horizontally and hide every rank slot.
        if(isRaceMatch == false) {
            Vector3 vecLeaguePos = objLeague.transform.localPosition;
            vecLeaguePos.x = 0;
            objLeague.transform.localPosition = vecLeaguePos;

            for(int i = 0; i < objRankPlayer.Length; ++i) {
                objRankPlayer[i].SetActive(false);
            }
        } else {
            // The race list is read back to front: slot i shows rankDecision[Count - 1 - i]. With
            // three players, slot 0 gets index 2, slot 1 index 1 and slot 2 index 0, and slots
            // beyond the list show NoUser.
            List<Player> rankDecision = Cushion3Match.Instant.GetRacePlayers();

            for(int i = 0; i < objRankPlayer.Length; ++i) {
                // Each slot is set to x = 1000 and its profile group is flattened to a tenth of
                // its height. TweenScale then grows it with a delay of 0.2 s plus 0.1 s per slot
                // (0.2, 0.3, 0.4, ...).
                Vector3 vec = objRankPlayer[i].transform.localPosition;
                vec.x = 1000;
                objRankPlayer[i].transform.localPosition = vec;

                Transform transProfileGroup = objRankPlayer[i].transform.FindChild("ProfileGroup");
                transProfileGroup.localScale = new Vector3(1f, 0.1f, 1f);
                TweenScale tScale = transProfileGroup.GetComponent<TweenScale>();
                tScale.delay = i * 0.1f + 0.2f;
                tScale.duration = 0.15f;
                tScale.from = new Vector3(0.9f, 0.1f, 1f);
                tScale.to = new Vector3(1f, 1f, 1f);

                Transform transUser = transProfileGroup.FindChild("User");
                Transform transNoUser = transProfileGroup.FindChild("NoUser");

                // While the second place is still unknown, only slot 0 is filled, with the winner
                // looked up by serial. All other slots show NoUser until ShowOtherResult runs.
                if(resultState == ResultState.SecondWait) {
                    if(i == 0) {
                        Player p = MatchHelper.GetPlayerFromSerialID(winnerSerialID);
                        RaceProfileUser(p, transUser, transNoUser, i);
                    } else {
                        RaceProfileUser(null, transUser, transNoUser, i);
                    }
                } else {
                    int index = rankDecision.Count - i - 1;
                    if(index < 0) {
                        RaceProfileUser(null, transUser, transNoUser, i);
                    } else {
                        RaceProfileUser(rankDecision[index], transUser, transNoUser, i);
                    }
                }
                
            }
        }
    }

    /// <summary>
    /// Fills slots from 1 onward after SecondWait and keeps slot 0's winner. It walks the race list
    /// from the end and skips the winner entry when it reaches it, so the remaining players fill
    /// slots 1, 2, ... in reverse list order.
    /// </summary>
    void ShowOtherResult() {
        List<Player> rankDecision = Cushion3Match.Instant.GetRacePlayers();
        int rankIndex = rankDecision.Count - 1;

        for(int i = 1; i < objRankPlayer.Length; ++i) { // 최초 항목은 우승자임으로
            // With list [C, A, B] and winner A, slot 1 gets B (index 2). Index 1 is A and is
            // skipped, so slot 2 gets C (index 0). Once the index drops below zero, the remaining
            // slots show NoUser.
            if(rankIndex >= 0 && rankDecision[rankIndex].serialID == winnerSerialID) {
                rankIndex--;
            }

            Vector3 vec = objRankPlayer[i].transform.localPosition;
            vec.x = 1000;
            objRankPlayer[i].transform.localPosition = vec;

            // Unlike ShowResult, this path restarts each slot's TweenPosition and TweenScale from
            // the beginning, so the refilled slots animate again.
            TweenPosition tPos = objRankPlayer[i].GetComponent<TweenPosition>();
            tPos.enabled = true;
            tPos.ResetToBeginning();


            Transform transProfileGroup = objRankPlayer[i].transform.FindChild("ProfileGroup");
            transProfileGroup.localScale = new Vector3(1f, 0.1f, 1f);
            TweenScale tScale = transProfileGroup.GetComponent<TweenScale>();
            tScale.enabled = true;
            tScale.ResetToBeginning();

            tScale.delay = i * 0.1f + 0.2f;
            tScale.duration = 0.15f;
            tScale.from = new Vector3(0.9f, 0.1f, 1f);
            tScale.to = new Vector3(1f, 1f, 1f);

            Transform transUser = transProfileGroup.FindChild("User");
            Transform transNoUser = transProfileGroup.FindChild("NoUser");
            if(rankIndex < 0) {
                RaceProfileUser(null, transUser, transNoUser, i);
            } else {
                RaceProfileUser(rankDecision[rankIndex], transUser, transNoUser, i);
            }
            
            rankIndex--;
        }
    }

    /// <summary>
    /// Coroutine that downloads a profile image with WWW and applies it only when the request
    /// reports no error. URLs ending in gif, compared in lower case, are skipped and leave the
    /// texture unchanged.
    /// </summary>
    IEnumerator DownPicture(string url, UITexture uiTexture) {
        string checkEx = url.ToLower();
        if(checkEx.EndsWith("gif") == false) {
            WWW www = new WWW(url);
            yield return www;

            if(string.IsNullOrEmpty(www.error)) {
                uiTexture.mainTexture = www.texture;
            }
        } else {
            yield return null;
        }
    }

    /// <summary>
    /// StarEffect1Finish and StarEffect2Finish swap the two star effects, each restarting the
    /// tweens of the other, so the stars alternate for as long as these methods keep being called.
    /// Both need transStarEff1 and transStarEff2 set first. This one also restarts a TweenScale;
    /// the other restarts position, rotation and alpha only.
    /// </summary>
    public void StarEffect1Finish() {
        transStarEff1.gameObject.SetActive(false);
        transStarEff2.gameObject.SetActive(true);

        TweenPosition transPos = transStarEff2.GetComponent<TweenPosition>();
        TweenRotation transRot = transStarEff2.GetComponent<TweenRotation>();
        TweenScale transScale = transStarEff2.GetComponent<TweenScale>();
        TweenAlpha transAlpha = transStarEff2.GetComponent<TweenAlpha>();

        transPos.enabled = true;
        transPos.ResetToBeginning();
        transRot.enabled = true;
        transRot.ResetToBeginning();
        transScale.enabled = true;
        transScale.ResetToBeginning();
        transAlpha.enabled = true;
        transAlpha.ResetToBeginning();
    }

    public void StarEffect2Finish() {
        transStarEff2.gameObject.SetActive(false);
        transStarEff1.gameObject.SetActive(true);

        TweenPosition transPos = transStarEff1.GetComponent<TweenPosition>();
        TweenRotation transRot = transStarEff1.GetComponent<TweenRotation>();
        TweenAlpha transAlpha = transStarEff1.GetComponent<TweenAlpha>();

        transPos.enabled = true;
        transPos.ResetToBeginning();
        transRot.enabled = true;
        transRot.ResetToBeginning();
        transAlpha.enabled = true;
        transAlpha.ResetToBeginning();
    }

    /// <summary>
    /// Starts the first star and updates the second-wait panel, which becomes visible only if
    /// resultState is still SecondWait.
    /// </summary>
    public void WinNotifyFinish() {
        transStarEff1.gameObject.SetActive(true);
        ShowSecondWait();
    }

    /// <summary>
    /// Result for a match that ends in a single call. It goes straight to FinishWait, so Finish
    /// comes four seconds later whatever timer does. A race match waits 1.0 s before the notify
    /// panel, and any other match waits 0.5 s.
    /// </summary>
    public void ShowNormalResult(bool win, ResultReason reason) {
        resultReason = reason;
        resultState = ResultState.FinishWait;

        isRaceMatch = MatchHelper.isRaceMatch();
        isWinner = win;

        objSecondWait.SetActive(false);

        ShowResult();

        if(isRaceMatch) {
            timer.StartTimer(1.0f);
        } else {
            timer.StartTimer(0.5f);
        }

        stateTimer.StartTimer(4f);

        if(isWinner) {
            JukeBox.Instant.Play("INGAME_WIN");
        } else {
            JukeBox.Instant.Play("INGAME_LOSE");
        }
    }

    /// <summary>
    /// Race winner path before the other ranks are known. It enters SecondWait, shows only the
    /// winner slot, and starts timer but not stateTimer, so isGameOutReady stays false until
    /// ShowRaceResult is called.
    /// </summary>
    public void ShowRaceWinResult(long winnerSerialID) {
        if(NetData.Instant.isMySerialID(winnerSerialID) == false) { //구조상 패한자에게는 당연히 false 가 리턴될 것임.
            return;
        }

        resultState = ResultState.SecondWait;
        this.winnerSerialID = winnerSerialID;

        isRaceMatch = MatchHelper.isRaceMatch();
        isWinner = true;

        objSecondWait.SetActive(false);

        ShowResult();

        if(isRaceMatch) {
            timer.StartTimer(1.0f);
        } else {
            timer.StartTimer(0.5f);
        }

        if(isWinner) {
            JukeBox.Instant.Play("INGAME_WIN");
        } else {
            JukeBox.Instant.Play("INGAME_LOSE");
        }
    }

    /// <summary>
    /// Final race result. After ShowRaceWinResult it only hides the countdown panel and fills the
    /// other slots, keeping isWinner from that call. Otherwise it builds the whole race layout,
    /// with isWinner set from whether the winner serial is the local one. Either way stateTimer
    /// starts here.
    /// </summary>
    public void ShowRaceResult(long winnerSerialID, long secondSerialID) {
        this.winnerSerialID = winnerSerialID;
        this.secondSerialID = secondSerialID;

        if(resultState == ResultState.SecondWait) {
            resultState = ResultState.FinishWait;

            ShowSecondWait();
            ShowOtherResult();

        } else {
            resultState = ResultState.FinishWait;

            isRaceMatch = MatchHelper.isRaceMatch();
            isWinner = NetData.Instant.isMySerialID(winnerSerialID);

            objSecondWait.SetActive(false);

            ShowResult();

            if(isRaceMatch) {
                timer.StartTimer(1.0f);
            } else {
                timer.StartTimer(0.5f);
            }
        }

        stateTimer.StartTimer(4f);

        if(isWinner) {
            JukeBox.Instant.Play("INGAME_WIN");
        } else {
            JukeBox.Instant.Play("INGAME_LOSE");
        }
    }

    /// <summary>
    /// Club race result: hides the league mark and the rank slots, and shows the notify panel at
    /// once. No timer is started, so Update never calls ShowResultNotify on this path. The star
    /// transforms are cached here as well.
    /// </summary>
    public void ShowClubRaceResult(bool win) {
        resultState = ResultState.FinishWait;

        objLeague.SetActive(false);
        objSecondWait.SetActive(false);

        foreach(GameObject obj in objRankPlayer) {
            obj.SetActive(false);
        }

        objResultNotify.SetActive(true);
        objClubRace.SetActive(true);

        ClubTournament.SetActive(false);
        ClubTournamentPrematch.SetActive(false);
        
        Transform transResultMsg = objResultNotify.transform.FindChild("ResultMsg");
        Transform transResultMsgDesc = objResultNotify.transform.FindChild("ResultMsgDesc");

        Transform transWinMsg = objResultNotify.transform.FindChild("WinMsg");
        Transform transLoseMsg = objResultNotify.transform.FindChild("LoseMsg");
        Transform transLineEffect = objResultNotify.transform.FindChild("LineEffect");
        Transform transCircleLight = objResultNotify.transform.FindChild("CircleLight");
        transStarEff1 = objResultNotify.transform.FindChild("StarEffect1");
        transStarEff2 = objResultNotify.transform.FindChild("StarEffect2");

        transResultMsg.gameObject.SetActive(false);
        transResultMsgDesc.gameObject.SetActive(false);

        // Integer halving: LeagueState 4 and 5 both give 2, and 6 gives 3. A value of 2 and any
        // value below 2 each get a fixed message, and larger values are formatted into the text.
        // The lose branch mirrors this with its own keys.
        int leagueDegree = UIModelManager.ClubBattle.LeagueState / 2;

        if(win) {
            transLoseMsg.gameObject.SetActive(false);

            UILabel uiWinMsg = transWinMsg.GetComponent<UILabel>();
            if(leagueDegree <= 2) {
                if(leagueDegree == 2) {
                    uiWinMsg.text = Localization.Get("22000665");
                } else {
                    uiWinMsg.text = Localization.Get("22000667");
                }
            } else {
                uiWinMsg.text = string.Format(Localization.Get("22000663"), leagueDegree);
            }
        } else {
            // The lose branch hides the win message and all win decorations, matching
            // ShowResultNotify's handling of a loss.
            transLoseMsg.gameObject.SetActive(true);

            transWinMsg.gameObject.SetActive(false);

            transLineEffect.gameObject.SetActive(false);
            transStarEff1.gameObject.SetActive(false);
            transStarEff2.gameObject.SetActive(false);
            transCircleLight.gameObject.SetActive(false);

            UILabel uiLoseMsg = transLoseMsg.GetComponent<UILabel>();
            if(leagueDegree <= 2) {
                if(leagueDegree == 2) {
                    uiLoseMsg.text = Localization.Get("22000666");
                } else {
                    uiLoseMsg.text = Localization.Get("22000668");
                }
            } else {
                uiLoseMsg.text = string.Format(Localization.Get("22000664"), leagueDegree);
            }
        }

        Transform transLeagueDesc = objClubRace.transform.FindChild("LeagueDesc");
        if(transLeagueDesc != null) {
            Transform transLeagueType = transLeagueDesc.FindChild("LeagueTypeLabel");
            Transform transLeagueGoalScore = transLeagueDesc.FindChild("LeagueGoalScoreLabel");
            Transform transClubName = transLeagueDesc.FindChild("LeagueClubNameLabel");
            Transform transLeagueRank = transLeagueDesc.FindChild("LeagueRankLabel");
            Transform transClubScore = transLeagueDesc.FindChild("LeagueClubScoreLabel");

            // The league type label uses the undivided LeagueState, so it can differ from
            // leagueDegree above. Only exactly 2 gets the fixed text.
            int leagueLevel = UIModelManager.ClubBattle.LeagueState;
            if(leagueLevel == 2) {
                transLeagueType.GetComponent<UILabel>().text = Localization.Get("22000670");
            } else {
                transLeagueType.GetComponent<UILabel>().text = string.Format(Localization.Get("22000669"), leagueLevel);
            }

            // Goal score text is set only for the 4-ball and 3-cushion modes; other modes leave
            // the label as it was.
            if(GlobalGameData.Instant.gameMode == GameMode.Mode4Ball) {
                transLeagueGoalScore.GetComponent<UILabel>().text = string.Format(Localization.Get("22000671"), NetData.Instant.ClubMatchData.targetScore);
            } else if(GlobalGameData.Instant.gameMode == GameMode.Mode3Cushion) {
                transLeagueGoalScore.GetComponent<UILabel>().text = string.Format(Localization.Get("22000672"), NetData.Instant.ClubMatchData.targetScore);
            }

            transClubName.GetComponent<UILabel>().text = UIModelManager.MyClub.MyClubData.Name;

            ClubTeamManager clubTeamManager = Cushion3Match.Instant.GetClubTeamManager();
            // Rank counts teams from the end of the list down to the player's club. With four
            // teams and the club at index 1, rank goes 2, then 3, and stops at 3. If the club is
            // absent, rank ends at Count + 1 and the score stays 0. An empty list leaves both
            // labels untouched.
            List<ClubTeam> teams = clubTeamManager.GetLeagueTeam();
            if(teams.Count > 0) {
                int rank = 1;
                int lastScore = 0;
                for(int i = (teams.Count - 1); i >= 0; i--) {
                    if(NetData.Instant.isMyClubID(teams[i].serialID)) {
                        lastScore = teams[i].score;
                        break;
                    }
                    rank++;
                }

                transLeagueRank.GetComponent<UILabel>().text = string.Format(Localization.Get("22000673"), rank);
                transClubScore.GetComponent<UILabel>().text = string.Format(Localization.Get("22000674"), lastScore);
            }
            
        }

        stateTimer.StartTimer(4f);

        if(win) {
            JukeBox.Instant.Play("INGAME_WIN");
        } else {
            JukeBox.Instant.Play("INGAME_LOSE");
        }
    }

    /// <summary>
    /// Club tournament prematch result: shows only the prematch panel and restarts its scale tween.
    /// time is formatted with ParseTimeDotHundred on both branches.
    /// </summary>
    public void ShowClubTournamentPrematchResult(int rankNum, long time, bool win, ResultReason reason) {
        resultState = ResultState.FinishWait;

        objBack.SetActive(true);
        objLeague.SetActive(false);

        for(int i = 0; i < objRankPlayer.Length; ++i) {
            objRankPlayer[i].SetActive(false);
        }

        objResultNotify.SetActive(false);
        objSecondWait.SetActive(false);
        objClubRace.SetActive(false);
        ClubTournamentPrematch.SetActive(true);

        ClubTournament.SetActive(false);

        ClubTournamentPrematch.GetComponent<TweenScale>().ResetToBeginning();

        // The best-record badge appears only when the prematch UI's final time is lower than the
        // saved best record and the match did not end by TimeOut. Both of its tweens restart, so
        // the badge animates each time.
        if(InGameClubTourneyPrematchUI.Instant.final_time < NetData.Instant.saveMyBestRecord
            &&  reason != ResultReason.TimeOut)
        {
            P_BestRecord.gameObject.SetActive(true);
            P_BestRecord.GetComponent<TweenScale>().ResetToBeginning();
            P_BestRecord.GetComponent<TweenScale>().enabled = true;
            P_BestRecord.GetComponent<TweenAlpha>().ResetToBeginning();
            P_BestRecord.GetComponent<TweenAlpha>().enabled = true;
        }
        else
        {
            P_BestRecord.gameObject.SetActive(false);
        }
        

        // A win switches to the effect background sprite, the colored trophy and the rotating
        // wings. A loss shows the grey trophy and a different rank color.
        if(win) {
            P_backHighlight.GetComponent<UISprite>().spriteName = "miralio_UI_pop_bg_effect";
            P_Highlight.gameObject.SetActive(true);
            P_trophyColor.gameObject.SetActive(true);
            p_trophyGrey.gameObject.SetActive(false);

            P_Wings[0].GetComponent<TweenRotation>().ResetToBeginning();
            P_Wings[0].GetComponent<TweenRotation>().enabled = true;
            P_Wings[1].GetComponent<TweenRotation>().ResetToBeginning();
            P_Wings[1].GetComponent<TweenRotation>().enabled = true;
            P_RankNum.color = new Color32(0x34, 0xE8, 0xE3, 0xFF);
            P_RankNum.text = string.Format(Localization.Get("22000572"), rankNum);
            P_timeLabel.text = GeneralUtils.ParseTimeDotHundred(time);
            P_notice1.text = Localization.Get("22040066");
            P_notice2.text = Localization.Get("22040067");
        }
        else
        {
            P_backHighlight.GetComponent<UISprite>().spriteName = "miralio_UI_pop_bg_effect02";
            P_Highlight.gameObject.SetActive(false);
            p_trophyGrey.gameObject.SetActive(true);
            P_trophyColor.gameObject.SetActive(false);
            P_RankNum.color = new Color32(0xD9, 0x11, 0x29, 0xFF);
            // A timeout loss shows a timeout text in place of the rank number, with its own second
            // notice.
            if (reason == ResultReason.TimeOut)
            {
                P_RankNum.text = Localization.Get("11110001");
                P_notice2.text = Localization.Get("22040060");
            }
            else
            {
                P_RankNum.text = string.Format(Localization.Get("22000572"), rankNum);
                P_notice2.text = Localization.Get("22040068");
            }
                
            P_timeLabel.text = GeneralUtils.ParseTimeDotHundred(time);
            P_notice1.text = Localization.Get("22040061");
        }

        stateTimer.StartTimer(4f);

        if (win)
        {
            JukeBox.Instant.Play("INGAME_WIN");
        }
        else
        {
            JukeBox.Instant.Play("INGAME_LOSE");
        }
    }

    /// <summary>
    /// Club tournament match result for two players. Slot i of the Player transform array shows
    /// Players[i] from MatchHelper.GetPlayer(i), and emblem borders come from MatchPlayer1 and
    /// MatchPlayer2 in the same order.
    /// </summary>
    public void ShowClubTournamentResult(long winner)
    {
        resultState = ResultState.FinishWait;

        objBack.SetActive(true);
        objLeague.SetActive(false);

        for (int i = 0; i < objRankPlayer.Length; ++i)
        {
            objRankPlayer[i].SetActive(false);
        }

        objResultNotify.SetActive(false);
        objSecondWait.SetActive(false);
        objClubRace.SetActive(false);
        ClubTournamentPrematch.SetActive(false);
        ClubTournament.SetActive(true);

        ClubTournamentPrematch.GetComponent<TweenScale>().ResetToBeginning();


        Player[] Players = new Player[2];
        Players[0] = MatchHelper.GetPlayer(0);
        Players[1] = MatchHelper.GetPlayer(1);

        // The colored trophy and effects show for the winner, an observer or a replay.
        // TournamentMatchNum picks the top notice: 1 to 3 pass "16", "8" and "4" into the same
        // format, 4 and 5 use fixed texts, 0 clears it, and any other value keeps the previous
        // text.
        if (NetData.Instant.isMySerialID(winner) || NetData.Instant.isMyObserver() || MatchHelper.isGameReplay() )
        {
            trophyColor.gameObject.SetActive(true);
            trophyGrey.gameObject.SetActive(false);
            Highlight.gameObject.SetActive(true);
            Effect_large.gameObject.SetActive(true);
            Effect_small.gameObject.SetActive(true);
            switch (NetData.Instant.TournamentMatchNum)
            {
                case 1: topNotice.text = "[E0FC1FFF]" + string.Format(Localization.Get("22040017"), "16") + " [ffffff]" + Localization.Get("22040069"); break;
                case 2: topNotice.text = "[E0FC1FFF]" + string.Format(Localization.Get("22040017"), "8") + " [ffffff]" + Localization.Get("22040069"); break;
                case 3: topNotice.text = "[E0FC1FFF]" + string.Format(Localization.Get("22040017"), "4") + " [ffffff]" + Localization.Get("22040069"); break;
                case 4: topNotice.text = "[E0FC1FFF]" + Localization.Get("22040007") + " [ffffff]" + Localization.Get("22040069"); break;
                case 5: topNotice.text = "[E0FC1FFF]" + Localization.Get("22040077"); break;
                case 0: topNotice.text = string.Empty; break;
            }
        }
        else
        {
            trophyColor.gameObject.SetActive(false);
            trophyGrey.gameObject.SetActive(true);
            Highlight.gameObject.SetActive(false);
            Effect_large.gameObject.SetActive(false);
            Effect_small.gameObject.SetActive(false);
            switch (NetData.Instant.TournamentMatchNum)
            {
                case 1: topNotice.text = "[E0FC1FFF]" + string.Format(Localization.Get("22040017"), "16") + " [ffffff]" + Localization.Get("22040070"); break;
                case 2: topNotice.text = "[E0FC1FFF]" + string.Format(Localization.Get("22040017"), "8") + " [ffffff]" + Localization.Get("22040070"); break;
                case 3: topNotice.text = "[E0FC1FFF]" + string.Format(Localization.Get("22040017"), "4") + " [ffffff]" + Localization.Get("22040070"); break;
                case 4: topNotice.text = "[E0FC1FFF]" + Localization.Get("22040007") + " [ffffff]" + Localization.Get("22040070"); break;
                case 5: topNotice.text = "[E0FC1FFF]" + Localization.Get("22040078"); break;
                case 0: topNotice.text = string.Empty; break;
            }
        }
        int current = 0;
        for (int i = 0; i < Players.Length; ++i)
        {
            NetData.Instant.DownloadPicture(Players[i].userProfile, Player[i].FindChild("userBack/profile").GetComponent<UITexture>());
            Player[i].FindChild("userBack/userName").GetComponent<UILabel>().text = Players[i].nickName;

            // GetBytes uses machine byte order, so temp[0] is the low byte of grade on
            // little-endian platforms.
            byte[] temp = BitConverter.GetBytes(Players[i].grade);
            Player[i].FindChild("userBack/rankStar").GetComponent<UISprite>().spriteName = GeneralUtils.GradeSprite(temp[0]);
            Player[i].FindChild("userBack/userLevel").GetComponent<UILabel>().text = Players[i].lv.ToString();

            int[] emblemList = new int[2] { NetData.Instant.MatchPlayer1.emblemBorder, NetData.Instant.MatchPlayer2.emblemBorder};
            GeneralUtils.BorderSetting(true, Player[i].FindChild("userBack/userBorder").GetComponent<UISprite>(), emblemList[i]);
            GeneralUtils.BorderSetting(false, Player[i].FindChild("clubBack/clubImg/clubBorder").GetComponent<UISprite>(), emblemList[i]);

            //## 클럽 문장, 레벨, 이름, 멤버수 초기화
            ClubTournamentUserInfo temp2 = null;
            // Club details come from the player's own entry when present. Otherwise the club is
            // found through the opponent of the non-AI player in this tier's match list.
            if ( NetData.Instant.ClubTournamentUserInfo.ContainsKey( Players[i].serialID ) )
            {
                temp2 = NetData.Instant.ClubTournamentUserInfo[Players[i].serialID];
                Player[i].FindChild("clubBack/clubImg").GetComponent<UISprite>().spriteName = GeneralUtils.ClubEmblemSprite(temp2.clubEmblem);
                Player[i].FindChild("clubBack/clubLevel").GetComponent<UILabel>().text = temp2.clubLv.ToString();
                Player[i].FindChild("clubBack/clubName").GetComponent<UILabel>().text = temp2.clubName;
                Player[i].FindChild("clubBack/clubMember").GetComponent<UILabel>().text = string.Format(Localization.Get("22040075"), temp2.clubMemberCount, temp2.clubMaxMemberCount);
            }
            else
            {
                //본문 유저가 아니므로 상대방 정보로부터 Serial을 찾는다
                int index = 0;
                long findSerial = 0;
                // Takes the last non-AI player; if both players are AI, index stays 0.
                for (int k = 0; k < Players.Length; ++k) // AI가 아닌 플레이어 인덱스 확인
                {
                    if (Players[k].aiPlayer == false)
                        index = k;
                }
                
                rs_clubmtr_match_info tempData = NetData.Instant.clubTournamentMatchInfo;
                int matchNum = NetData.Instant.TournamentMatchNum;
                // Scans only entries whose tournamentTier equals the current match number and
                // takes the serial on the other side of that match. With no matching entry,
                // findSerial keeps its initial value.
                for (int k = 0; k < tempData.matchSeed.Count; ++k)
                {
                    if (tempData.tournamentTier[k] != matchNum)
                        continue;
                    if(Players[index].serialID == tempData.userSerial1[k])
                    {
                        findSerial = tempData.userSerial2[k];
                        break;
                    }
                    else if(Players[index].serialID == tempData.userSerial2[k])
                    {
                        findSerial = tempData.userSerial1[k];
                        break;
                    }
                      
                }
                if (NetData.Instant.ClubTournamentUserInfo.ContainsKey(findSerial))
                {
                    temp2 = NetData.Instant.ClubTournamentUserInfo[findSerial];
                    Player[i].FindChild("clubBack/clubImg").GetComponent<UISprite>().spriteName = GeneralUtils.ClubEmblemSprite(temp2.clubEmblem);
                    Player[i].FindChild("clubBack/clubLevel").GetComponent<UILabel>().text = temp2.clubLv.ToString();
                    Player[i].FindChild("clubBack/clubName").GetComponent<UILabel>().text = temp2.clubName;
                    Player[i].FindChild("clubBack/clubMember").GetComponent<UILabel>().text = string.Format(Localization.Get("22040075"), temp2.clubMemberCount, temp2.clubMaxMemberCount);
                }
                else
                {
                    // When the lookup fails, it is logged and the club sprite and labels are
                    // cleared, so no text from an earlier screen remains.
                    LogFile.Write("User serial " + findSerial + " Not Found Error");

                    Player[i].FindChild("clubBack/clubImg").GetComponent<UISprite>().spriteName = string.Empty;
                    Player[i].FindChild("clubBack/clubLevel").GetComponent<UILabel>().text = string.Empty;
                    Player[i].FindChild("clubBack/clubName").GetComponent<UILabel>().text = string.Empty;
                    Player[i].FindChild("clubBack/clubMember").GetComponent<UILabel>().text = string.Empty;
                }
            }

            // current ends at the winner's slot, or stays 0 when neither player's serial matches
            // winner.
            if (winner == Players[i].serialID)
            {
                Player[i].FindChild("MyGlow").gameObject.SetActive(true);
                current = i;
            }
            else
            {
                Player[i].FindChild("MyGlow").gameObject.SetActive(false);
            }
        }
        // The small effect moves onto the winner's slot, and the chosen arrow's fill is reset to 0
        // so that Update grows it from empty.
        Effect_small.transform.position = Player[current].position;
        ShowArrow = Arrows[current];
        ShowArrow.fillAmount = 0;

        stateTimer.StartTimer(4f);

        if (NetData.Instant.isMySerialID(winner) || NetData.Instant.isMyObserver())
        {
            JukeBox.Instant.Play("INGAME_WIN");
        }
        else
        {
            JukeBox.Instant.Play("INGAME_LOSE");
        }
    }

    /// <summary>
    /// True only after Update has moved FinishWait to Finish, four seconds of frame time after the
    /// last stateTimer start.
    /// </summary>
    public bool isGameOutReady() {
        if(resultState == ResultState.Finish) {
            return true;
        }
        return false;
    }

}
