/*
 * Drives one player's side of the in-game HUD: the profile with level, nickname and turn timer,
 * the row of held balls in 8-ball mode, the abacus of score chips and gold chips in cushion modes,
 * the money labels, the lucky gauge, and chat bubbles. Awake looks up every child widget by a name
 * suffixed with playerIndex; Start picks which sections show for the game mode; InitUserData fills
 * the first labels from the match's player info. After that, FixedUpdate polls ownerPlayer for
 * balls, cushion score and turn state, while Update advances queued chip and score effects and
 * animates the lucky gauge. Score changes reach the abacus through Show3CushionEffect, which moves
 * chips between chipList and chipOutList and queues timed tweens for Update to start. ownerPlayer
 * is assigned from outside after creation, and the per-frame work skips or returns until it is
 * set.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class PlayerUI : MonoBehaviour
{
    /// <summary>
    /// Assigned from outside; FixedUpdate and UpdateLuckyGauge do nothing while it is null, but
    /// several public methods and the turn and cover updates dereference it directly.
    /// </summary>
    public LordeTec.Player ownerPlayer { get; set; }

    /// <summary>
    /// Sizes objAbacusChip and localAbacusChipPos; FindGameObject looks for this many children
    /// named Abacus_Num{playerIndex}_1 upward, and CalcMissionScore loops over the same count.
    /// </summary>
    public const int MAX_3CUSHION_CHIP = 15;            // 한쿠션 3쿠션 기본칩 갯수
    public const int MAX_3CUSHION_GOLD_CHIP = 5;        // 한쿠션 3쿠션 금칩 갯수

    /// <summary>
    /// Appended to the child names searched in FindGameObject, and compared with 1 and 2 in Start
    /// and InitUserData to choose which match player's data fills this panel.
    /// </summary>
    [SerializeField]
    public int playerIndex;

    [SerializeField]
    public GameObject objChatUI;            // 채팅 내용에 대한 UI

    [SerializeField]
    public GameObject objChatMsg;           // 대화 말풍선

    /// <summary>
    /// Eight ball slots per panel: slots 0 to 6 hold the group balls, filled from slot 6 leftward,
    /// and slot 7 is kept for the 8 ball, whose background, cover and effect get separate handling.
    /// </summary>
    GameObject[] objBalls = new GameObject[8];
    GameObject[] objBgBalls = new GameObject[8];
    GameObject[] objCoverBalls = new GameObject[8];

    GameObject[] objAbacusChip = new GameObject[MAX_3CUSHION_CHIP];
    GameObject[] objGoldChip = new GameObject[MAX_3CUSHION_GOLD_CHIP];

    /// <summary>
    /// Parallel to objBalls; UpdateBallSprite changes the sprite name of the slot it turns on.
    /// </summary>
    UISprite[] compSprite = new UISprite[8];

    Color greenColor = new Color(0, 1.0f, 30.0f/255.0f, 1);
    Color redColor = new Color(233.0f/255.0f, 60.0f/255.0f, 106.0f/255.0f, 1);
    /// <summary>
    /// Grey tint given to the level mark and level label while this player's turn is off;
    /// UpdateTurnOffCoverSprite puts them back to white when the turn returns.
    /// </summary>
    Color coverColor = new Color(130.0f/255.0f, 130.0f/255.0f, 130.0f/255.0f, 1);
    Color turnOffColor = new Color(37.0f/255.0f, 45.0f/255.0f, 81.0f/255.0f, 1);

    bool onceInit = true;

    /// <summary>
    /// Ball count last drawn; UpdateBallSprite rebuilds the row only when the player's count
    /// differs, and UpdateTurnOffCoverSprite reads it to decide whether the 8-ball slot gets a
    /// cover.
    /// </summary>
    int currBallCount;

    GameObject objProfileRoot;
    GameObject objBallRoot;
    GameObject objAbacusRoot;
    GameObject objGoldChipRoot;
    GameObject obj3CushionAlarm;


    GameObject objTurnMarkCover;
    GameObject objLuckyGauge;

    GameObject objLegendCueAlarm;

    GameObject objNickname;
    GameObject objNicknameBg;
    GameObject objNicknameCover;
    GameObject objNicknameTurnGauge1;
    GameObject objNicknameTurnGauge2;
    GameObject objNicknameTurnGauge3;
    GameObject objNicknameTurnGauge4;
    GameObject objLevelMark;
    GameObject objBall8Effect;

    GameObject objMoneySet;

    UISprite compLuckyGaugeSprite;

    UISprite compLevelMarkSprite;
    UISprite compTurnGaugeSprite1;
    UISprite compTurnGaugeSprite2;
    UISprite compTurnGaugeSprite3;
    UISprite compTurnGaugeSprite4;
    UILabel compLvLabel;
    UILabel compNicknameLabel;
    UITexture compUserTexture;
    UILabel compWaveLabel;

    UILabel compScoreLabel;
    UILabel compUserMoneyLabel;
    UILabel compWinMoneyLabel;


    UISprite compWinMarkSprite;

    /// <summary>
    /// Chips still at their starting position, ordered from the highest array index down, so
    /// chipList[0] is always the next chip to move out when points are added.
    /// </summary>
    List< UnitChip > chipList = new List<UnitChip>();
    /// <summary>
    /// Chips already moved to the scored side, in the order they moved; the last entry is the first
    /// one returned when points are taken away.
    /// </summary>
    List< UnitChip > chipOutList = new List<UnitChip>();
    /// <summary>
    /// Pending effects waiting for their delay; Update starts each one when its currTime reaches
    /// delayTime and then drops it from the list.
    /// </summary>
    List< EffChip > chipEffList = new List<EffChip>();
    List< EffScore > scoreEffList = new List<EffScore>();

    /// <summary>
    /// Direction of the latest chip batch from Show3CushionEffect; OnChipMoveFinish snaps the chip
    /// and plays the landing effect only when the batch added points.
    /// </summary>
    bool chipMovePlusScore = true;

    /// <summary>
    /// Authored local position of each abacus chip, captured in FindGameObject so ResetChipPosition
    /// can put every chip back before chips are laid out again.
    /// </summary>
    Vector3[] localAbacusChipPos = new Vector3[MAX_3CUSHION_CHIP];

    /// <summary>
    /// Last goal value read from MatchHelper.GetGoalScore; CalcMissionScore rebuilds the chips only
    /// when it changes, and the club race chip maths divides by it to count gold chips.
    /// </summary>
    int goalScore;
    int currCushionScore;

    /// <summary>
    /// Defaults only; InitConfigData overwrites all three from the match configuration during
    /// Awake.
    /// </summary>
    float configTurnMinTime = 30.0f;
    float configTurnMaxTime = 60.0f;
    float configTurnDiffTime = 30.0f;
    /// <summary>
    /// -1 marks a gauge not yet synced with the player; the first change seen in UpdateLuckyGauge
    /// then snaps to the player's value instead of animating from nothing.
    /// </summary>
    float currLuckyGauge = -1;
    float goalLuckyGauge = -1;

    /// <summary>
    /// Blink state of the turn timer: 0 is steady, 1 and 2 alternate which pair of gauge sprites
    /// shows.
    /// </summary>
    int timeWarningStep;

    ElapsedTimer timer = new ElapsedTimer();

    /// <summary>
    /// Lucky gauge fill animation in progress, or null when idle; only one runs at a time, as a new
    /// one can only begin on a frame where this has already been checked.
    /// </summary>
    EffLuckyGauge effGauge;

    /// <summary>
    /// Instance of the full-gauge effect, kept so that it is created once while the gauge is full
    /// and destroyed as soon as the gauge drops below the maximum.
    /// </summary>
    GameObject effLuckyFullGauge;

    GameObject effTest;

    /// <summary>
    /// Set in InitUserData (always false in club race); Update shows the 3-cushion alarm only while
    /// it is true and the match reports this player's 4-ball 3-cushion finish.
    /// </summary>
    bool mode4BallCushionEnd;
    Texture2D userPicture = null;
    /// <summary>
    /// Portrait loaded by the Init*CharImage methods and handed out by GetCharacterPicture; it
    /// stays null when no portrait could be resolved.
    /// </summary>
    Texture2D charPicture = null;

    /// <summary>
    /// One abacus chip with its resting position; chipID is renumbered so that chipList[0] has the
    /// largest ID and the last entry has ID 1.
    /// </summary>
    private class UnitChip
    {
        public GameObject objChip;
        public int chipID;
        public Vector3 oriPos;
    }

    /// <summary>
    /// One queued chip move: after delayTime seconds Update aims the chip's TweenPosition at the
    /// scored position when plusScore is true, or back at oriPos when false.
    /// </summary>
    private class EffChip
    {
        public GameObject objChip;
        public Vector3 oriPos;
        public int chipID = 0;
        public float delayTime = 0;
        public float currTime = 0;
        public int currScore = 0;
        public bool plusScore = true;
        public bool showEffVisible = false;
    }

    private class EffScore
    {
        public int addScore = 0;
        public GameObject objParent;
        public float delayTime = 0;
        public float currTime = 0;
    }

    /// <summary>
    /// Timing of one lucky gauge fill: addGauge is the gain per second, goalTime the length in
    /// seconds, and decTurnGaguge how much fill per second is drained from turn gauge sprites 1 and
    /// 3.
    /// </summary>
    private class EffLuckyGauge
    {
        public enum GaugePower { Small, Middle, Large };
        public GaugePower power = GaugePower.Small;

        public float currrTime = 0;
        public float goalTime = 0;
        public int addGauge = 0;
        public int goalGauge = 0;
        public float decTurnGaguge = 0;
    }

    /// <summary>
    /// FindGameObject has to run first, since BallHideAll uses the ball objects and the 8-ball
    /// effect it looks up, and InitConfigData only copies config values.
    /// </summary>
    void Awake()
    {
        FindGameObject(playerIndex);
        BallHideAll();

        InitConfigData();
    }

    /// <summary>
    /// Runs after Awake, once the match data singletons hold both players' info, so the right
    /// sections can be shown and the profile picture requested.
    /// </summary>
    void Start()
    {
        // 8-ball games and mission stages have no abacus or gold chips; the other modes build
        // their chips from the current goal score straight away.
        if (LordeTec.GlobalGameData.Instant.gameMode == LordeTec.GameMode.Mode8Ball || LordeTec.GlobalGameData.Instant.matchType == LordeTec.MatchType.MissionStage)
        {
            objAbacusRoot.SetActive(false);
            if (objGoldChipRoot != null)
            {
                objGoldChipRoot.SetActive(false);
            }
        }
        else
        {
            objBallRoot.SetActive(false);

            CalcMissionScore();
        }
        // Overrides the branches above for the ball row: it ends up visible only in 8-ball mode,
        // so a mission stage in another mode hides both the balls and the abacus.
        objBallRoot.SetActive(LordeTec.GlobalGameData.Instant.gameMode == LordeTec.GameMode.Mode8Ball);

        if (compWaveLabel != null)
        {
            compWaveLabel.gameObject.SetActive(LordeTec.GlobalGameData.Instant.matchType == LordeTec.MatchType.MissionStage);
        }

        InitUserData(playerIndex);

        LordeTec.MatchPlayerInfo player1 = MonoSingleton<LordeTec.NetData>.Instant.MatchPlayer1;
        LordeTec.MatchPlayerInfo player2 = MonoSingleton<LordeTec.NetData>.Instant.MatchPlayer2;

        // Slot 1 shows the local account's own picture when the match's first player is this
        // account or the match is an exercise match; slot 2 only when the second player is this
        // account; otherwise the other player's avatar and profile URL are used. Any other
        // playerIndex requests no picture.
        switch(playerIndex)
        {
        case 1: if(player1.serialID == MonoSingleton<LordeTec.NetData>.Instant.AccountProfile.account.serialID || LordeTec.MatchHelper.isExerciseMatch())  MonoSingleton<LordeTec.NetData>.Instant.GetMyMainPicture(compUserTexture);
            else    MonoSingleton<LordeTec.NetData>.Instant.GetOtherPricture(compUserTexture, player1.avatar, player1.profileURL);
            break;
        case 2: if(player2.serialID == MonoSingleton<LordeTec.NetData>.Instant.AccountProfile.account.serialID)        MonoSingleton<LordeTec.NetData>.Instant.GetMyMainPicture(compUserTexture);
            else    MonoSingleton<LordeTec.NetData>.Instant.GetOtherPricture(compUserTexture, player2.avatar, player2.profileURL);
            break;
        }
    }


    void Update()
    {
        float dt = Time.deltaTime;

        // 요술 효과들이 재생될 경우 실제로 칩이 이동
        for(int i=chipEffList.Count-1; i>=0; --i)
        {
            // The loop walks backwards so that RemoveAt(i) never shifts an entry that has not been
            // visited yet.
            chipEffList[i].currTime += dt;

            if(chipEffList[i].currTime >= chipEffList[i].delayTime)
            {
                TweenPosition tween = chipEffList[i].objChip.GetComponent<TweenPosition>();

                // The tween restarts from the chip's current position, so a chip stopped halfway
                // by an earlier move still travels smoothly to its new target.
                tween.ResetToBeginning();
                tween.enabled = true;

                tween.from = chipEffList[i].objChip.transform.localPosition;
                if (chipEffList[i].plusScore == true)
                {
                    // Only x is recomputed; y and z keep the tween's previous target, so chips
                    // slide along their row.
                    tween.to = new Vector3(CalcChipMovePosition(chipEffList[i].chipID), (tween.to).y, (tween.to).z);
                }
                else
                {
                    tween.to = chipEffList[i].oriPos;
                }

                if(chipEffList[i].showEffVisible == true)
                {
                    Create3CushionChipEffect(chipEffList[i].objChip, "InGame_3cushion_chip_tail_fx.prefab", Vector3.one);
                }

                // The entry only schedules the tween; once started, the tween moves the chip by
                // itself.
                chipEffList.RemoveAt(i);
            }
        }

        // 요술 효과들이 재생될 경우 효과 출력
        for(int i=scoreEffList.Count-1; i>=0; --i)
        {
            scoreEffList[i].currTime += dt;

            if(scoreEffList[i].currTime >= scoreEffList[i].delayTime)
            {
                Create3CushionScoreEffect(scoreEffList[i].objParent, "InGame_score_1_fx.prefab", scoreEffList[i].addScore);

                scoreEffList.RemoveAt(i);
            }
        }

        // Called every frame but returns at once unless the match goal score has changed.
        CalcMissionScore();

        // activeSelf is tested first so the alarm is switched on only once; obj3CushionAlarm must
        // exist in 4-ball mode, as it is dereferenced before the match check.
        if(LordeTec.GlobalGameData.Instant.gameMode == LordeTec.GameMode.Mode4Ball &&
           mode4BallCushionEnd && ownerPlayer != null && obj3CushionAlarm.activeSelf == false &&
           LordeTec.MatchHelper.isMode4Ball3CushionFinish(ownerPlayer.arrayIndex) == true)
        {
            obj3CushionAlarm.SetActive(true);
        }

        UpdateLuckyGauge(dt);
    }

    /// <summary>
    /// Timed by the fixed step, so the 0.4 second blink of the turn timer counts in physics steps
    /// rather than rendered frames.
    /// </summary>
    void FixedUpdate()
    {
        if(ownerPlayer == null)     return;

        float dt = Time.fixedDeltaTime;

        if(LordeTec.GlobalGameData.Instant.gameMode == LordeTec.GameMode.Mode8Ball)
        {
            UpdateBallSprite(dt);
        }
        else
        {
            Update3CushionMode(dt);
        }

        UpdateTurnMarkSprite(dt);
        UpdateTurnOffCoverSprite(dt);
    }

    /////////////////////////////////////////////////////////////////////////
    //////        한/스리쿠션 모델 UI
    void UpdateBallSprite(float fElapsed)
    {
        // Example: HaveBalls [3, 5, 12] fills slot 6 with "UI_BALL_12", slot 5 with "UI_BALL_05"
        // and slot 4 with "UI_BALL_03", so the last held ball sits at the right end of the row.
        int haveBalls = ownerPlayer.HaveBalls.Count;
        if (currBallCount != haveBalls)
        {
            BallHideAll();
            for (int i = 0; i < haveBalls; ++i)
            {
                int ballNumber = ownerPlayer.HaveBalls[haveBalls - 1 - i];

                objBalls[6 - i].SetActive(true);
                // Numbers below 10 get a leading zero to match the sprite names, such as
                // "UI_BALL_07".
                if (ballNumber < 10)
                {
                    compSprite[6 - i].spriteName = "UI_BALL_0" + ballNumber;
                }
                else
                {
                    compSprite[6 - i].spriteName = "UI_BALL_" + ballNumber;
                }
            }

            currBallCount = haveBalls;
        }

        // 브레이크샷 이후 공 한번도 못맞춘 상황 무시
        if (LordeTec.MatchHelper.isBreakCueBall() == false)
        {
            // With no group balls left, the 8 ball is shown only when a ball group has been
            // assigned and the player holds the 8 ball.
            if(currBallCount == 0)
            {
                if(ownerPlayer.CurrPlayBallType != LordeTec.PlayBallType.None && ownerPlayer.Have8Ball == true)
                {
                    Show8Ball(true);
                }
                else
                {
                    Show8Ball(false);
                }
            }
        }
    }

    void Update3CushionMode(float fElapsed)
    {
        // The label is rewritten only when the score changes, so a steady score costs one
        // comparison per step.
        if(ownerPlayer != null && currCushionScore != ownerPlayer.CushionScore)
        {
            currCushionScore = ownerPlayer.CushionScore;
            compScoreLabel.text = string.Format("{0}점", currCushionScore);
        }
    }

    /////////////////////////////////////////////////////////////////////////
    void UpdateTurnMarkSprite(float fElapsed)
    {
        // While the player is shooting, the timer gauges show the share of turn time left; when
        // the turn is off, the cover is shown and all four gauges are hidden.
        if(ownerPlayer.CurrPlayTurn == LordeTec.PlayTurn.TurnOn ||
           ownerPlayer.CurrPlayTurn == LordeTec.PlayTurn.TurnShot)          // 플레이어가 턴을 진행하고 있음
        {
            objLuckyGauge.SetActive(true);
            objTurnMarkCover.SetActive(false);

            float maxPlayTurnTime = ownerPlayer.PlayTurnTime;
            float currPlayTurnTime = ownerPlayer.CurrPlayTurnTime;

            float leftTurnTime = maxPlayTurnTime - currPlayTurnTime;
            float fillAmount = 1.0f;

            float showWarningRate = 0.4f;        // 턴 남은 시간이 40% 남았을 경우부터 점멸을 한다.

            // Example: PlayTurnTime 30 and CurrPlayTurnTime 21 give 9 / 30 = 0.3, below the 0.4
            // threshold, so blinking starts.
            fillAmount = leftTurnTime / maxPlayTurnTime;

            // The gauges are written only while the shot is awaited (or a replay has not yet
            // started playing); after that they keep their last value so UpdateLuckyGauge can
            // drain sprites 1 and 3.
            bool updateGauge = false;
            if (LordeTec.MatchHelper.isVideoReplay() == true)
            {
                VideoReplay replayInstant = LordeTec.MatchHelper.GetVideoReplay();
                if (replayInstant.GetReplayState() < LordeTec.ReplayState.Running)
                {
                    updateGauge = true;
                }
            }
            else
            {
                if (LordeTec.MatchHelper.GetMatchState() == LordeTec.MatchState.ShotWait)
                {
                    updateGauge = true;
                }
            }

            if (updateGauge == true)
            {
                compTurnGaugeSprite1.fillAmount = fillAmount;
                compTurnGaugeSprite2.fillAmount = fillAmount;
                compTurnGaugeSprite3.fillAmount = fillAmount;
                compTurnGaugeSprite4.fillAmount = fillAmount;
            }

            // UI 초기화
            if (fillAmount >= showWarningRate)
            {
                // Resets blinking whenever the remaining share is back above the threshold, for
                // example when a new turn starts with a full timer.
                timeWarningStep = 0;
            }

            float alarmTimer = 0.4f;
            // Step 0 shows gauges 1 and 2 and arms the 0.4 second timer once time runs low; steps
            // 1 and 2 then swap between pairs 1-2 and 3-4 each time the timer ends.
            switch(timeWarningStep)
            {
            case 0:
                objNicknameTurnGauge1.SetActive(true);
                objNicknameTurnGauge2.SetActive(true);

                objNicknameTurnGauge3.SetActive(false);
                objNicknameTurnGauge4.SetActive(false);

                if(fillAmount < showWarningRate)
                {
                    timer.StartTimer(alarmTimer);
                    timeWarningStep = 1;
                }
                break;

            case 1:
                objNicknameTurnGauge1.SetActive(true);
                objNicknameTurnGauge2.SetActive(true);

                objNicknameTurnGauge3.SetActive(false);
                objNicknameTurnGauge4.SetActive(false);

                timer.UpdateFrame(fElapsed);
                if (timer.isFinish() == true)
                {
                    timer.StartTimer(alarmTimer);
                    timeWarningStep = 2;
                }
                break;

            case 2:
                objNicknameTurnGauge1.SetActive(false);
                objNicknameTurnGauge2.SetActive(false);

                objNicknameTurnGauge3.SetActive(true);
                objNicknameTurnGauge4.SetActive(true);

                timer.UpdateFrame(fElapsed);
                if (timer.isFinish() == true)
                {
                    timer.StartTimer(alarmTimer);
                    timeWarningStep = 1;
                }
                break;
            }
        }
        else
        {
            // The lucky gauge stays visible even off-turn; only the turn timer is hidden.
            objLuckyGauge.SetActive(true);
            objTurnMarkCover.SetActive(true);

            objNicknameTurnGauge1.SetActive(false);
            objNicknameTurnGauge2.SetActive(false);

            objNicknameTurnGauge3.SetActive(false);
            objNicknameTurnGauge4.SetActive(false);
        }
    }

    /// <summary>
    /// While the turn is off, slots 0 to 6 are covered every step, but slot 7 only when a group is
    /// assigned and no group balls remain, the case in which the 8 ball is on show.
    /// </summary>
    void UpdateTurnOffCoverSprite(float fElapsed)
    {
        // 게임 커버
        bool activeCover = false;
        if(ownerPlayer.CurrPlayTurn == LordeTec.PlayTurn.TurnOff)     // 턴 비활성화시 Cover활성화
        {
            activeCover = true;
        }
        for(int i=0; i<8; ++i)
        {
            if(activeCover == true)
            {
                if(i == 7)
                {
                    if(ownerPlayer.CurrPlayBallType != LordeTec.PlayBallType.None && currBallCount == 0)
                    {
                        objCoverBalls[i].SetActive(true);
                    }
                    else
                    {
                        objCoverBalls[i].SetActive(false);
                    }
                }
                else
                {
                    objCoverBalls[i].SetActive(true);
                }
            }
            else
            {
                objCoverBalls[i].SetActive(false);
            }
        }

        // The nickname background is active in both cases; only its cover and the tint of the
        // level widgets change.
        if(activeCover == true)         // 비활성화
        {
            objNicknameBg.SetActive(true);
            objNicknameCover.SetActive(true);
            compLevelMarkSprite.color = coverColor;

            compLvLabel.color = coverColor;
        }
        else
        {
            objNicknameBg.SetActive(true);
            objNicknameCover.SetActive(false);
            compLevelMarkSprite.color = Color.white;

            compLvLabel.color = Color.white;
        }
    }
    /////////////////////////////////////////////////////////////////////////
    void UpdateLuckyGauge(float fElapsed)
    {
        if(ownerPlayer == null)     return;

        // Tutorial, exercise and mission stage matches leave the lucky gauge untouched.
        if(LordeTec.MatchHelper.isTutorialMode() == true ||
           LordeTec.MatchHelper.isExerciseMatch() == true ||
           LordeTec.MatchHelper.isMissionStage() == true)
        {
            return;
        }

        // 럭키게이지가 가득차면 이펙트를 출력
        if (currLuckyGauge >= UIDefine.MaxLuckyGauge)
        {
            // Created once on reaching the maximum, 450 units to the player's side of the profile
            // and ten queue steps below its top renderer.
            if (effLuckyFullGauge == null)
            {
                if (ownerPlayer.arrayIndex == 0)
                {
                    effLuckyFullGauge = CreateLuckyGaugeEffect(objProfileRoot, "UIFX_Lucky_full_gauge.prefab", new Vector3(-450.0f, 0, 0), -10);
                }
                else
                {
                    effLuckyFullGauge = CreateLuckyGaugeEffect(objProfileRoot, "UIFX_Lucky_full_gauge.prefab", new Vector3(450.0f, 0, 0), -10);
                }
            }
        }
        else
        {
            if (effLuckyFullGauge != null)
            {
                Destroy(effLuckyFullGauge);

                effLuckyFullGauge = null;
            }
        }

        // 럭키게이지 젯지 갱신
        if(effGauge != null)
        {
            effGauge.currrTime += fElapsed;
 
            // When the fill ends, the displayed value snaps to the goal, so any rounding in
            // addGauge cannot leave the bar short; turn gauge sprites 1 and 3 are cleared and the
            // cue alarm hidden.
            if(effGauge.currrTime >= effGauge.goalTime)         // 연출이 마무리 됨
            {
                currLuckyGauge = goalLuckyGauge;
                compTurnGaugeSprite1.fillAmount = 0;
                compTurnGaugeSprite3.fillAmount = 0;

                compLuckyGaugeSprite.fillAmount = currLuckyGauge / UIDefine.MaxLuckyGauge;

                objLegendCueAlarm.SetActive(false);

                effGauge = null;
            }
            else                                                // 연출 실행중
            {
                // 액션에 대한 갱신 (아직 마무리 되지 않았을 경우만)
                currLuckyGauge += effGauge.addGauge * fElapsed;

                compLuckyGaugeSprite.fillAmount = currLuckyGauge / UIDefine.MaxLuckyGauge;

                // The turn gauge drains only once the shot is under way (or a replay is playing),
                // so it empties in step with the gauge filling.
                bool decTurnGauge = false;

                // 리플레이 하는 상황
                if(LordeTec.MatchHelper.isVideoReplay() == true)
                {
                    VideoReplay replayInstant = LordeTec.MatchHelper.GetVideoReplay();
                    if (replayInstant.GetReplayState() >= LordeTec.ReplayState.Running)
                    {
                        decTurnGauge = true;
                    }
                }
                // 선수의 상태 체크
                else if (LordeTec.MatchHelper.GetMatchState() != LordeTec.MatchState.ShotWait)
                {
                    decTurnGauge = true;
                }

                if(decTurnGauge == true)
                {
                    float decTurn = effGauge.decTurnGaguge * fElapsed;
                    compTurnGaugeSprite1.fillAmount -= decTurn;
                    compTurnGaugeSprite3.fillAmount -= decTurn;

                    // 턴 게이지가 0보다 작아지는 순간에 턴이 완전히 끝났으니 갱신 상태는 종료를 해준다. (현재 표시되는 턴 게이지 색상이 일치하지 않는 경우가 발생하지 않도록 함)
                    if(compTurnGaugeSprite1.fillAmount < 0)
                    {
                        compTurnGaugeSprite1.fillAmount = 0;
                        compTurnGaugeSprite3.fillAmount = 0;
                    }
                }
            }
        }

        // A value of 0 from the player clears the bar at once and skips the change check below.
        if(ownerPlayer.luckyGauge == 0)      // 강제로 게이지를 0으로 대입하면 즉시 0으로
        {
            currLuckyGauge = 0;
            goalLuckyGauge = 0;
            compLuckyGaugeSprite.fillAmount = 0;

            return;
        }

        // 갱신이 없을 경우 리턴
        if(goalLuckyGauge == ownerPlayer.luckyGauge) return;

        //    최초 변경값이 -1일 경우 강제로 변경
        if(currLuckyGauge < 0 || ownerPlayer.luckyGauge < goalLuckyGauge)
        {
            currLuckyGauge = ownerPlayer.luckyGauge;
            goalLuckyGauge = ownerPlayer.luckyGauge;

            compLuckyGaugeSprite.fillAmount = currLuckyGauge / UIDefine.MaxLuckyGauge;

            return;
        }

        // goalLuckyGauge is truncated to int before subtracting; diffPercent is the rise as a
        // share of UIDefine.MaxLuckyGauge, used to pick the size of the effect.
        int diffGuage = ownerPlayer.luckyGauge - (int)goalLuckyGauge;
        float diffPercent = (float)((float)diffGuage / (float)UIDefine.MaxLuckyGauge) * 100.0f; // 몇프로가 변경되었는지를 %로 표시

        string prefabName = "UIFX_Gauge_Gather_1P_S.prefab";

        effGauge = new EffLuckyGauge();
        effGauge.currrTime = 0.0f;
        effGauge.goalGauge = ownerPlayer.luckyGauge;

        // Small rises (under 5%) take 0.5 seconds, so the per-second rate is twice the difference.
        if(diffPercent < 5.0f)
        {
            effGauge.power = EffLuckyGauge.GaugePower.Small;
            effGauge.goalTime = 0.5f;
            effGauge.addGauge = diffGuage * 2;          // 0.5초에 대한 양으로 변경시킨다.
            effGauge.decTurnGaguge *= 2.0f;

            if(ownerPlayer.arrayIndex == 0)  prefabName = "UIFX_Gauge_Gather_1P_S.prefab";
            else    prefabName = "UIFX_Gauge_Gather_2P_S.prefab";
        }
        else if(diffPercent < 10.0f)
        {
            // Middle rises (5% to under 10%) take 1 second; the turn gauge drain rate equals what
            // gauge 2 shows, so sprites 1 and 3 empty over the animation.
            effGauge.power = EffLuckyGauge.GaugePower.Middle;
            effGauge.goalTime = 1.0f;
            effGauge.addGauge = diffGuage;
            effGauge.decTurnGaguge = compTurnGaugeSprite2.fillAmount;

            if(ownerPlayer.arrayIndex == 0)  prefabName = "UIFX_Gauge_Gather_1P_M.prefab";
            else    prefabName = "UIFX_Gauge_Gather_2P_M.prefab";
        }
        else
        {
            effGauge.power = EffLuckyGauge.GaugePower.Large;
            effGauge.goalTime = 2.0f;
            // Integer division can lose half a unit per second on odd differences, but the finish
            // step snaps to goalLuckyGauge anyway.
            effGauge.addGauge = diffGuage / 2;          // 2초에 대한 양으로 변경시킨다.
            effGauge.decTurnGaguge = compTurnGaugeSprite2.fillAmount / 2.0f;

            if(ownerPlayer.arrayIndex == 0)  prefabName = "UIFX_Gauge_Gather_1P_L.prefab";
            else    prefabName = "UIFX_Gauge_Gather_2P_L.prefab";
        }

        // Set before the effect is created so the next frame's check sees no change and does not
        // start a second fill.
        goalLuckyGauge = ownerPlayer.luckyGauge;

        if (ownerPlayer.arrayIndex == 0)
        {
            // The gather effect goes on the nickname, 75 units to the player's side and ten queue
            // steps above its top renderer.
            CreateLuckyGaugeEffect(objNickname, prefabName, new Vector3(-75, 0, 0), 10);
        }
        else
        {
            CreateLuckyGaugeEffect(objNickname, prefabName, new Vector3(75, 0, 0), 10);
        }

        bool isCurrentLegendCue = LordeTec.MatchHelper.isCurrentLegendCue();
        bool isMythologyCue = LordeTec.MatchHelper.isCurrentMythologyCue();

        // While a legend or mythology cue is active, each fill also shows a localized alarm; the
        // finish step hides it again.
        if (isCurrentLegendCue == true || isMythologyCue == true)
        {
            UILabel compAlarmTxt = objLegendCueAlarm.transform.Find("Alarm").GetComponent<UILabel>();

            if (isCurrentLegendCue == true)
            {
                compAlarmTxt.text = Localization.Get("22010070");
            }
            else
            {
                compAlarmTxt.text = Localization.Get("22090030");
            }

            objLegendCueAlarm.SetActive(true);
        }
    }

    /////////////////////////////////////////////////////////////////////////
    void CalcMissionScore()
    {
        // The chips shown equal the goal modulo 16: a goal of 10 shows chips 0 to 9 and hides 10
        // to 14, while 15 shows all 15.
        int currScore = LordeTec.MatchHelper.GetGoalScore();

        if (goalScore == currScore) return;

        int goalScore_TEMP = currScore % 16;
        for (int i = 0; i < MAX_3CUSHION_CHIP; ++i)
        {
            if (i >= goalScore_TEMP)
            {
                objAbacusChip[i].SetActive(false);
            }
            else
            {
                objAbacusChip[i].SetActive(true);
            }
        }

        goalScore = currScore;

        // Active chips are appended from the highest index down, then renumbered so that with
        // three chips chipList holds chips 2, 1, 0 with IDs 3, 2, 1.
        for (int i = MAX_3CUSHION_CHIP-1; i >= 0; --i)
        {
            if(objAbacusChip[i].activeSelf == true)
            {
                UnitChip unitChip = new UnitChip();

                unitChip.objChip = objAbacusChip[i];

                TweenPosition tween = objAbacusChip[i].GetComponent<TweenPosition>();
                unitChip.oriPos = objAbacusChip[i].transform.localPosition;

                chipList.Add(unitChip);
            }

            for(int j=0; j<chipList.Count; ++j)
            {
                chipList[j].chipID = chipList.Count - j;
            }
        }
    }

    /// <summary>
    /// Puts every chip back at its authored position and rebuilds chipList from the active chips
    /// with the same ordering and IDs as CalcMissionScore, leaving chipOutList empty.
    /// </summary>
    void ResetChipPosition()
    {
        chipList.Clear();
        chipOutList.Clear();

        for (int i = MAX_3CUSHION_CHIP-1; i >= 0; --i)
        {
            objAbacusChip[i].transform.localPosition = localAbacusChipPos[i];

            if(objAbacusChip[i].activeSelf == true)
            {
                UnitChip unitChip = new UnitChip();

                unitChip.objChip = objAbacusChip[i];

                unitChip.oriPos = objAbacusChip[i].transform.localPosition;

                chipList.Add(unitChip);
            }

            for(int j=0; j<chipList.Count; ++j)
            {
                chipList[j].chipID = chipList.Count - j;
            }
        }
    }

    /// <summary>
    /// Gives the x a chip moves to: player 0 starts at -54 and steps left, the other side starts at
    /// 60 and steps right, 12 units per chip. Example with goalScore 10 on player 0: chip ID 10
    /// goes to -54 and ID 1 to -54 - 9 * 12 = -162.
    /// </summary>
    float CalcChipMovePosition(int chipCount, int addClubRaceDivScore)
    {
        float calcPos = -54;
        float chipSize = 12.0f;

        // Without an owner or a goal, every chip goes to -54 whichever side it is on, and the
        // division below is skipped.
        if(ownerPlayer == null || goalScore == 0)
        {
            return calcPos;
        }
        
        float dirFlag = -1;
        if(ownerPlayer.arrayIndex > 0)
        {
            calcPos = 60;
            dirFlag = 1.0f;
        }

        // In club race, completed rounds shift the chips along by one chip width per gold chip;
        // addClubRaceDivScore adjusts that count, and Show3CushionEffect passes -1 when a round
        // has just been completed.
        if (LordeTec.MatchHelper.isClubRaceMatch() == true)
        {
            int divPoint = ownerPlayer.CushionScore / goalScore;
            divPoint += addClubRaceDivScore;    // 클럽대전은 동점처리후에 바로 금칩을 제시하면 겹치는 것처럼 보인다.

            calcPos += (divPoint * chipSize) * dirFlag;      // 금칩에 대한 조정
        }

        calcPos += ((float)goalScore - chipCount) * chipSize * dirFlag;

        return calcPos;
    }

    float CalcChipMovePosition(int chipCount)
    {
        // The plain form adds no gold chip offset beyond what the player's score implies.
        return CalcChipMovePosition(chipCount, 0);
    }

    void Create3CushionChipEffect(GameObject objChip, string prefabName, Vector3 scale)
    {
        // The effect draws one queue step above the chip's top renderer; when none is found, a
        // fixed per-side base is used so the two panels' effects do not share a queue.
        int currRenderQueue = GlobalUtility.FindAllTopRendererQueueTransform(objChip.transform);
        if (currRenderQueue < 0)
        {
            if(ownerPlayer.arrayIndex == 0)     currRenderQueue = 5350;
            else    currRenderQueue = 6350;
        }
        else
        {
            currRenderQueue += 1;
        }

        string path = "FX/Particles/" + prefabName;
        GameObject obj = AssetObject.CreateGameObject(path);
        if (obj == null)
        {
            return;
        }

        // Setting transform.parent keeps the world scale, so the prefab's local scale is saved and
        // restored to keep its authored size under the chip.
        Vector3 scl=obj.transform.localScale;

        obj.transform.parent = objChip.transform;
        obj.transform.localPosition = new Vector3(0, 5.0f, 0);
        obj.transform.localScale = scl;

        List<Renderer> rendererList= new List<Renderer>();
        GlobalUtility.FindAllRendererTransform(obj.transform, rendererList);

        // In Unity, reading renderer.material gives each renderer its own material copy, so
        // setting the queue does not touch the shared prefab material.
        foreach (Renderer renderer in rendererList)
        {
            if(renderer.material != null)
            {
                renderer.material.renderQueue = currRenderQueue;
            }
        }
    }

    /// <summary>
    /// Spawns a score pop under the score label, drawn one depth above it: positive values read
    /// "+3", while zero or negative values are written as is with a red gradient.
    /// </summary>
    void Create3CushionScoreEffect(GameObject objScore, string prefabName, int score)
    {
        UIWidget parentWidget = objScore.GetComponent<UIWidget>();

        string path = "GUI/UI_InGame/" + prefabName;
        GameObject obj = AssetObject.CreateGameObject(path);
        if (obj == null)
        {
            return;
        }

        UIWidget widget = obj.GetComponent<UIWidget>();
        widget.depth = parentWidget.depth + 1;

        UILabel label = obj.GetComponent<UILabel>();
        if(score > 0)
        {
            label.text = string.Format("+{0}", score);
        }
        else
        {
            label.text = string.Format("{0}", score);
            label.gradientTop = new Color(1.0f, 0.3f, 0.3f);
            label.gradientBottom = new Color(1.0f, 0.0f, 0.0f);
        }
        

        obj.transform.parent = objScore.transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Spawns a card effect under objParent at pos, with every renderer's queue set to the parent's
    /// top queue plus renderQueueOffset; returns the instance, or null when the prefab cannot be
    /// loaded.
    /// </summary>
    GameObject CreateLuckyGaugeEffect(GameObject objParent, string prefabName, Vector3 pos, int renderQueueOffset)
    {
        int currRenderQueue = GlobalUtility.FindAllTopRendererQueueTransform(objParent.transform);
        currRenderQueue += renderQueueOffset;

        string path = "FX/Card_FX/" + prefabName;
        GameObject obj = AssetObject.CreateGameObject(path);
        if (obj == null)
        {
            return null;
        }

        Vector3 scl=obj.transform.localScale;

        obj.transform.parent = objParent.transform;
        obj.transform.localPosition = pos;
        // Unlike the chip effect, local scale is forced to 1, so the effect takes on the parent's
        // scale.
        obj.transform.localScale = new Vector3(1, 1, 1);

        List<Renderer> rendererList = new List<Renderer>();
        GlobalUtility.FindAllRendererTransform(obj.transform, rendererList);

        foreach (Renderer renderer in rendererList)
        {
            if (renderer.material == null)  continue;
            renderer.material.renderQueue = currRenderQueue;
        }

        return obj;
    }

    /////////////////////////////////////////////////////////////////////////
    void InitConfigData()
    {
        // Example: a minimum of 30 and a maximum of 60 seconds leave configTurnDiffTime at 30.
        configTurnMinTime = LordeTec.PAM.Instant.GetTurn_MinTime();
        configTurnMaxTime = LordeTec.PAM.Instant.GetTurn_MaxTime();

        configTurnDiffTime = configTurnMaxTime - configTurnMinTime;
    }

    /////////////////////////////////////////////////////////////////////////

    // 게임오브젝트를 playerIndex 선수에 대한 UI를 등록한다
    void FindGameObject(int playerIndex)
    {
        string name = "Profile";
        Transform profileRoot = transform.FindChild(name);
        objProfileRoot = profileRoot.gameObject;

        name = "ProfileUser" + playerIndex;
        Transform profileTr = profileRoot.FindChild(name);
        if (profileTr != null)
        {
            compUserTexture = profileTr.GetComponent<UITexture>();
        }

        name = "TurnOffImage" + playerIndex;
        Transform coverTr = profileRoot.FindChild(name);
        if (coverTr != null)
        {
            objTurnMarkCover = coverTr.gameObject;
            objTurnMarkCover.SetActive(false);
        }

        name = "LuckyGauge" + playerIndex;
        Transform luckyTr = profileRoot.FindChild(name);
        if(luckyTr != null)
        {
            objLuckyGauge = luckyTr.gameObject;
            compLuckyGaugeSprite = luckyTr.gameObject.GetComponent<UISprite>();
            objLuckyGauge.SetActive(false);
        }

        name = "LevelMark";
        Transform levelMarkTr = profileRoot.FindChild(name);
        if (levelMarkTr != null)
        {
            objLevelMark = levelMarkTr.gameObject;
            compLevelMarkSprite = objLevelMark.GetComponent<UISprite>();
        }
        name = "LevelText";
        Transform lvTr = profileRoot.FindChild(name);
        if (lvTr != null)
        {
            compLvLabel = lvTr.gameObject.GetComponent<UILabel>();
        }

        // Ball children are named Ball{p}_1 to Ball{p}_8, with "(Bg)" and "(Cover)" variants and
        // an "(Effect)" child for the 8th; the nickname lookup sits inside this branch, so without
        // Balls{p} the nickname widgets stay null.
        name = "Balls" + playerIndex;
        Transform ballsTr = transform.FindChild(name);
        if (ballsTr != null)
        {
            objBallRoot = ballsTr.gameObject;

            for (int i = 0; i < 8; ++i)
            {
                string endString = string.Format("{0}", i + 1);

                name = "Ball" + playerIndex.ToString() + "_" + endString;
                Transform ballTr = ballsTr.FindChild(name);
                if (ballTr != null)
                {
                    objBalls[i] = ballTr.gameObject;
                    compSprite[i] = ballTr.gameObject.GetComponent<UISprite>();
                }

                endString = string.Format("{0}", i + 1);

                name = "Ball" + playerIndex.ToString() + "_" + endString + "(Bg)";
                Transform ballBgTr = ballsTr.FindChild(name);
                if (ballBgTr != null)
                {
                    objBgBalls[i] = ballBgTr.gameObject;
                }

                endString = string.Format("{0}", i + 1);

                name = "Ball" + playerIndex.ToString() + "_" + endString + "(Cover)";
                Transform coverBallTr = ballsTr.FindChild(name);
                if (coverBallTr != null)
                {
                    objCoverBalls[i] = coverBallTr.gameObject;
                }

                // 8볼 이펙트
                if (i == 7)
                {
                    endString = string.Format("{0}", i + 1);

                    name = "Ball" + playerIndex.ToString() + "_" + endString + "(Effect)";
                    Transform effBall8Tr = ballsTr.FindChild(name);
                    if (effBall8Tr != null)
                    {
                        objBall8Effect = effBall8Tr.gameObject;
                    }
                }
            }

            // 닉네임 색상 변화
            name = "NickName";
            Transform nicknameTr = transform.FindChild(name);
            if (nicknameTr != null)
            {
                objNickname = nicknameTr.gameObject;

                name = "NicknameBg";
                Transform nicknameBgTr = nicknameTr.gameObject.transform.FindChild(name);
                if (nicknameBgTr != null)
                {
                    objNicknameBg = nicknameBgTr.gameObject;
                }

                name = "TimeGauge1";
                Transform turnGauge1 = nicknameTr.gameObject.transform.FindChild(name);
                if (turnGauge1 != null)
                {
                    objNicknameTurnGauge1 = turnGauge1.gameObject;
                    compTurnGaugeSprite1 = objNicknameTurnGauge1.GetComponent<UISprite>();
                }

                name = "TimeGauge2";
                Transform turnGauge2 = nicknameTr.gameObject.transform.FindChild(name);
                if (turnGauge2 != null)
                {
                    objNicknameTurnGauge2 = turnGauge2.gameObject;
                    compTurnGaugeSprite2 = objNicknameTurnGauge2.GetComponent<UISprite>();
                }

                name = "TimeGauge3";
                Transform turnGauge3 = nicknameTr.gameObject.transform.FindChild(name);
                if (turnGauge3 != null)
                {
                    objNicknameTurnGauge3 = turnGauge3.gameObject;
                    compTurnGaugeSprite3 = objNicknameTurnGauge3.GetComponent<UISprite>();
                }

                name = "TimeGauge4";
                Transform turnGauge4 = nicknameTr.gameObject.transform.FindChild(name);
                if (turnGauge4 != null)
                {
                    objNicknameTurnGauge4 = turnGauge4.gameObject;
                    compTurnGaugeSprite4 = objNicknameTurnGauge4.GetComponent<UISprite>();
                }

                name = "NicknameBg(Cover)";
                Transform nicknameCoverTr = nicknameTr.gameObject.transform.FindChild(name);
                if (nicknameCoverTr != null)
                {
                    objNicknameCover = nicknameCoverTr.gameObject;
                }

                name = "NicknameText";
                Transform nicknameTextTr = nicknameTr.gameObject.transform.FindChild(name);
                if (nicknameTextTr != null)
                {
                    compNicknameLabel = nicknameTextTr.gameObject.GetComponent<UILabel>();
                }

                name = "LegendCueLuckyAlarm";
                Transform legendCueAlarmTr = nicknameTr.gameObject.transform.FindChild(name);
                if (legendCueAlarmTr != null)
                {
                    objLegendCueAlarm = legendCueAlarmTr.gameObject;
                    objLegendCueAlarm.SetActive(false);
                }
            }
        }

        // 한쿠션 아바카스
        name = "Abacus" + playerIndex;
        Transform abacusRoot = transform.FindChild(name);
        if(abacusRoot != null)
        {
            objAbacusRoot = abacusRoot.gameObject;

            for(int i=0; i<MAX_3CUSHION_CHIP; ++i)
            {
                string endString = string.Format("{0}", i + 1);

                name = "Abacus_Num" + playerIndex + "_" + endString;
                Transform chipTr = abacusRoot.FindChild(name);
                if(chipTr != null)
                {
                    objAbacusChip[i] = chipTr.gameObject;
                    localAbacusChipPos[i] = chipTr.localPosition;
                }
            }

            //컴포넌트 찾기
            name = "ScoreLabel" + playerIndex;
            Transform scoreTr = abacusRoot.FindChild(name);
            if (scoreTr != null)
            {
                compScoreLabel = scoreTr.GetComponent<UILabel>();
            }

            name = "3CushionAlarm";
            Transform alarmTr = abacusRoot.FindChild(name);
            if(alarmTr != null)
            {
                obj3CushionAlarm = alarmTr.gameObject;
                obj3CushionAlarm.SetActive(false);
            }
        }

        name = "GoldChip"+playerIndex;
        Transform goldChipRoot = transform.FindChild(name);
        if(goldChipRoot != null)
        {
            objGoldChipRoot = goldChipRoot.gameObject;

            for(int i=0; i<MAX_3CUSHION_GOLD_CHIP; ++i)
            {
                string endString = string.Format("{0}", i + 1);

                name = "GoldChip_Num" + playerIndex + "_" + endString;
                Transform chipTr = goldChipRoot.FindChild(name);
                if(chipTr != null)
                {
                    objGoldChip[i] = chipTr.gameObject;
                    // Gold chips start hidden; Show3CushionEffect reveals one per completed round
                    // in club race.
                    objGoldChip[i].SetActive(false);
                }
            }
        }

        name = "MoneySet" + playerIndex;
        Transform moneyTr = transform.FindChild(name);
        if(moneyTr != null)
        {
            objMoneySet = moneyTr.gameObject;

            name = "UserMoney";
            Transform userMoneyTr = moneyTr.FindChild(name);
            compUserMoneyLabel = userMoneyTr.GetComponent<UILabel>();

            name = "WinMoney";
            Transform winMoneyTr = moneyTr.FindChild(name);
            compWinMoneyLabel = winMoneyTr.GetComponent<UILabel>();

            name = "WinMark";
            Transform winMarkTr = moneyTr.FindChild(name);
            compWinMarkSprite = winMarkTr.GetComponent<UISprite>();
        }

        name = "Wave";
        Transform waveTr = transform.FindChild(name);
        if(waveTr != null)
        {
            name = "WaveText";
            Transform waveTextTr = waveTr.gameObject.transform.FindChild(name);
            if(waveTextTr != null)
            {
                compWaveLabel = waveTextTr.gameObject.GetComponent<UILabel>();
            }
        }
    }

    /// <summary>
    /// 연습 모드에 대한 초기화값 설정
    /// </summary>
    void InitUserData(int initPlayerIndex)
    {
        // Fills the panel from the match's player info before ownerPlayer is used: exercise
        // matches only hide the money and stop; race and club race hide the money and stop for
        // slot 2; other modes hide it unless the match is 3-cushion with betting; replays stop
        // before the labels.
        if (LordeTec.MatchHelper.isInstantValid() == false)   return;

        if(LordeTec.MatchHelper.isExerciseMatch() == true)        // 연습 모드
        {
            objMoneySet.SetActive(false);

            return;
        }

        if (LordeTec.MatchHelper.isClubRaceMatch() == true)
        {
            mode4BallCushionEnd = false;
        }
        else
        {
            // Read once here; Update checks it every frame together with the match's finish state.
            mode4BallCushionEnd = LordeTec.MatchHelper.Is3CushionEnd();
        }
        if (LordeTec.MatchHelper.isRaceMatch() == true || LordeTec.MatchHelper.isClubRaceMatch() == true)
        {
            objMoneySet.SetActive(false);

            if(initPlayerIndex == 2)
            {
                return;
            }
        }
        else if (LordeTec.GlobalGameData.Instant.gameMode != LordeTec.GameMode.Mode3Cushion)
        {
            objMoneySet.SetActive(false);
        }
        else if(LordeTec.MatchHelper.Is3CushionBettingRule() == false)
        {
            objMoneySet.SetActive(false);
        }

        if(LordeTec.MatchHelper.isVideoOrGameReplay() == true)
        {
            return;
        }

        LordeTec.MatchPlayerInfo player1 = MonoSingleton<LordeTec.NetData>.Instant.MatchPlayer1;
        LordeTec.MatchPlayerInfo player2 = MonoSingleton<LordeTec.NetData>.Instant.MatchPlayer2;

        int grade = player1.grade;
        int lv = player1.lv;
        string nickName = player1.nickName;
        string profileURL = player1.profileURL;

        if (initPlayerIndex == 2)
        {
            grade = player2.grade;
            lv = player2.lv;
            nickName = player2.nickName;
            profileURL = player2.profileURL;
        }

        compLevelMarkSprite.spriteName = GeneralUtils.GradeSprite(grade);
        compLvLabel.text = string.Format("{0}", lv);
        compNicknameLabel.text = nickName;

        // Starts covered; UpdateTurnMarkSprite lifts the cover once ownerPlayer reports this
        // player's turn.
        objTurnMarkCover.SetActive(true);

        if(LordeTec.GlobalGameData.Instant.gameMode == LordeTec.GameMode.Mode3Cushion) // Mode3Cushion
        {
            // On a fresh 3-cushion match the money comes from the match info: player 1 starts at
            // "+ 0" and player 2 shows takeMyMoney with its sign. After a rejoin,
            // ChangeCushion3Money uses the player's running totals.
            if(MonoSingleton<LordeTec.NetData>.Instant.MatchRejoin == null)
            {
                if(initPlayerIndex == 1)
                {
                    compUserMoneyLabel.text = GeneralUtils.GetCoinText(player1.havingMoney);
                    compWinMoneyLabel.text = "+ " + "0";
                    compWinMarkSprite.spriteName = "ingame_arrow_levelup";
                }
                else
                {
                    compUserMoneyLabel.text = GeneralUtils.GetCoinText(player2.havingMoney);

                    if (player2.takeMyMoney >= 0)
                    {
                        compWinMoneyLabel.text = "+ " + string.Format("{0}", player2.takeMyMoney);
                    }
                    else
                    {
                        compWinMoneyLabel.text = "- " + string.Format("{0}", System.Math.Abs(player2.takeMyMoney));
                    }
                    
                    compWinMarkSprite.spriteName = "ingame_arrow_levelup";
                }
            }
            else
            {
                ChangeCushion3Money();
            }
        }

        // Shows "0점" before any score arrives, since Update3CushionMode only writes the label when
        // the score differs from currCushionScore.
        if (currCushionScore == 0)
        {
            compScoreLabel.text = string.Format("{0}점", 0);
        }

        onceInit = false;
    }

    /// <summary>
    /// Picks a portrait in three ways: replays rebuild it from the stored tableCharPortrait;
    /// observers use match player 1's first character; otherwise the account's first equipped
    /// character is looked up. The last two store the table index on the player so a replay can
    /// rebuild it.
    /// </summary>
    void InitMyCharImage()
    {
        if(LordeTec.MatchHelper.isVideoOrGameReplay() == true)
        {
            // 리플레이 할 경우는 인덱스를 가지고 생성
            if(ownerPlayer != null && ownerPlayer.tableCharPortrait != 0)
            {
                LordeTec.BS_CHAR_EVOLUTION charEvoluteInfo = LordeTec.TableUtil.CharEvolutionTable(ownerPlayer.tableCharPortrait);
                if(charEvoluteInfo != null)
                {
                    string charImagePath = "GUI/UI_Table/UI_Char/" + charEvoluteInfo.Portrait_Image + ".png";
                    charPicture = ScriptSingleton<AssetFiles>.Instant.LoadAsset(charImagePath) as Texture2D;
                }
            }
            
            return;
        }

        // 옵저버(관전자) 모드일 때는 플레이어 1명의 대표 캐릭터만 초상화를 표시해야 함.
        if (MonoSingleton<LordeTec.NetData>.Instant.isMyObserver() == true)
        {
            LordeTec.MatchPlayerInfo mp1 = MonoSingleton<LordeTec.NetData>.Instant.MatchPlayer1;
            if (mp1.charIndexList != null && 0 < mp1.charIndexList.Count)
            {
                LordeTec.BS_CHAR_EVOLUTION charEvoluteInfo = LordeTec.TableUtil.CharEvolutionTable(mp1.charIndexList[0], mp1.charGradeList[0]);
                if (charEvoluteInfo != null)
                {
                    string charImagePath = "GUI/UI_Table/UI_Char/" + charEvoluteInfo.Portrait_Image + ".png";
                    charPicture = ScriptSingleton<AssetFiles>.Instant.LoadAsset(charImagePath) as Texture2D;
                    ownerPlayer.tableCharPortrait = charEvoluteInfo.index;
                }
            }
            return;
        }

        {
            ProfileAccount userInfo = MonoSingleton<LordeTec.NetData>.Instant.AccountProfile.account;
            if (userInfo.equippedcharSerial != null)
            {
                var charInfoDic = MonoSingleton<LordeTec.NetData>.Instant.MyCharacterData;
                if (charInfoDic.ContainsKey(userInfo.equippedcharSerial[0]) == true)
                {
                    CharacterData charData = charInfoDic[userInfo.equippedcharSerial[0]];
                    if (charData != null)
                    {
                        LordeTec.BS_CHAR_EVOLUTION charEvoluteInfo = LordeTec.TableUtil.CharEvolutionTable(charData);
                        if (charEvoluteInfo != null)
                        {
                            string charImagePath = "GUI/UI_Table/UI_Char/" + charEvoluteInfo.Portrait_Image + ".png";
                            charPicture = ScriptSingleton<AssetFiles>.Instant.LoadAsset(charImagePath) as Texture2D;
                            ownerPlayer.tableCharPortrait = charEvoluteInfo.index;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Replays use the stored portrait index; otherwise match player 2's first listed character and
    /// grade pick the portrait, and its index is stored on the player.
    /// </summary>
    void InitMatchPlayerImage()
    {
        if (LordeTec.MatchHelper.isVideoOrGameReplay() == true)
        {
            // 리플레이 할 경우는 인덱스를 가지고 생성
            if (ownerPlayer != null && ownerPlayer.tableCharPortrait != 0)
            {
                LordeTec.BS_CHAR_EVOLUTION charEvoluteInfo = LordeTec.TableUtil.CharEvolutionTable(ownerPlayer.tableCharPortrait);
                if (charEvoluteInfo != null)
                {
                    string charImagePath = "GUI/UI_Table/UI_Char/" + charEvoluteInfo.Portrait_Image + ".png";
                    charPicture = ScriptSingleton<AssetFiles>.Instant.LoadAsset(charImagePath) as Texture2D;
                }
            }

            return;
        }

        // 2인2조 모드의 캐릭터를 표시해야 함.
        {
            LordeTec.MatchPlayerInfo mp2 = MonoSingleton<LordeTec.NetData>.Instant.MatchPlayer2;
            if (mp2.charIndexList != null && 0 < mp2.charIndexList.Count)
            {
                LordeTec.BS_CHAR_EVOLUTION charEvoluteInfo = LordeTec.TableUtil.CharEvolutionTable(mp2.charIndexList[0], mp2.charGradeList[0]);
                if (charEvoluteInfo != null)
                {
                    string charImagePath = "GUI/UI_Table/UI_Char/" + charEvoluteInfo.Portrait_Image + ".png";
                    charPicture = ScriptSingleton<AssetFiles>.Instant.LoadAsset(charImagePath) as Texture2D;
                    ownerPlayer.tableCharPortrait = charEvoluteInfo.index;
                }
            }
        }
    }

    /// <summary>
    /// Race, club race, mission and exercise matches use the local account's character for any
    /// slot; elsewhere slot 0 is the local user and the other slot is the opponent taken from match
    /// player 2.
    /// </summary>
    void InitUserCharImage()
    {
        if (ownerPlayer == null) return;

        if (LordeTec.MatchHelper.isRaceMatch() == true || LordeTec.MatchHelper.isClubRaceMatch() == true || LordeTec.MatchHelper.isMissionStage() == true || LordeTec.MatchHelper.isExerciseMatch() == true)
        {
            InitMyCharImage();
        }
        else if (ownerPlayer.arrayIndex == 0)
        {
            InitMyCharImage();
        }
        else
        {
            InitMatchPlayerImage();
        }
    }

    /// <summary>
    /// Clears the four stats and sums the passive values of every equipped character; several
    /// characters with the same skill add up. Skill 106 instead sets the foul guard with
    /// Passive_Rate * 100 / 1000, so a rate of 250 gives 25. Skills not listed are ignored.
    /// </summary>
    void InitMyCharSkillStat()
    {
        // 개인전/클럽전(팀전)만 스킬 스탯 반영이 됨.
        if (LordeTec.MatchHelper.isVideoOrGameReplay() == true)
        {
            return;
        }

        // 캐릭터 스킬에 따른 적용 수치 초기화
        LordeTec.PlayerCharStat charStat = ownerPlayer.CharStat;
        charStat.stat_power = 0;
        charStat.stat_spin = 0;
        charStat.stat_aim = 0;
        charStat.stat_time = 0;

        ProfileAccount userInfo = MonoSingleton<LordeTec.NetData>.Instant.AccountProfile.account;
        if (userInfo.equippedcharSerial != null)
        {
            // 대표 캐릭터 3종에 대해서 캐릭터 스킬이 반영됨.
            for (int i = 0; i < userInfo.equippedcharSerial.Count; ++i)
            {
                var charInfoDic = MonoSingleton<LordeTec.NetData>.Instant.MyCharacterData;
                if (charInfoDic.ContainsKey(userInfo.equippedcharSerial[i]) == false)
                    continue;
                CharacterData charData = charInfoDic[userInfo.equippedcharSerial[i]];
                if (charData != null)
                {
                    LordeTec.BS_CHAR_LVLUP charLevelUpTable = LordeTec.TableUtil.CharLevelUpTable(charData);
                    if (charLevelUpTable != null)
                    {
                        LordeTec.BS_CHAR_SKILL charSkillTable = LordeTec.TableUtil.CharSkillTable(charLevelUpTable.Passive_Skill_Index);
                        switch(charSkillTable.index)
                        {
                        case 201:           // 파워
                            charStat.stat_power += charLevelUpTable.Passive_Value;
                            break;
                        case 203:           // 스핀
                            charStat.stat_spin += charLevelUpTable.Passive_Value;
                            break;
                        case 204:           // 시간
                            charStat.stat_time += charLevelUpTable.Passive_Value;
                            break;
                        case 202:           // 정조준
                            charStat.stat_aim += charLevelUpTable.Passive_Value;
                            break;
                        case 106:           // 파울 방지
                            LordeTec.BS_CHAR_EVOLUTION charEvoluteInfo = LordeTec.TableUtil.CharEvolutionTable(charData);
                            if (charEvoluteInfo != null)
                            {
                                string charImagePath = "GUI/UI_Table/UI_Char/" + charEvoluteInfo.Portrait_Image + ".png";
                                Texture2D charPicture = ScriptSingleton<AssetFiles>.Instant.LoadAsset(charImagePath) as Texture2D;
                                string charName = Localization.Get(string.Format("{0}", charEvoluteInfo.Char_Name));
                                ownerPlayer.SetFoulGuard(charName, charPicture, charLevelUpTable.Passive_Rate * 100 / 1000);
                            }
                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same summing as InitMyCharSkillStat, but reads match player 2's lists; charIndexList,
    /// charLevelList and charGradeList are read at the same position, so they must have matching
    /// lengths.
    /// </summary>
    void InitMatchPlayerCharSkillStat()
    {
        if (LordeTec.MatchHelper.isVideoOrGameReplay() == true)
        {
            return;
        }

        // 캐릭터 스킬에 따른 적용 수치 초기화
        LordeTec.PlayerCharStat charStat = ownerPlayer.CharStat;
        charStat.stat_power = 0;
        charStat.stat_spin = 0;
        charStat.stat_aim = 0;
        charStat.stat_time = 0;

        LordeTec.MatchPlayerInfo mp2 = MonoSingleton<LordeTec.NetData>.Instant.MatchPlayer2;
        if (mp2.charIndexList != null && 0 < mp2.charIndexList.Count)
        {
            for (int i = 0; i < mp2.charIndexList.Count; ++i)
            {
                int charIndex = mp2.charIndexList[i];
                int charLevel = mp2.charLevelList[i];
                int charGrade = mp2.charGradeList[i];

                LordeTec.BS_CHAR_LVLUP charLevelUpTable = LordeTec.TableUtil.CharLevelUPTableByLevel(charIndex, charLevel);
                if (charLevelUpTable != null)
                {
                    LordeTec.BS_CHAR_SKILL charSkillTable = LordeTec.TableUtil.CharSkillTable(charLevelUpTable.Passive_Skill_Index);
                    switch (charSkillTable.index)
                    {
                    case 201:           // 파워
                        charStat.stat_power += charLevelUpTable.Passive_Value;
                        break;
                    case 203:           // 스핀
                        charStat.stat_spin += charLevelUpTable.Passive_Value;
                        break;
                    case 204:           // 시간
                        charStat.stat_time += charLevelUpTable.Passive_Value;
                        break;
                    case 202:           // 정조준
                        charStat.stat_aim += charLevelUpTable.Passive_Value;
                        break;
                    case 106:           // 파울 방지
                        LordeTec.BS_CHAR_EVOLUTION charEvoluteInfo = LordeTec.TableUtil.CharEvolutionTable(charIndex, charGrade);
                        if (charEvoluteInfo != null)
                        {
                            string charImagePath = "GUI/UI_Table/UI_Char/" + charEvoluteInfo.Portrait_Image + ".png";
                            Texture2D charPicture = ScriptSingleton<AssetFiles>.Instant.LoadAsset(charImagePath) as Texture2D;
                            string charName = Localization.Get(string.Format("{0}", charEvoluteInfo.Char_Name));
                            ownerPlayer.SetFoulGuard(charName, charPicture, charLevelUpTable.Passive_Rate * 100 / 1000);
                        }
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Uses the same mode and slot rules as InitUserCharImage, so a panel's portrait and stats come
    /// from the same player.
    /// </summary>
    void InitUserCharSkillStat()
    {
        if (ownerPlayer == null) return;

        if (LordeTec.MatchHelper.isRaceMatch() == true || LordeTec.MatchHelper.isClubRaceMatch() == true || LordeTec.MatchHelper.isMissionStage() == true || LordeTec.MatchHelper.isExerciseMatch() == true)
        {
            InitMyCharSkillStat();
        }
        else if (ownerPlayer.arrayIndex == 0)
        {
            InitMyCharSkillStat();
        }
        else
        {
            InitMatchPlayerCharSkillStat();
        }
    }

    /// <summary>
    /// Hides all eight ball icons, but the background and cover of slot 7 only; objBall8Effect has
    /// no null check, so the 8-ball effect child must exist for Awake to succeed.
    /// </summary>
    void BallHideAll()
    {
        foreach (GameObject obj in objBalls)
		{
			if(obj != null)	obj.SetActive(false);
		}

        if (objBgBalls[7] != null) objBgBalls[7].SetActive(false);
        if (objCoverBalls[7] != null) objCoverBalls[7].SetActive(false);
        objBall8Effect.SetActive(false);
	}

    /// <summary>
    /// 블랙볼 출력
    /// </summary>
    void Show8Ball(bool show)
    {
        // Slot 6 is empty whenever this runs with no group balls left, so the 8 ball is placed
        // there at the right end of the row.
        if (objBalls[7] != null) objBalls[7].SetActive(show);

        if(show == true)
        {
            objBalls[7].transform.localPosition = new Vector3(objBalls[6].transform.localPosition.x, objBalls[6].transform.localPosition.y, objBalls[6].transform.localPosition.z);
        }

        objBall8Effect.SetActive(show);
    }

	/// <summary>
	/// Coroutine that loads an image from url into uiTexture and its material, hides objEmtpy on
	/// success, and leaves everything unchanged on an error. URLs ending in "gif"
	/// (case-insensitive) are skipped.
	/// </summary>
	IEnumerator DownPicture(string url, UITexture uiTexture, GameObject objEmtpy)
	{
		string checkEx = url.ToLower();
		if (!checkEx.EndsWith("gif"))
		{
            WWW www = new WWW(url);

            yield return www;

            if(string.IsNullOrEmpty(www.error))
            {
                userPicture = www.texture;
                uiTexture.mainTexture = www.texture;
                uiTexture.material.SetTexture("_MainTex", uiTexture.mainTexture);
                if(objEmtpy != null)    objEmtpy.SetActive(false);
            }
		}
		else
		{
            yield return null;
		}
	}
    /// 채팅 UI활성화
	public void OnChatUI()
	{
		if (!MonoSingleton<LordeTec.NetData>.Instant.CommunityOptionState[(int)LordeTec.OptionsType.inGameMsg])       // OFF
		{
			MonoSingleton<PopupManager>.Instant.AddToastMsg(null,Localization.Get("11600028"));
			return;
		}
		if (!LordeTec.MatchHelper.isUIInputPossible()) return;
        if (LordeTec.MatchHelper.isTutorialMode() == true)
        {
            return;
        }
        if( LordeTec.MatchHelper.isClubRaceMatch() == true)
        {
			MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000677"));
			return;
        }
        if (objChatUI != null)
        {
            objChatUI.SetActive(true);
        }
        InGameChatUI.Instant.Show();
	}

	/// <summary>
	/// Brings back the profile that ShowChatMsg(int) hid while the bubble was showing.
	/// </summary>
	public void OnChatMsgFinish()
	{
		objProfileRoot.SetActive(true);
		objChatMsg.SetActive(false);
	}

    /// <summary>
    /// After additions, the chip is snapped to its tween's end point and the landing effect plays;
    /// after removals nothing more is done.
    /// </summary>
    public void OnChipMoveFinish(GameObject objChip)
    {
        if(chipMovePlusScore == true)
        {
            TweenPosition tween = objChip.GetComponent<TweenPosition>();
            objChip.transform.localPosition = tween.to;

            Create3CushionChipEffect(objChip, "InGame_3cushion_chip_last_fx.prefab", new Vector3(20, 20, 1));
        }
    }

    public void OnLuckyGaugeGatherFinish()
    {
    }

    void SetCharPicture()
    {
    }

    /////////////////////////////////////////////////////////////////////////
    /// <summary>
	/// 프로필에 대한 설정을 정리
    /// </summary>
    public void SetUserData()
    {
        if(!LordeTec.MatchHelper.isInstantValid())     return;

        if(LordeTec.MatchHelper.isExerciseMatch() == true)        // 연습 모드
        {
            InitMyCharImage();
            InitMyCharSkillStat();
            
            if (LordeTec.MatchHelper.isMissionStage() == false)
            {
                SetCharPicture();
            }

            return;        // 연습 모드에 대한 초기화는 다른 함수에서 함
        }

        if(LordeTec.MatchHelper.isRaceMatch() == true || LordeTec.MatchHelper.isClubRaceMatch() == true)
        {
            InitMyCharImage();
            InitMyCharSkillStat();

            if(ownerPlayer == null)     return;

            if(ownerPlayer.arrayIndex == 1)    return;
        }

        if(LordeTec.MatchHelper.isClubTournamentPreMatch() == true && ownerPlayer.arrayIndex == 1)        return;

        compLevelMarkSprite.spriteName = GeneralUtils.GradeSprite(ownerPlayer.grade);
        compLvLabel.text = string.Format("{0}", ownerPlayer.lv);
        compNicknameLabel.text = ownerPlayer.nickName;

        if (LordeTec.GlobalGameData.Instant.gameMode == LordeTec.GameMode.Mode3Cushion)
        {
            ChangeCushion3Money();
        }

        if(LordeTec.MatchHelper.isClubRaceMatch() == true)        // 클럽전에 대한 초기화
        {
            // Always asks the panel at index 0 to lay out its chips instantly for this player's
            // current score, using rejoin placement without effects.
            PlayerUI ui = InGameUI.Instant.GetPlayerUIComponent(0);
            ui.Show3CushionEffect(ownerPlayer.CushionScore, false, true);
        }

        InitUserCharImage();
        InitUserCharSkillStat();
    }

	/// <summary>
	/// Shows the running balance and this match's change. Example: havingCoin 1000 and takeMoney
	/// -200 show 800, "- 200" and the rank-down arrow.
	/// </summary>
	public void ChangeCushion3Money()
	{
		if (ownerPlayer == null) return;
		long money = ownerPlayer.havingCoin + ownerPlayer.takeMoney;
        compUserMoneyLabel.text = GeneralUtils.GetCoinText(money);

        if(ownerPlayer.takeMoney >= 0)
        {
            compWinMoneyLabel.text = "+ " + string.Format("{0}", ownerPlayer.takeMoney);
            compWinMarkSprite.spriteName = "ingame_arrow_levelup";
        }
        else
        {
            compWinMoneyLabel.text = "- " + string.Format("{0}", System.Math.Abs(ownerPlayer.takeMoney));
            compWinMarkSprite.spriteName = "ingame_arrow_rankdown";
        }
	}

    /// <summary>
    /// Plain text bubble: every tweener on the bubble restarts; unlike the indexed form, the
    /// profile stays visible and no sound plays.
    /// </summary>
    public void ShowChatMsg(string msg)
    {
		objChatMsg.SetActive(true);
        Transform tempTr = objChatMsg.transform.FindChild("MsgText");
        UILabel compMsg = tempTr.GetComponent<UILabel>();
        compMsg.text = msg;

        UITweener[] tweeners = objChatMsg.GetComponents<UITweener>();
        foreach(UITweener tempTween in tweeners)
        {
            tempTween.enabled = true;
            tempTween.ResetToBeginning();
        }
    }

    /// <summary>
    /// Looks up the message row, loads its icon from Icon_Path plus Icon_Name plus ".png",
    /// localizes its dialogue key, hides the profile until OnChatMsgFinish, and plays the message
    /// alarm sound.
    /// </summary>
    public void ShowChatMsg(int msgIndex)
    {
		objChatMsg.SetActive(true);
        LordeTec.BS_MESSAGETABLE messageInfo = (LordeTec.BS_MESSAGETABLE)MonoSingleton<LordeTec.Document>.Instant.Table.FindData<LordeTec.BS_MESSAGETABLE>(msgIndex);
        string path = messageInfo.Icon_Path + messageInfo.Icon_Name + ".png";

        Texture2D texIcon = ScriptSingleton<AssetFiles>.Instant.LoadAsset(path) as Texture2D;
        Transform tempTr = objChatMsg.transform.FindChild("MsgIcon");
        UITexture compIcon = tempTr.GetComponent<UITexture>();
        compIcon.mainTexture = texIcon;

        tempTr = objChatMsg.transform.FindChild("MsgText");
        UILabel compMsg = tempTr.GetComponent<UILabel>();
        compMsg.text = Localization.Get(messageInfo.Dialogue.ToString());

        UITweener[] tweeners = objChatMsg.GetComponents<UITweener>();
        foreach(UITweener tempTween in tweeners)
        {
            tempTween.enabled = true;
            tempTween.ResetToBeginning();
        }

        objProfileRoot.SetActive(false);

        MonoSingleton<JukeBox>.Instant.Play("POOL_MSG_ALARM", false);
    }

    /// <summary>
    /// Moves abacus chips for a score change. On a rejoin, chips jump straight to their places;
    /// otherwise each point queues a tween 0.1 seconds after the last, starting at 0.5 seconds.
    /// Club race adds gold chips, one for each completed multiple of goalScore.
    /// </summary>
    public void Show3CushionEffect(int addScore, bool showEffVisible = true, bool rejoinEnter = false)
    {
        // Kept for the score pop, because club race can replace addScore with the remainder left
        // after gold chips.
        int originalAddScore = addScore;        // 연출적인 효과

        if (rejoinEnter == true)
        {
            if (LordeTec.MatchHelper.isClubRaceMatch() == true)
            {
                ResetChipPosition();

                // Example with goalScore 10 and a score of 23: two gold chips light up and three
                // chips move.
                int divPoint = addScore / goalScore;
                int mulPoint = addScore % goalScore;
                if (divPoint > 0)   // 골드칩이 있음
                {
                    if (objGoldChipRoot != null)
                    {
                        for (int i = 0; i < divPoint; ++i)
                        {
                            objGoldChip[i].SetActive(true);
                        }
                    }

                    addScore = mulPoint;
                }
            }

            // Each step takes the next chip from the front of chipList and places it directly; it
            // stops early once no chips are left.
            for (int i = 0; i < addScore; ++i)
            {
                if (chipList.Count == 0) return;

                Vector3 tempPos = chipList[0].objChip.transform.localPosition;

                float movePosition = CalcChipMovePosition(chipList[0].chipID);
                tempPos.x = movePosition;
                chipList[0].objChip.transform.localPosition = tempPos;

                chipOutList.Add(chipList[0]);
                chipList.RemoveAt(0);
            }
        }
        else
        {
            float delayTime = 0.5f;
            int currScore = ownerPlayer.CushionScore;

            if (LordeTec.MatchHelper.isClubRaceMatch() == true)   // 클럽전은 특별 처리
            {
                if(addScore > 0)
                {
                    // Example with goalScore 10, current score 8 and +3: the total 11 crosses into
                    // a new round, so chips reset, gold chip 0 lights up with an effect, and only
                    // 1 chip moves.
                    int goalCushion_TEMP = currScore + addScore;
                    int oldDivPoint = currScore / goalScore;
                    int newDivPoint = goalCushion_TEMP / goalScore;
                    int newMulPoint = goalCushion_TEMP % goalScore;

                    if (newDivPoint > oldDivPoint)   // 골드칩을 추가해야 함
                    {
                        if (objGoldChipRoot != null)
                        {
                            // 혹시나 모르니 오브젝트들을 모두 자기 자리로 가게 한다.
                            ResetChipPosition();
                            for (int i = 0; i < newDivPoint; ++i)
                            {
                                objGoldChip[i].SetActive(true);
                            }

                            Create3CushionChipEffect(objGoldChip[newDivPoint - 1], "InGame_3cushion_chip_last_fx.prefab", new Vector3(20, 20, 1));
                        }

                        addScore = newMulPoint;
                    }
                }
                else
                {
                    ClubTeamManager clubTeam = LordeTec.Cushion3Match.Instant.GetClubTeamManager();

                    int currPoint = currScore;

                    int oldDivPoint = currPoint / goalScore;
                    // Despite its name, newDivPoint holds the remainder, so this branch acts only
                    // when the score is an exact non-zero multiple of goalScore.
                    int newDivPoint = currPoint % goalScore;

                    if (oldDivPoint > 0 && newDivPoint == 0 && objGoldChipRoot != null)       // 골드칩을 추가해야 함
                    {
                        // The chips for the completed round are placed as filled, using -1 so
                        // their positions leave out the gold chip being taken away; the negative
                        // path below then pulls them back one by one.
                        for (int i = 0; i < goalScore; ++i)
                        {
                            if (chipList.Count == 0) continue;

                            Vector3 tempPos = chipList[0].objChip.transform.localPosition;

                            float movePosition = CalcChipMovePosition(chipList[0].chipID, -1);
                            tempPos.x = movePosition;
                            chipList[0].objChip.transform.localPosition = tempPos;

                            chipOutList.Add(chipList[0]);
                            chipList.RemoveAt(0);
                        }

                        // 알고리즘상 빼기는 한개씩 해야한다.
                        for (int i = 4; i >= (oldDivPoint - 1); --i)
                        {
                            objGoldChip[i].SetActive(false);
                        }
                    }
                }
            }

            // Each point takes the front chip from chipList and queues its tween; chipOutList
            // receives the chip at once, so further calls in the same frame count it as moved.
            if (addScore > 0)
            {
                for(int i=0; i<addScore; ++i)
                {
                    if (chipList.Count == 0) return;

                    EffChip effChip = new EffChip();
                    effChip.objChip = chipList[0].objChip;
                    effChip.oriPos = chipList[0].oriPos;
                    effChip.chipID = chipList[0].chipID;
                    effChip.currTime = 0;
                    effChip.delayTime = delayTime;
                    effChip.currScore = currScore;
                    effChip.plusScore = true;
                    effChip.showEffVisible = showEffVisible;

                    chipEffList.Add(effChip);

                    chipOutList.Add(chipList[0]);
                    chipList.RemoveAt(0);

                    delayTime += 0.1f;
                    currScore += 1;
                }

                chipMovePlusScore = true;
            }
            else if(addScore < 0)
            {
                // Each removed point takes the most recent chip from chipOutList back to the front
                // of chipList with a tween toward its resting position.
                for(int i=0; i<Mathf.Abs(addScore); ++i)
                {
                    if (chipOutList.Count == 0) return;

                    // While fewer chips are out than currScore modulo goalScore, the step only
                    // lowers currScore and moves no chip.
                    if (chipOutList.Count < (currScore % goalScore))
                    {
                        currScore--;
                        continue;
                    }

                    int popChipCount = chipOutList.Count - 1;

                    EffChip effChip = new EffChip();
                    effChip.objChip = chipOutList[popChipCount].objChip;
                    effChip.oriPos = chipOutList[popChipCount].oriPos;
                    effChip.chipID = chipOutList[popChipCount].chipID;
                    effChip.currTime = 0;
                    effChip.delayTime = delayTime;
                    effChip.plusScore = false;
                    effChip.showEffVisible = false;

                    chipEffList.Add(effChip);

                    chipList.Insert(0, chipOutList[popChipCount]);
                    chipOutList.RemoveAt(popChipCount);

                    delayTime += 0.1f;
                }
                chipMovePlusScore = false;
            }

            // The score pop appears 0.7 seconds in, only for gains and only when effects are
            // visible.
            if(showEffVisible == true && originalAddScore > 0)
            {
                EffScore effScore = new EffScore();
                effScore.addScore = originalAddScore;
                effScore.objParent = compScoreLabel.gameObject;
                effScore.delayTime = 0.7f;
                effScore.currTime = 0;

                scoreEffList.Add(effScore);
            }
        }
    }

    /// <summary>
    /// The arguments are not read; the labels are refreshed from ownerPlayer's coin and take-money
    /// values.
    /// </summary>
    public void ShowCushion3TakeMoney(long serialID, long takeMoney, long otherMoney, long changeMoney)
    {
        ChangeCushion3Money();
    }

    /// <summary>
    /// In single play, free play shows the abacus and hides the wave label, and wave play does the
    /// opposite.
    /// </summary>
    public void SetSingleFreePlayMode(bool freeplay)
    {
        objAbacusRoot.SetActive(freeplay);

        if (compWaveLabel != null)
        {
            compWaveLabel.gameObject.SetActive(!freeplay);
        }
    }

    public void SetSingleWave(string wavetext)
    {
        if (compWaveLabel != null)
        {
            compWaveLabel.text = wavetext;
        }
    }

    /// <summary>
    /// Plays the turn-up effect 450 units to the player's side of the profile, ten queue steps
    /// above its top renderer.
    /// </summary>
    public void ActiveSkill()
    {
        // 이펙트 생성
        if (ownerPlayer.arrayIndex == 0)
        {
            CreateLuckyGaugeEffect(objProfileRoot, "UIFX_Lucky_character_turnup.prefab", new Vector3(-450, 0, 0), 10);
        }
        else
        {
            CreateLuckyGaugeEffect(objProfileRoot, "UIFX_Lucky_character_turnup.prefab", new Vector3(450, 0, 0), 10);
        }
    }

    /// <summary>
    /// Null until one of the Init*CharImage methods has loaded a portrait.
    /// </summary>
    public Texture2D GetCharacterPicture()
    {
        return charPicture;
    }
}
