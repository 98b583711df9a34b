/*
 * Replays one recorded shot from the JSON root that ShotRecordManager returns. A match first
 * enters through OnCushion3Enter or On8BallEnter, which parse the player records and keep the
 * match, and then each UpdateFrame call advances a state machine by one step. The Start state
 * restores match, player, ball and cue settings from the record and pauses game updates. Timed
 * states then play an intro effect, animate the power gauge and wait a random moment, after which
 * CueShot queues the recorded shot. Outside callers push SendMatchScore, which queues delayed
 * score, money, item and skill events in eventList, and SendShotResult, which leads through
 * FinishWait to Finish and the lobby.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using SimpleJSON;
using LordeTec;

public class VideoReplay
{
    /// <summary>
    /// One pending replay event: UpdateState adds elapsed time to currTime every frame and fires
    /// the event once currTime reaches delayTime. Only the fields that match eventId are filled;
    /// the list fields stay null unless their count was above zero.
    /// </summary>
    public class ReplayEventData
    {
        public ReplayEvent eventId;
        public float delayTime;
        public float currTime;

        public int luckyGauge;

        public long serialID;
        public int score;
        public long tableMoney;
        public long takeMoney;
        public long otherMoney;
        public long changeMoney;

        public int skillCount;
        public List<int> charIndexList;
        public List<int> charGradeList;
        public List<int> charLevelList;

        public int itemCount;
        public List<int> itemTypeList;
        public List<int> itemIndexList;
        public List<int> itemAmountList;

    };

    public enum ReplayEvent
    {
        LuckyGauge = 0,
        Score,
        TakeMoney,
        CharSkill,
        LuckyItem,
    };

    /// <summary>
    /// States normally run in declared order from Init to Shot. Shot has no update handler, so it
    /// stays there until SendShotResult moves to FinishWait, and FinishWait's timer then leads to
    /// Finish.
    /// </summary>
    public enum ReplayState
    {
        Init = 0,
        Start,
        StartEffDelay,
        StartEff,
        ShotPower,
        ShotWait,
        Shot,
        FinishWait,
        Finish,
    };

    // private
    private ReplayState state = ReplayState.Init;
    /// <summary>
    /// The enter methods set these. The branches below test cushio3Match first, so a 3-cushion
    /// match wins if both are set. If neither is set, the match-specific setup steps do nothing.
    /// </summary>
    private Cushion3Match cushio3Match = null;
    private BallPoolMatch ball8Match = null;

	/// <summary>
	/// Filled by MatchInfoSetting for 3-cushion replays; in race matches mySerialID picks which
	/// race player is bound to UI slot 0.
	/// </summary>
	private long mySerialID = 0;
    private float totMatchTime;
    private float currMatchTime;
    private long currTurnSerialId = 0;
    private long cushion3TableMoney = 0;

    private bool breakingStep;
    private bool breakCueBall = false;
    /// <summary>
    /// Starts at 0 and drops by 300 per second of ShotPower time, for example by 5 per frame at 60
    /// frames per second; CuePowerUI turns it into the gauge animation.
    /// </summary>
    private float cuePowerOffset = 0;

    /// <summary>
    /// Parsed from the record root by both enter methods; StartEff reads the shooting character
    /// from player1Char or player2Char.
    /// </summary>
    public KeepShot replayShotData = new KeepShot();
    private List<ReplayEventData> eventList = new List<ReplayEventData>();
    /// <summary>
    /// Shared by every timed state; each ChangeState into a timed state restarts it with that
    /// state's duration.
    /// </summary>
    private ElapsedTimer stateTimer = new ElapsedTimer();

    /// <summary>
    /// Reads the "match" node. A 3-cushion replay gets times, turn, table money and its serial ID,
    /// and an 8-ball replay gets the turn and break flags. This must run before PlayerInfoSetting,
    /// which reads mySerialID and cushion3TableMoney.
    /// </summary>
    private void MatchInfoSetting()
    {   
        JSONNode root = ShotRecordManager.Instant.GetReplayRootNode();
        if (root == null)
            return;

        JSONNode matchInfo = root["match"];

        if (cushio3Match != null)
        {
			mySerialID = matchInfo["my_serial_id"].AsLong;
            totMatchTime = matchInfo["tot_match_time"].AsFloat;
            currMatchTime = matchInfo["curr_match_time"].AsFloat;
            currTurnSerialId = matchInfo["curr_turn_serial_id"].AsLong;
            cushion3TableMoney = matchInfo["table_money"].AsLong;

            cushio3Match.AssignVideoReplayData(totMatchTime, currMatchTime, currTurnSerialId, cushion3TableMoney);
        }
        else if (ball8Match != null)
        {
            currTurnSerialId = matchInfo["curr_turn_serial_id"].AsLong;
            breakingStep = matchInfo["breaking_step"].AsBool;
            breakCueBall = matchInfo["break_cue_ball"].AsBool;

            ball8Match.AssignVideoReplayData(currTurnSerialId, breakingStep, breakCueBall);
        }
    }

    private void PlayerInfoSetting()
    {   
        // Race matches bind only UI slot 0, to the race player whose serialID equals mySerialID;
        // if none matches, the UI is left as it was. This path reads cushio3Match.
        if (MatchHelper.isRaceMatch())
        {
            PlayerUI myUI = InGameUI.Instant.GetPlayerUIComponent(0);
            List<Player> raceList = cushio3Match.GetRacePlayers();

            foreach(Player racePlayer in raceList)
            {
                if (racePlayer.serialID == mySerialID)
                {
                    myUI.ownerPlayer = racePlayer;
                    myUI.SetUserData();

                    if (racePlayer.CushionScore != 0)
                    {
                        myUI.Show3CushionEffect(racePlayer.CushionScore);
                        myUI.ChangeCushion3Money();
                    }

                    // In 3-cushion mode the money display refreshes even when the player's cushion
                    // score is zero.
                    if (GlobalGameData.Instant.gameMode == GameMode.Mode3Cushion)
                    {
                        myUI.ChangeCushion3Money();
                    }

                    break;
                }
            }
        }
        else
        {
            // table money
            if (cushio3Match != null && cushion3TableMoney > 0)
            {
                InGameWinPrize.Instant.ShowCushion3TableMoneyUI();
            }

            // Non-race matches bind player slots 0 and 1 to their UI components; cushion effects
            // apply only when a 3-cushion match is set.
            for (int i = 0; i < 2; i++)
            {
                Player player = MatchHelper.GetPlayer(i);
                PlayerUI playerUI = InGameUI.Instant.GetPlayerUIComponent(i);

                playerUI.ownerPlayer = player;
                playerUI.SetUserData();
                
                if (cushio3Match != null)
                {
                    if (player.CushionScore != 0)
                    {
                        playerUI.Show3CushionEffect(player.CushionScore);
                        playerUI.ChangeCushion3Money();
                    }

                    if (GlobalGameData.Instant.gameMode == GameMode.Mode3Cushion)
                    {
                        playerUI.ChangeCushion3Money();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Copies every ball's recorded state into GameManager's ball array. Entries are read by index
    /// from 0 to nr-1. The nine "rot" values fill b row by row: rot[0..2] go to b[0], rot[3..5] to
    /// b[1] and rot[6..8] to b[2].
    /// </summary>
    private void BallInfoSetting()
    {
        JSONNode root = ShotRecordManager.Instant.GetReplayRootNode();
        if (root == null)
            return;

        BallsType BallInfo = GameManager.Instant.GetBallsType();
        for (int i = 0; i < BallInfo.nr; i++)
        {
            JSONNode ball = root["balls"][i];

            BallInfo.ball[i].r.x = ball["pos"][0].AsFloat;
            BallInfo.ball[i].r.y = ball["pos"][1].AsFloat;
            BallInfo.ball[i].r.z = ball["pos"][2].AsFloat;
            BallInfo.ball[i].b[0].x = ball["rot"][0].AsFloat;
            BallInfo.ball[i].b[0].y = ball["rot"][1].AsFloat;
            BallInfo.ball[i].b[0].z = ball["rot"][2].AsFloat;
            BallInfo.ball[i].b[1].x = ball["rot"][3].AsFloat;
            BallInfo.ball[i].b[1].y = ball["rot"][4].AsFloat;
            BallInfo.ball[i].b[1].z = ball["rot"][5].AsFloat;
            BallInfo.ball[i].b[2].x = ball["rot"][6].AsFloat;
            BallInfo.ball[i].b[2].y = ball["rot"][7].AsFloat;
            BallInfo.ball[i].b[2].z = ball["rot"][8].AsFloat;
            BallInfo.ball[i].nr = ball["nr"].AsInt;
            BallInfo.ball[i].in_game = ball["in_game"].AsBool;
            BallInfo.ball[i].in_hole = ball["in_hole"].AsInt;
            BallInfo.ball[i].in_hole_store = ball["in_hole_store"].AsInt;
            BallInfo.ball[i].in_outlet = ball["in_outlet"].AsInt;
        }

        // 8-ball needs its table setting reapplied after the ball data is overwritten.
        if (ball8Match != null)
        {
            ball8Match.AssignVideoReplayTableSetting();
        }
    }

    /// <summary>
    /// Pushes the recorded cue input from the "shot" node into GameManager. It runs at Start to
    /// pose the cue, and CueShot runs it again just before the shot is queued.
    /// </summary>
    private void GameManagerSetting()
    {
        JSONNode root = ShotRecordManager.Instant.GetReplayRootNode();
        if (root == null)
            return;

        JSONNode shotData = root["shot"];

        int cueIndex   = shotData["cue_ball_index"].AsInt;
        float currX    = shotData["cur_ball_pos_x"].AsFloat;
        float currY    = shotData["cur_ball_pos_y"].AsFloat;
        float spinX    = shotData["spin_x"].AsFloat;
        float spinY    = shotData["spin_y"].AsFloat;
        float cueAngle = shotData["cue_angle"].AsFloat;
        float cuePower = shotData["cue_power"].AsFloat;
        Vector3 lineParam = new Vector3(shotData["line_param"][0].AsFloat, shotData["line_param"][1].AsFloat, shotData["line_param"][2].AsFloat);
        float cutShotValue = shotData["cut_shot_value"].AsFloat;
        float masseAngle = shotData["masse_angle"].AsFloat;
        float spinUIPosX = shotData["spin_ui_x"].AsFloat;
        float spinUIPosY = shotData["spin_ui_y"].AsFloat;

        // SetWhiteBallFCV takes the game's Vect type, so the Unity Vector3 is copied into one.
        Vect lineParamVector = new Vect(lineParam.x, lineParam.y, lineParam.z);

        GameManager.Instant.SetCueBallIndex(cueIndex);
        GameManager.Instant.CueAngle(cueAngle);
        GameManager.Instant.SetSpinStrength(spinX, spinY);
        GameManager.Instant.SetCuePower(cuePower);
        GameManager.Instant.SetWhiteBallFCV(lineParamVector);
        GameManager.Instant.SetCutShotValue(cutShotValue);
        GameManager.Instant.CueMasseAngle(masseAngle);
        GameManager.Instant.SetSpinUIValue((double)spinUIPosX, (double)spinUIPosY);
    }

    /// <summary>
    /// The order matters: the free-ball sync is finished and the cue controller shoots first. The
    /// recorded settings are then reapplied, so the queued shot uses them rather than whatever the
    /// controller left behind.
    /// </summary>
    private void CueShot()
    {
        CueController.Instant.NetSyncFreeBallPosFinish();
        CueController.Instant.CueShot();
        
        this.GameManagerSetting();

        JSONNode root = ShotRecordManager.Instant.GetReplayRootNode();
        if (root == null)
            return;

        JSONNode shotData = root["shot"];

        float cueShotParam = shotData["shot_param"].AsFloat;  // shotpower

        // The 8-ball branch reads ball8Match, so an 8-ball replay needs On8BallEnter to have run.
        if (GlobalGameData.Instant.gameMode == GameMode.Mode8Ball)
        {
            bool breakCueBall = this.ball8Match.isBreakCueBall;
            GameManager.Instant.QueueShot8Ball(breakCueBall, cueShotParam);
        }
        else
        {
            GameManager.Instant.QueueShot3Cushion(cueShotParam);
        }

        MatchHelper.ChangeMatchState(MatchState.Shot);
        
        float cuePowder = shotData["cue_power"].AsFloat;

        // Picks the impact sound from the recorded power: 0.3 plays the weak sound, while 0.5 or
        // more plays the strong one.
        if (cuePowder < 0.5f)
            MonoSingleton<JukeBox>.Instant.Play("CUE_COLLISION_WEAK");
        else
            MonoSingleton<JukeBox>.Instant.Play("CUE_COLLISION_STRONG");

        JSONNode eventData = root["event"];
        int luckyGauage = eventData["event_lucky_gauge"].AsInt;
        // A negative gauge value means there is no lucky-gauge event. Otherwise the current turn
        // player's gauge is set to the value 0.2 seconds after the shot.
        if (luckyGauage >= 0)
        {
            ReplayEventData rEvent = new ReplayEventData();
            rEvent.eventId = ReplayEvent.LuckyGauge;
            rEvent.currTime = 0;
            rEvent.delayTime = 0.20f;
            rEvent.luckyGauge = luckyGauage;
            eventList.Add(rEvent);
        }
    }
    
    /// <summary>
    /// Runs the entry action for newState and only then records it, so code in an entry action
    /// still sees the old state.
    /// </summary>
    private void ChangeState(ReplayState newState)
    {
        switch(newState)
        {
            case ReplayState.Init:
                break;

            case ReplayState.Start:
                MatchInfoSetting();
                PlayerInfoSetting();
                BallInfoSetting();
                GameManagerSetting();

                if (cushio3Match != null)
                {
                    cushio3Match.CueControlTurnOn(false);
                }
                else if (ball8Match != null)
                {
                    ball8Match.CueControlTurnOn(false);
                }

                // The cue controller takes the negated GameManager angle, the same sign flip that
                // PrepareAnswerShot uses.
                CueController.Instant.VideoReplayCueAngle(-GameManager.Instant.GetCurrentCueAngle());
                // Game updates stay paused through the intro and gauge animation.
                GameManager.Instant.SetUpdatePause(true);
                break;

            case ReplayState.StartEffDelay:
                {
                    // There is a half-second pause before the intro effect starts.
                    stateTimer.StartTimer(0.50f);
                }
                break;
    
            case ReplayState.StartEff:
                {
                    // start replay;
                    EveryplayManager.RecordingStart();

                    // A turn player with arrayIndex 0 shows player1Char; any other index shows
                    // player2Char.
                    Player currTurnPlayer = MatchHelper.GetCurrTurnPlayer();
                    int shotCharId = replayShotData.player1Char;
                    if (currTurnPlayer.arrayIndex != 0)
                    {
                        shotCharId = replayShotData.player2Char;
                    }

                    InGameUI.Instant.ShowVideoShotEffect(shotCharId, currTurnPlayer.nickName);
                    // The intro effect gets 2 seconds before the power gauge animation starts.
                    stateTimer.StartTimer(2.00f);
                }
                break;
    
            case ReplayState.ShotPower:
                break;
    
            case ReplayState.ShotWait:
                // Waits a random 0.3 to 1.0 seconds before firing the shot.
                float waitTime = UnityEngine.Random.Range(0.30f, 1.00f);
                stateTimer.StartTimer(waitTime);
                break;
    
            case ReplayState.Shot:
                {
                    this.CueShot();
                }
                break;
    
            // 4-ball waits 2.5 seconds before leaving; every other mode waits 1.0 second.
            case ReplayState.FinishWait:
                if (GlobalGameData.Instant.gameMode == GameMode.Mode3Cushion)
                {
                    stateTimer.StartTimer(1.0f);
                }
                else if (GlobalGameData.Instant.gameMode == GameMode.Mode4Ball)
                {
                    stateTimer.StartTimer(2.5f);
                }
                else
                {
                    stateTimer.StartTimer(1.0f);
                }
                break;
    
            // Stops the recording and switches to the lobby scene.
            case ReplayState.Finish:
                EveryplayManager.RecordingStop();
                ScriptSingleton<AGSceneManager>.Instant.ChangeScene(AGSceneManager.SceneType.LobbyScene);
                break;
        }

        state = newState;
    }

    /// <summary>
    /// Like the other timed handlers, this advances stateTimer and moves to the next state once the
    /// timer reports that it has finished.
    /// </summary>
    private void UpdateStartEffDelayState(float fElapsed)
    {
        stateTimer.UpdateFrame(fElapsed);

        if (stateTimer.isFinish())
        {
            this.ChangeState(ReplayState.StartEff);
        }
    }

    private void UpdateStartEffState(float fElapsed)
    {
        stateTimer.UpdateFrame(fElapsed);

        if (stateTimer.isFinish())
        {
            this.ChangeState(ReplayState.ShotPower);
        }
    }

    /// <summary>
    /// On each frame the gauge is drawn with the current offset. Once the value returned by
    /// CuePowerUI reaches the recorded power, the replay moves to ShotWait. The offset is lowered
    /// after the check, so the first frame uses 0.
    /// </summary>
    private void UpdateShotPowerState(float fElapsed)
    {
        double currPower = GameManager.Instant.GetCurrentCuePower();
        double now = CuePowerUI.Instant.VideoReplayOffsetY(cuePowerOffset, currPower);
        if (now >= currPower)
        {
            this.ChangeState(ReplayState.ShotWait);
        }

        cuePowerOffset -= 300.0f * fElapsed;
    }

    private void UpdateShotWaitState(float fElapsed)
    {
        stateTimer.UpdateFrame(fElapsed);

        if (stateTimer.isFinish())
        {
            this.ChangeState(ReplayState.Shot);
        }
    }

    private void UpdateFinishWaitState(float fElapsed)
    {
        stateTimer.UpdateFrame(fElapsed);

        if (stateTimer.isFinish())
        {
            this.ChangeState(ReplayState.Finish);
        }
    }

    /// <summary>
    /// Init and Start each last one frame: the first call runs Start's full setup, and the second
    /// call moves on to StartEffDelay. Shot and Finish have no case, so they wait for outside
    /// calls.
    /// </summary>
    private void UpdateState(float fElapsed)
    {
        switch(state)
        {
            case ReplayState.Init:
                this.ChangeState(ReplayState.Start);
                break;

            case ReplayState.Start:
                this.ChangeState(ReplayState.StartEffDelay);
                break;
    
            case ReplayState.StartEffDelay:
                this.UpdateStartEffDelayState(fElapsed);
                break;

            case ReplayState.StartEff:
                this.UpdateStartEffState(fElapsed);
                break;
    
            case ReplayState.ShotPower:
                this.UpdateShotPowerState(fElapsed);
                break;
    
            case ReplayState.ShotWait:
                this.UpdateShotWaitState(fElapsed);
                break;

            case ReplayState.FinishWait:
                this.UpdateFinishWaitState(fElapsed);
                break;
        }

        // Walks backwards so that RemoveAt(i) does not skip the next event. Each event fires once
        // and is then removed. When score (0.25 s) and money (0.20 s) are queued together, the
        // money event fires first.
        for(int i = eventList.Count - 1; i >= 0; --i)
        {
            eventList[i].currTime += fElapsed;

            if (eventList[i].currTime >= eventList[i].delayTime)
            {
                if (eventList[i].eventId == ReplayEvent.LuckyGauge)
                {
                    Player currPlayer = MatchHelper.GetCurrTurnPlayer();
                    currPlayer.luckyGauge = eventList[i].luckyGauge;
               }
                else if (eventList[i].eventId == ReplayEvent.Score)
                {
                    // Score and money events call cushio3Match directly, so they apply only to
                    // 3-cushion replays.
                    cushio3Match.SetScore(eventList[i].serialID, eventList[i].score);
                }
                else if (eventList[i].eventId == ReplayEvent.TakeMoney)
                {
                    cushio3Match.SetTableAndTakeMoney(eventList[i].serialID, eventList[i].score, eventList[i].tableMoney, eventList[i].takeMoney, eventList[i].otherMoney, eventList[i].changeMoney);
                }
                else if (eventList[i].eventId == ReplayEvent.CharSkill)
                {
				    // The player's skill highlight appears only if the serial ID maps to a player,
				    // but the skill list is shown either way.
				    Player player = MatchHelper.GetPlayerFromSerialID(eventList[i].serialID);
                    if (player != null)
					{
						PlayerUI playerUI = InGameUI.Instant.GetPlayerUIComponent(player.arrayIndex);
						playerUI.ActiveSkill();	
					}
                    InGameUI.Instant.ActiveSkill(eventList[i].charIndexList, eventList[i].charGradeList, eventList[i].charLevelList);
                }
                else if (eventList[i].eventId == ReplayEvent.LuckyItem)
                {
                    InGameUI.Instant.LuckyItem(eventList[i].itemTypeList, eventList[i].itemIndexList, eventList[i].itemAmountList);
                }

                eventList.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// Parses the shot and player records into a 3-cushion match. For race matches, one empty race
    /// player is added per record before parsing. Null player slots are skipped. If the record root
    /// is null, the method returns before cushio3Match is set.
    /// </summary>
    public void OnCushion3Enter(Cushion3Match match)
    {
        JSONNode root = ShotRecordManager.Instant.GetReplayRootNode();
        if (root == null)
            return;

        this.replayShotData.ParseJsonRecord(root);
        
        int playerCount = root["players"].Count;

        if (match.isRaceMatch() || match.isClubRaceMatch())
        {
            for (int ii = 0; ii < playerCount; ++ii)
            {
                Player racePlayer = new Player();
                Cushion3Match.Instant.AddRacePlayer(racePlayer);
            }
        }
        
        for(int i = 0; i < playerCount ; ++i)
        {
            Player player = match.GetPlayer(i);
            if (player == null) 
                continue;

            JSONNode p = root["players"][i];
            player.ParseJsonRecord(p);
        }

        match.AssignRacePlayerToPlayer();
        cushio3Match = match as Cushion3Match;
    }

    /// <summary>
    /// Does the same for 8-ball without race players; it also returns before ball8Match is set when
    /// the record root is null.
    /// </summary>
    public void On8BallEnter(BallPoolMatch match)
    {
        JSONNode root = ShotRecordManager.Instant.GetReplayRootNode();
        if (root == null)
            return;
        
        this.replayShotData.ParseJsonRecord(root);
        
        int playerCount = root["players"].Count;
        for (int i = 0; i < playerCount; ++i)
        {
            Player player = match.GetPlayer(i);
            if (player == null) 
                continue;

            JSONNode p = root["players"][i];
            player.ParseJsonRecord(p);
        }
        
        ball8Match = match as BallPoolMatch;
    }

    public void OnExit()
    {

    }

    /// <summary>
    /// The per-frame entry point; fElapsed is added to state timers and event timers alike.
    /// </summary>
    public void UpdateFrame(float fElapsed)
    {
        UpdateState(fElapsed);
    }

    /// <summary>
    /// Queues each of the four event kinds only when its enable flag is true. The delays are money
    /// 0.20 s, score 0.25 s, skill 0.25 s and item 0.30 s. Nothing is queued when the record or its
    /// "event" node is null.
    /// </summary>
    public void SendMatchScore()
    {
        JSONNode root = ShotRecordManager.Instant.GetReplayRootNode();
        if (root == null)
            return;

        JSONNode eventData = root["event"];
        if (eventData == null)
            return;

        bool enableScoreEvent = eventData["event_score_enable"].AsBool;
        if (enableScoreEvent)
        {
            ReplayEventData rEvent = new ReplayEventData();
            rEvent.eventId = ReplayEvent.Score;
            rEvent.currTime = 0;
            rEvent.delayTime = 0.25f;
            rEvent.serialID = eventData["event_score_serial_id"].AsLong;
            rEvent.score = eventData["event_score_score"].AsInt;
            eventList.Add(rEvent);
        }

        bool enableMoneyEvent = eventData["event_money_enable"].AsBool;
        if (enableMoneyEvent)
        {
            ReplayEventData rEvent = new ReplayEventData();
            rEvent.eventId = ReplayEvent.TakeMoney;
            rEvent.currTime = 0;
            rEvent.delayTime = 0.20f;
            rEvent.serialID = eventData["event_money_serial_id"].AsLong;
            rEvent.score = eventData["event_money_score"].AsInt;
            rEvent.tableMoney = eventData["event_money_table_money"].AsLong;
            rEvent.takeMoney = eventData["event_money_take_money"].AsLong;
            rEvent.otherMoney = eventData["event_money_other_money"].AsLong;
            rEvent.changeMoney = eventData["event_money_change_money"].AsLong;
            eventList.Add(rEvent);
        }

        bool enableItemEvent = eventData["event_item_enable"].AsBool;
        if (enableItemEvent)
        {
            ReplayEventData rEvent = new ReplayEventData();
            rEvent.eventId = ReplayEvent.LuckyItem;
            rEvent.currTime = 0;
            rEvent.delayTime = 0.30f;
            rEvent.itemCount = eventData["event_item_count"].AsInt;
            // Entry i of each list comes from index i of the item_type, item_index and item_amount
            // arrays; with a count of 0 the lists stay null.
            if (rEvent.itemCount > 0)
            {
                rEvent.itemTypeList = new List<int>();
                rEvent.itemIndexList = new List<int>();
                rEvent.itemAmountList = new List<int>();
                for (int i = 0 ; i < rEvent.itemCount ; ++i)
                {
                    rEvent.itemTypeList.Add(eventData["item_type"][i].AsInt);
                    rEvent.itemIndexList.Add(eventData["item_index"][i].AsInt);
                    rEvent.itemAmountList.Add(eventData["item_amount"][i].AsInt);
                }
            }
            eventList.Add(rEvent);
        }

        bool enableSkillEvent = eventData["event_skill_enable"].AsBool;
        if (enableSkillEvent)
        {
            ReplayEventData rEvent = new ReplayEventData();
            rEvent.eventId = ReplayEvent.CharSkill;
            rEvent.currTime = 0;
            rEvent.delayTime = 0.25f;
            rEvent.serialID = eventData["event_skill_serial_id"].AsLong;
            rEvent.skillCount = eventData["event_skill_count"].AsInt;
            // The skill lists follow the same rule: they are filled from char_index, char_grade
            // and char_level by index, and stay null when the count is 0.
            if (rEvent.skillCount > 0)
            {
                rEvent.charIndexList = new List<int>();
                rEvent.charGradeList = new List<int>();
                rEvent.charLevelList = new List<int>();
                for (int i = 0 ; i < rEvent.skillCount ; ++i)
                {
                    rEvent.charIndexList.Add(eventData["char_index"][i].AsInt);
                    rEvent.charGradeList.Add(eventData["char_grade"][i].AsInt);
                    rEvent.charLevelList.Add(eventData["char_level"][i].AsInt);
                }
            }
            eventList.Add(rEvent);
        }
    }

    /// <summary>
    /// Starts the finish timer from whatever state is current.
    /// </summary>
    public void SendShotResult()
    {
        this.ChangeState(ReplayState.FinishWait);
    }

    public ReplayState GetReplayState()
    {
        return state;
    }
} // class VideoReplay
