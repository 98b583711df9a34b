/*
 * Runs one carom billiards match (three-cushion or four-ball) on the client, including practice,
 * mission, 1v1, race, club and replay variants. The current MatchType and a MatchState machine
 * decide behaviour. Network callbacks such as OnBallRandomRoll, NextTurn, SetScore and
 * RecvTurnUserPosAndRotate change state, and UpdateFrame advances the machine each frame. During
 * Shot it scores from physics collision events and, once the balls stop, sends the result and the
 * table layout to the server. OnEnter must run first to publish the static instance and build the
 * players; OnEnerRejoin also queues a rejoin restore for a later frame. Ball layouts are kept in
 * PlayerPrefs and a local save between shots.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LordeTec
{
    /// <summary>
    /// Only one match is reachable at a time, through the static Instant that OnEnter sets and
    /// OnExit clears; most members index players[0] and players[1], so they assume OnEnter has
    /// already filled both seats.
    /// </summary>
    public class Cushion3Match
    {
        public const int MAX_RANK_NUM = 8;
        /// <summary>
        /// PlayerPrefs key holding players[0]'s cue ball as the integer value of Ball3CushionType;
        /// written on the first turn and read back by LoadPlayerPrefs and the 1v1 rejoin path.
        /// </summary>
        public const string BALL3_KEY = "ball3_key";
        /// <summary>
        /// PlayerPrefs key for a flat float array of x, y, z per ball in index order, so a table of
        /// balls.nr balls stores balls.nr * 3 floats.
        /// </summary>
        public const string BALL3_INITPOS_BALL_KEY = "ball3_initpos_ball";
        /// <summary>
        /// PlayerPrefs key for each ball's three orientation vectors flattened as x, y, z, which is
        /// nine floats per ball in index order.
        /// </summary>
        public const string BALL3_INITROT_BALL_KEY = "ball3_initrot_ball";
        /// <summary>
        /// Set by OnEnter and cleared to null by OnExit; other code reaches the running match
        /// through the Instant property.
        /// </summary>
        private static Cushion3Match _Instant = null;
        private bool matchUserGameOut = false;
        /// <summary>
        /// Fixed at OnEnter; every isXxxMatch predicate below reads this field rather than
        /// GlobalGameData, so it stays stable for the whole match.
        /// </summary>
        private MatchType currMacthType = MatchType.Exercise;
        private MatchState matchState = MatchState.None;
        private List<NetMatchSync> netSyncList = new List<NetMatchSync>();
        /// <summary>
        /// Exactly two seats. In 1v1 play players[0] is the side isMyTurn compares against; in race
        /// modes the seats are overwritten with the first two race players on Start or
        /// AssignRacePlayerToPlayer.
        /// </summary>
        private Player[] players = new Player[2];
        /// <summary>
        /// Used instead of players by GetPlayerFromSerialID and GetPlayer in race and club race;
        /// SortRacePlayer reorders it in race mode only.
        /// </summary>
        private List<Player> racePlayers = new List<Player>();            // 경쟁전일때 플레이어 정보
        public ExerciseCushion3Match exerciseMatch = null;                // 연습모드 관련 정보
        public VideoReplay videoReplay = null;                            // 비디오 리플레이
        public GameReplay gameReplay = null;
        ClubTeamManager     clubTeamMgr = new ClubTeamManager();          // 경쟁전(클럽)일때 클럽팀 정보
        private PlayerAI playerAI = null;                                 // 플레이어 AI
        /// <summary>
        /// Match length in seconds; the default of 300 is replaced in ProcEnter per mode and later
        /// by rejoin, ClubTournamentRemainTime and SetRaceExtraTime.
        /// </summary>
        private float totMatchTime = 300.0f;
        /// <summary>
        /// Set by SetRaceWinnerSerialID; in race ShotWait, a local winner who runs out of time has
        /// an empty shot submitted on their behalf.
        /// </summary>
        private long winnerSerialID = 0;
        /// <summary>
        /// True until the first NextTurn finishes; during that call cue balls are handed out and
        /// the choice is saved under BALL3_KEY. The rejoin paths clear it because colours are
        /// restored instead.
        /// </summary>
        private bool firstTurn = true;
        /// <summary>
        /// Guard so UpdateOnce shows the intro at most once per match.
        /// </summary>
        private bool onceUpdate = true;
        /// <summary>
        /// Set by OnEnerRejoin and cleared after UpdateFrame runs the matching ProcEnterRejoin
        /// method, so the restore happens after OnEnter has built the seats.
        /// </summary>
        private bool isNeedRejoinProc = false;                            // rejoin 처리가 필요한 상태
        /// <summary>
        /// Key for GetCurrTurnPlayer; stays 0 until NextTurn or a rejoin restore assigns it, so
        /// turn lookups before then find no player.
        /// </summary>
        private long currTurnSerialID = 0;
        private float currMatchTime = 0.0f;                               // 현재까지의 진행 시간 : 방장의 macssesion 타임을 동기화 시킨다.
        private float playMatchTime = 0.0f;                               // 현재까지의 실제 플레이 시간
        /// <summary>
        /// Reset to 0 on entering Shot and advanced only while in Shot or ShotResultWait.
        /// </summary>
        private float currShotStateTime = 0.0f;                           // 현재 Shot 의 진행 시간.
        /// <summary>
        /// Seed received in OnBallRandomRoll and passed to the random roll, so every client rolls
        /// the same opening layout.
        /// </summary>
        private int syncRandomSeed = 0;
        /// <summary>
        /// How many physics events were seen on the last scan. Update3CushionScoreCheck rescans
        /// only when the event list has grown past it; entering Shot resets it to 0.
        /// </summary>
        private int event3CushionCount = 0;
        /// <summary>
        /// When true, a missed or fouled four-ball race shot swaps the shooter's cue ball between
        /// white and yellow in SendShotResult.
        /// </summary>
        private bool isRaceCueBallChange = false;
        /// <summary>
        /// Result of the current shot. RuleNone means not yet decided, and both score checks return
        /// early once it holds anything else, so a decided shot is not re-scored on later frames.
        /// </summary>
        private Rule3CushionType shotRuleResult = Rule3CushionType.RuleNone;
        /// <summary>
        /// Captured from the physics engine in SendShotResult and sent with the shot result.
        /// </summary>
        private int first_collision_ball_id;
        /// <summary>
        /// Filled by RefreshSendBallPosAndRot with one entry per in-game ball; x and y are the
        /// position and z carries the ball index instead of height.
        /// </summary>
        private List<Vect> tablePosList = new List<Vect>();
        /// <summary>
        /// Three orientation vectors per in-game ball, in the same ball order as tablePosList.
        /// </summary>
        private List<Vect> tableRotList = new List<Vect>();
        private List<int> recvBallInfo = new List<int>();
        /// <summary>
        /// Latest table layout from the server, decoded from bytes. Each position's z is a ball
        /// index and recvRotInfo holds three vectors per position entry; all three lists are
        /// cleared on entering Shot.
        /// </summary>
        private List<Vect> recvPosInfo = new List<Vect>();
        private List<Vect> recvRotInfo = new List<Vect>();

        /// <summary>
        /// Set once the cue ball touches any object ball in a three-cushion shot and cleared by
        /// NextTurn; SendShotResult uses it to spot a shot that touched nothing.
        /// </summary>
        private bool isCushion3BallColli = false;
        /// <summary>
        /// Money on the table in betting three-cushion; updated by SetTableAndTakeMoney, rejoin and
        /// video replay data.
        /// </summary>
        private long cushion3TableMoney = 0;
        /// <summary>
        /// Makes the finish-with-three-cushion toast in NextTurn appear only once per match.
        /// </summary>
        private bool mode4Ball3CushionEnd = false;

        /// <summary>
        /// Pattern recogniser; started on entering Shot, stopped on entering ShotWait and ticked by
        /// both score checks. It supplies names for banners, card scores and shot clips.
        /// </summary>
        private CaromBilliardsPattern caromPatternManager = new CaromBilliardsPattern();
        /// <summary>
        /// matchPattern fields hold a recognised pattern; the tried fields keep the last candidate
        /// when none was recognised. Setting one pair clears the other in Update3CushionScoreCheck.
        /// </summary>
        private _3CUSHION_PATTERN matchPatternEnum = _3CUSHION_PATTERN.NONE;
        private _3CUSHION_PATTERN triedPatternEnum = _3CUSHION_PATTERN.NONE;
        private string matchPatternName = string.Empty;
        private string triedPatternName = string.Empty;
        /// <summary>
        /// Set when an active foul guard absorbs a foul, which also stops both score checks for the
        /// rest of the shot; NextTurn clears it.
        /// </summary>
        private bool foulGuardSuccess = false;

        // Observer
        private int observerTurnCount = 0;
        /// <summary>
        /// -1 until ClubTournamentRemainTime computes it. Observers stay in BallRandomRollWait
        /// while it is negative, then replay this many fixed physics steps to catch up with the
        /// live table.
        /// </summary>
        private int seendRandRollTapeCount = -1;

        /// <summary>
        /// Local copy of the ball layout and last shot; used to undo a turn, to check item use and,
        /// on race rejoin, to replay a shot that was in flight.
        /// </summary>
        private Cushion3BallDataLocalSave ballLocalData = new Cushion3BallDataLocalSave();

        /// <summary>
        /// Reused by each state with its own duration: 0.3 s before the roll, 1 s after it starts,
        /// and 0.5 s minimum after a shot before finish checks.
        /// </summary>
        private ElapsedTimer stateTimer = new ElapsedTimer();
        /// <summary>
        /// Five-second repeating timer started on entering ShotWait, used by UpdateExt for periodic
        /// state reports during the local player's turn.
        /// </summary>
        private ElapsedTimer extTimer = new ElapsedTimer();

        /// <summary>
        /// Returns the recognised pattern name, falling back to the last candidate name when no
        /// pattern matched this shot.
        /// </summary>
        public string GetPatternName()
        {
            if (matchPatternName.Equals(string.Empty))
            {
                return triedPatternName;
            }
            
            return matchPatternName;
        }

        /// <summary>
        /// Same fallback as GetPatternName, but for the enum value.
        /// </summary>
        public _3CUSHION_PATTERN GetPatternEnum()
        {
            if (matchPatternEnum == _3CUSHION_PATTERN.NONE)
                return triedPatternEnum;
            else
                return matchPatternEnum;
        }

        public static Cushion3Match Instant { get { return _Instant; } }
        public MatchType CurrMatchType { get { return currMacthType; } }
        /// <summary>
        /// Reports NetMatchSyncStep.None whatever the match state.
        /// </summary>
        public NetMatchSyncStep CurrNetMatchSyncStep { get { return NetMatchSyncStep.None; } }

        /// <summary>
        /// Video replay reports 0 and mission stages ask MissionStageMatch. Otherwise the result is
        /// total minus elapsed, clamped at 0: with 300 total and 120 elapsed it returns 180, and
        /// with 310 elapsed it returns 0.
        /// </summary>
        public float RemainMatchTime()
        {
            if (GlobalGameData.Instant.videoReplay == true)
                return 0;
            if (GlobalGameData.Instant.matchType == MatchType.MissionStage)
            {
                return MissionStageMatch.Instant.GetRemainTime();
            }
            float remaintime = totMatchTime - currMatchTime;
            if (remaintime < 0.0f) remaintime = 0.0f;
            return remaintime;
        }
        
        public float GetCurrShotStateTime() { return currShotStateTime; }
        
        /// <summary>
        /// Any game mode other than Mode3Cushion is scored with the four-ball table.
        /// </summary>
        public int GetRuleScore(Rule3CushionType ruleType)
        {
            if (GlobalGameData.Instant.gameMode == GameMode.Mode3Cushion)
            {
                return Get3CushionRuleToScore(ruleType);
            }
            else
            {
                return Get4BallRuleToScore(ruleType);
            }
        }

        /// <summary>
        /// Extra point for a shot taken with a Legend-class cue. Results ordered before
        /// Rule7Cushion and fouls get nothing; the remote setting then decides where the bonus
        /// applies: None disables it, All allows it in any match, and any other value allows it
        /// only in race or club race.
        /// </summary>
        public int GetLegendCueAddScore(Rule3CushionType ruleType)
        {
            if (ruleType < Rule3CushionType.Rule7Cushion || ruleType == Rule3CushionType.RuleFoul)
                return 0;

            SkillGameMode mode = PAM.Instant.GetLegendAddScoreRaceOnly();
            if (mode == SkillGameMode.None)
                return 0;

            bool isLegendCue = false;
            // The shooter's cue decides: the local cue on the local turn, otherwise the
            // opponent's. isMyTurn is true throughout practice and race modes, so those always
            // check the local cue.
            if (isMyTurn())
            {
                // Legend itself or any rareness ordered at or above InfinityLegend counts.
                if (CueModel.MyCue.Rareness == CueRareness.Legend || CueModel.MyCue.Rareness >= CueRareness.InfinityLegend)
                    isLegendCue = true;
            }
            else
            {
                if (CueModel.OpponentCue.Rareness == CueRareness.Legend || CueModel.OpponentCue.Rareness >= CueRareness.InfinityLegend)
                    isLegendCue = true;
            }
            
            if (isLegendCue == false)
                return 0;

            if (mode == SkillGameMode.All)
                return 1;


            if (isRaceMatch() || isClubRaceMatch())
                return 1;

            return 0;
        }
        
        /// <summary>
        /// Base score for a three-cushion result: zero to two cushions give 0, a plain
        /// three-cushion gives 1 unless the room scores only outside-rail shots (then 0), and each
        /// listed outside-rail result gives 2. Values not listed, such as RuleNone and RuleFoul,
        /// start at 0. Caps and the cue bonus follow.
        /// </summary>
        public int Get3CushionRuleToScore(Rule3CushionType ruleType)
        {
            int score = 0;
            switch (ruleType)
            {
                case Rule3CushionType.Rule0Cushion:
                case Rule3CushionType.Rule1Cushion:
                case Rule3CushionType.Rule2Cushion:
                    break;

                case Rule3CushionType.Rule3Cushion:
                    if (MatchHelper.is3CushionOutsideRailScore() == true)
                        score = 0;
                    else
                        score = 1;
                    break;

                case Rule3CushionType.Rule1OutsideRail:
                    score = 2;
                    break;

                case Rule3CushionType.Rule2OutsideRail:
                    score = 2;
                    break;

                case Rule3CushionType.Rule3OutsideRail:
                case Rule3CushionType.Rule4OutsideRail:
                case Rule3CushionType.Rule5OutsideRail:
                case Rule3CushionType.Rule6OutsideRail:
                case Rule3CushionType.Rule7OutsideRail:
                case Rule3CushionType.Rule8OutsideRail:
                case Rule3CushionType.Rule9OutsideRail:
					case Rule3CushionType.Rule10OutsideRail:
                    score = 2;
                    break;
            }


            // In club tournament matches with this option on, a 2-point shot counts as 1.
            if (PAM.Instant.isClubTournamentScore1() == true)
            {
                if (score == 2)
                {
                    if (GlobalGameData.Instant.matchType == MatchType.ClubTournamentPrematch ||
                        GlobalGameData.Instant.matchType == MatchType.ClubTournament)
                    {
                        score = 1;
                    }
                }
            }

            // Card mode caps the base score; with a limit of 1, an outside-rail shot scores 1
            // instead of 2.
            if (MatchHelper.isCardMode() == true)
            {
                if (score > PAM.Instant.GetCardModeScoreLimit())
                    score = PAM.Instant.GetCardModeScoreLimit();
            }

            // The cue bonus is added after both caps, so a capped outside-rail shot at a limit of
            // 1 still reaches 2 with a Legend cue.
            score += GetLegendCueAddScore(ruleType);

            return score;
        }

        /// <summary>
        /// Four-ball scoring: RuleNone and RuleFoul cost 1 point and every other result earns 1,
        /// plus the cue bonus. A Rule7Cushion make with a Legend cue in an eligible match scores 2.
        /// </summary>
        public int Get4BallRuleToScore(Rule3CushionType ruleType)
        {
            int score = 0;
            if (ruleType == Rule3CushionType.RuleNone)
            {
                score = -1;
            }
            else if (ruleType == Rule3CushionType.RuleFoul)
            {
                score = -1;
            }
            else
            {
                score = 1;
            }

            score += GetLegendCueAddScore(ruleType);

            return score;
        }

        /// <summary>
        /// Restores the saved cue ball colour and the saved opening layout for 1v1-style matches;
        /// replays, race, club race and club tournament return at once. Arrays are read with
        /// balls.nr * 3 and balls.nr * 9 reads, so they must come from SavePlayerPrefs on a table
        /// of the same size.
        /// </summary>
        private void LoadPlayerPrefs()
        {
            if (MatchHelper.isVideoOrGameReplay() == true)      return;
            if (isRaceMatch() == true || isClubRaceMatch() == true || isClubTournamentMatch() == true)
                                                                return;

            players[0].cushionBall = (Ball3CushionType)PlayerPrefsX.GetInt(BALL3_KEY);
            // players[1] takes white unless players[0] already holds it, in which case it takes
            // yellow.
            players[1].cushionBall = Ball3CushionType.BallWhite;
            if (players[0].cushionBall == Ball3CushionType.BallWhite)
            {
                players[1].cushionBall = Ball3CushionType.BallYellow;
            }

            float[] dataPos = PlayerPrefsX.GetFloatArray(BALL3_INITPOS_BALL_KEY);
            // Only a non-empty array overwrites the table; otherwise the layout set up before this
            // call is kept.
            if (dataPos != null && dataPos.Length > 0)
            {
                int index = 0;
                BallsType balls = GameManager.Instant.GetBallsType();
                for (int ii = 0; ii < balls.nr; ii++)
                {
                    balls.ball[ii].r.x = dataPos[index++];
                    balls.ball[ii].r.y = dataPos[index++];
                    balls.ball[ii].r.z = dataPos[index++];
                }
            }

            float[] loadBallInitRot = PlayerPrefsX.GetFloatArray(BALL3_INITROT_BALL_KEY);
            if (loadBallInitRot != null && loadBallInitRot.Length > 0)
            {
                int index = 0;
                BallsType balls = GameManager.Instant.GetBallsType();
                for (int ii = 0; ii < balls.nr; ii++)
                {
                    for (int jj = 0; jj < 3; jj++)
                    {
                        balls.ball[ii].b[jj].x = loadBallInitRot[index++];
                        balls.ball[ii].b[jj].y = loadBallInitRot[index++];
                        balls.ball[ii].b[jj].z = loadBallInitRot[index++];
                    }
                }
            }
        }

        /// <summary>
        /// Writes the item named by key. Race and club race never persist; the layout keys are
        /// written after the random roll and deleted once the server confirms a shot.
        /// </summary>
        private void SavePlayerPrefs(string key)
        {
            if (isRaceMatch() == true)      return;
            if (isClubRaceMatch() == true)  return;

            if (key == BALL3_KEY)
            {
                PlayerPrefsX.SetInt(BALL3_KEY, (int)players[0].cushionBall);
            }
            else if (key == BALL3_INITPOS_BALL_KEY)
            {
                // Flattened as x, y, z per ball in index order, the same layout LoadPlayerPrefs
                // reads back.
                List<double> tempList = new List<double>();
                BallsType balls = GameManager.Instant.GetBallsType();
                for (int ii = 0; ii < balls.nr; ii++)
                {
                    tempList.Add(balls.ball[ii].r.x);
                    tempList.Add(balls.ball[ii].r.y);
                    tempList.Add(balls.ball[ii].r.z);
                }

                double[] resultList = tempList.ToArray();
                float[] dataList = new float[resultList.Length];
                for (int ii = 0; ii < resultList.Length; ii++)
                {
                    // Narrowed from double to float for storage, so restored positions keep only
                    // float precision.
                    dataList[ii] = (float)resultList[ii];
                }

                PlayerPrefsX.SetFloatArray(BALL3_INITPOS_BALL_KEY, dataList);
            }
            else if (key == BALL3_INITROT_BALL_KEY)
            {
                // Three orientation vectors per ball, nine floats each, matching the loop in
                // LoadPlayerPrefs.
                List<double> tempList = new List<double>();
                BallsType balls = GameManager.Instant.GetBallsType();
                for (int ii = 0; ii < balls.nr; ii++)
                {
                    for (int jj = 0; jj < 3; jj++)
                    {
                        tempList.Add(balls.ball[ii].b[jj].x);
                        tempList.Add(balls.ball[ii].b[jj].y);
                        tempList.Add(balls.ball[ii].b[jj].z);
                    }
                }

                double[] resultList = tempList.ToArray();
                float[] dataList = new float[resultList.Length];
                for (int ii = 0; ii < resultList.Length; ii++)
                {
                    dataList[ii] = (float)resultList[ii];
                }

                PlayerPrefsX.SetFloatArray(BALL3_INITROT_BALL_KEY, dataList);
            }
        }

        private void DeletePlayerPrefs(string key)
        {
            PlayerPrefsX.DeleteKey(key);
        }

        /// <summary>
        /// Binds UI component 0 to players[0] and component 1 to players[1], then refreshes the cue
        /// visuals. Call it again whenever a seat is replaced so the panels show the right player.
        /// </summary>
        void SetPlayerUIData()
        {
            PlayerUI otherPlayerUI = InGameUI.Instant.GetPlayerUIComponent(0);
            PlayerUI myPlayerUI = InGameUI.Instant.GetPlayerUIComponent(1);
            otherPlayerUI.ownerPlayer = players[0];
            myPlayerUI.ownerPlayer = players[1];

            otherPlayerUI.SetUserData();
            myPlayerUI.SetUserData();

            CueController.Instant.ResetCueTexture();
            CueMasseUI.Instant.ChangeCue();
        }

        /// <summary>
        /// Builds the two seats with their array indices and sets up one of three paths: video
        /// replay, game replay or a live match. Only the live path sets the match length per mode,
        /// registers the game record and plays the opening sounds.
        /// </summary>
        void ProcEnter(MatchType matchType)
        {
            currMacthType = matchType;
            if (MatchHelper.isVideoReplay() == true)
            {
                for (int ii = 0; ii < 2; ii++)
                {
                    players[ii] = new Player();
                    players[ii].arrayIndex = ii;
                }
                videoReplay = new VideoReplay();
                videoReplay.OnCushion3Enter(this);
            }
            else if (MatchHelper.isGameReplay() == true)
            {
                for (int ii = 0; ii < 2; ii++)
                {
                    players[ii] = new Player();
                    players[ii].arrayIndex = ii;
                }
                totMatchTime = RoomUtils.RoomTime();
                gameReplay = new GameReplay();
                gameReplay.OnEnter(this);
                MonoSingleton<JukeBox>.Instant.Play("RACK");
                MonoSingleton<JukeBox>.Instant.Play("GAME_START");
            }
            else
            {
                // With no rejoin info this is a fresh match, so old local ball saves are wiped; a
                // rejoin keeps them so ReconnectSync can restore a shot in flight.
                if (MonoSingleton<NetData>.Instant.MatchRejoin == null)
                {
                    Cushion3BallDataLocalSave.ClearAllData();
                }

                for (int ii = 0; ii < 2; ii++)
                {
                    players[ii] = new Player();
                    players[ii].arrayIndex = ii;
                }
                if (isExerciseMatch() == true)
                {
                    // Practice and mission use a 600-second clock, a fixed grade of 101 and the
                    // white ball for both seats, and both seats take the locally stored extra aim
                    // count.
                    totMatchTime = 600;
                    ProfileAccount profile = MonoSingleton<NetData>.Instant.AccountProfile.account;
                    players[0].grade = 101;
                    players[1].grade = 101;                    
                    players[0].cushionBall = Ball3CushionType.BallWhite;
                    players[1].cushionBall = Ball3CushionType.BallWhite;
                    players[0].SetExtraAimCount(PlayerPrefsX.GetInt("my_extra_aim_count"));
                    players[1].SetExtraAimCount(PlayerPrefsX.GetInt("my_extra_aim_count"));

                    exerciseMatch = new ExerciseCushion3Match();
                    exerciseMatch.OnEnter(this);
                }
                else if (isClubRaceMatch() == true)
                {
                    // Club race length comes from the league table row for the current league
                    // state.
                    BS_CLUB_LEAGUE leageTableInfo = TableUtil.clubLeagueTable(UIModelManager.ClubBattle.LeagueState);
                    totMatchTime = leageTableInfo.GameTime;
                }
                else
                {
                    totMatchTime = RoomUtils.RoomTime();
                }

                GameRecordManager.Instant.RegisterEvent();
                // Mission stages play no sounds, and race and club race skip the start jingle.
                if (isMissionStage() == false)
                {
                    MonoSingleton<JukeBox>.Instant.Play("RACK");
                    if (isRaceMatch() == false && isClubRaceMatch() == false)
                        MonoSingleton<JukeBox>.Instant.Play("GAME_START");
                }
            }
        }

        /// <summary>
        /// Rebuilds a 1v1-style match from the server's rejoin info after a reconnect. Elapsed time
        /// is total minus matchTime / 1000, so 300 total and 120000 give 180 elapsed. It relies on
        /// ProcEnter having set totMatchTime and the seats, which is why UpdateFrame runs it on a
        /// frame after OnEnter.
        /// </summary>
        void ProcEnterRejoin1Vs1()
        {
            firstTurn = false;
            MatchRejoinInfo myInfo = MonoSingleton<NetData>.Instant.MatchRejoin;
            currMatchTime = totMatchTime - (float)myInfo.matchTime / 1000.0f;
            playMatchTime = currMatchTime;

            // players[0] is filled from MatchPlayer1 and players[1] from MatchPlayer2, whatever
            // the local variable names suggest.
            Player myPlayer1 = GetPlayer(0);
            Player otherPlayer1 = GetPlayer(1);
            MatchPlayerInfo otherPlayer2 = MonoSingleton<NetData>.Instant.MatchPlayer1;
            MatchPlayerInfo myPlayer2 = MonoSingleton<NetData>.Instant.MatchPlayer2;

            myPlayer1.serialID = otherPlayer2.serialID;
            myPlayer1.nickName = otherPlayer2.nickName;
            myPlayer1.grade = otherPlayer2.grade;
            myPlayer1.lv = otherPlayer2.lv;
            myPlayer1.userProfile = otherPlayer2.profileURL;
            myPlayer1.avatar = otherPlayer2.avatar;
            myPlayer1.profileBorder = otherPlayer2.profileBorder;

            // players[0]'s score comes from the ballState field and players[1]'s from matchState.
            myPlayer1.SetCushionScore(myInfo.ballState);

            // Only participants restore a stored extra aim count; observers get none, and neither
            // side is flagged as AI for them.
            if (MonoSingleton<NetData>.Instant.isMyObserver() == false)
            {
                myPlayer1.SetExtraAimCount(PlayerPrefsX.GetInt("my_extra_aim_count"));
                myPlayer1.aiPlayer = false;
            }
            else
            {
                myPlayer1.aiPlayer = false;
            }

            otherPlayer1.serialID = myPlayer2.serialID;
            otherPlayer1.nickName = myPlayer2.nickName;
            otherPlayer1.grade = myPlayer2.grade;
            otherPlayer1.lv = myPlayer2.lv;
            otherPlayer1.userProfile = myPlayer2.profileURL;
            otherPlayer1.SetCushionScore(myInfo.matchState);

            otherPlayer1.avatar = myPlayer2.avatar;
            otherPlayer1.profileBorder = myPlayer2.profileBorder;

            if (MonoSingleton<NetData>.Instant.isMyObserver() == false)
            {
                otherPlayer1.SetExtraAimCount(PlayerPrefsX.GetInt("other_extra_aim_count"));
                otherPlayer1.aiPlayer = myPlayer2.aiPlayer;
            }
            else
            {
                otherPlayer1.aiPlayer = false;
            }

            // Money and combo are restored only in three-cushion; the combo goes to whichever seat
            // holds the turn.
            if (GlobalGameData.Instant.gameMode == GameMode.Mode3Cushion)
            {
                myPlayer1.havingCoin = otherPlayer2.havingMoney;
                myPlayer1.takeMoney = otherPlayer2.takeMyMoney;

                otherPlayer1.havingCoin = myPlayer2.havingMoney;
                otherPlayer1.takeMoney = myPlayer2.takeMyMoney;

                if (myPlayer1.serialID == myInfo.turnPlayer)
                {
                    myPlayer1.SetCushionCombo(myInfo.comboCount);
                }
                else
                {
                    otherPlayer1.SetCushionCombo(myInfo.comboCount);
                }

                // The table money panel is shown only when money is actually on the table.
                if (myInfo.tableMoney > 0)
                {
                    cushion3TableMoney = myInfo.tableMoney;
                    InGameWinPrize.Instant.ShowCushion3TableMoneyUI();
                }
            }

            // All balls are flagged in play before the received layout is applied over them.
            BallsType balls = GameManager.Instant.GetBallsType();
            for (int ii = 0; ii < balls.nr; ii++)
            {
                balls.ball[ii].in_game = true;
            }

            recvPosInfo = BallMathConverter.ConvertByteListToVectList(myInfo.tableBytePosInfo);
            recvRotInfo = BallMathConverter.ConvertByteListToVectList(myInfo.tableByteRotInfo);
            ApplyRecvShotResultTurnUserData();

            // Observers have no local prefs, so colours come from myBall (0 gives players[0] the
            // white ball) and the club match remaining time is requested. Participants reload
            // their stored colour instead.
            if (MonoSingleton<NetData>.Instant.isMyObserver() == true)
            {
                if (myInfo.myBall == 0)
                {
                    myPlayer1.cushionBall = Ball3CushionType.BallWhite;
                    otherPlayer1.cushionBall = Ball3CushionType.BallYellow;
                }
                else
                {
                    myPlayer1.cushionBall = Ball3CushionType.BallYellow;
                    otherPlayer1.cushionBall = Ball3CushionType.BallWhite;
                }
                MonoSingleton<NetworkSession>.Instant.On_rq_clubmtr_remain_time();
            }
            else
            {
                // The colour assignment is repeated after LoadPlayerPrefs so it also happens when
                // that method returns early, for example in a club tournament.
                LoadPlayerPrefs();
                players[0].cushionBall = (Ball3CushionType)PlayerPrefsX.GetInt(BALL3_KEY);
                players[1].cushionBall = Ball3CushionType.BallWhite;
                if (players[0].cushionBall == Ball3CushionType.BallWhite)
                {
                    players[1].cushionBall = Ball3CushionType.BallYellow;
                }
            }
            currTurnSerialID = myInfo.turnPlayer;
            if (MonoSingleton<NetData>.Instant.isMyObserver() == true)
            {
                // An observer joining before any shot only binds the UI and keeps the current
                // state; the next NextTurn will assign turn and colours.
                observerTurnCount = myInfo.shotTurnCount;
                if (myInfo.shotTurnCount <= 0)
                {
                    SetPlayerUIData();
                    return;
                }
            }
            if (myPlayer1.serialID == myInfo.turnPlayer)
            {
                myPlayer1.SetPlayTurn(PlayTurn.TurnOn);
                otherPlayer1.SetPlayTurn(PlayTurn.TurnOff);
            }
            else
            {
                otherPlayer1.SetPlayTurn(PlayTurn.TurnOn);
                myPlayer1.SetPlayTurn(PlayTurn.TurnOff);
            }

            // Turn time and remaining turn time arrive as integers and are divided by 1000 before
            // being stored.
            Player currTurnPlayer = GetCurrTurnPlayer();
            currTurnPlayer.SetPlayTurnTime((float)myInfo.turnTime / 1000.0f);
            currTurnPlayer.SetPlayRemainTime((float)myInfo.remainTime / 1000.0f);

            if (BallSpinUI.Instant != null)
                BallSpinUI.Instant.Reset();
            BallSpinButtonUI.Instant.Reset();
            CueControlTurnOn();
            RuleCallMarkUI.Instant.TurnOff();

            SetPlayerUIData();

            // The shooter's Ball3CushionType value is used directly as the physics cue ball index.
            GameManager.Instant.SetCueBallIndex((int)GetCurrTurnPlayer().cushionBall);

            PlayerUI playerUI = null;
            // Non-zero scores are redrawn on each panel through Show3CushionEffect, and
            // three-cushion panels also refresh their money display.
            for (int ii = 0; ii < 2; ii++)
            {
                playerUI = InGameUI.Instant.GetPlayerUIComponent(ii);
                if (players[ii].CushionScore != 0)
                {
                    playerUI.Show3CushionEffect(players[ii].CushionScore, false, true);
                }

                if (GlobalGameData.Instant.gameMode == GameMode.Mode3Cushion)
                {
                    playerUI.ChangeCushion3Money();
                }
            }

            if (isClubTournamentPreMatch() == true)
            {
                InGameClubTourneyPrematchUI.Instant.UpatePlayerScore();
            }

            ChangeMatchState(MatchState.ShotWait);
        }

        /// <summary>
        /// Rebuilds a race after a reconnect: the local player comes from the account, every other
        /// group member is created from GroupPlayerInfo, and the local player takes the turn. If
        /// the local save holds a shot in flight, that shot is fired again so it is scored.
        /// </summary>
        void ProcEnterRejoinRace()
        {
            firstTurn = false;
            MatchRejoinInfo myInfo = MonoSingleton<NetData>.Instant.MatchRejoin;
            currMatchTime = totMatchTime - (float)myInfo.matchTime / 1000.0f;
            playMatchTime = currMatchTime;

            // players[0] is the seat built in ProcEnter with array index 0; other race players get
            // indices 1, 2 and so on in group order, skipping the local serial.
            Player myPlayer = players[0];
            ProfileAccount account = MonoSingleton<NetData>.Instant.AccountProfile.account;
            myPlayer.serialID = account.serialID;
            myPlayer.nickName = account.nickName;
            myPlayer.grade = account.grade;
            myPlayer.lv = account.lv;
            myPlayer.userProfile = account.profileURL;
            myPlayer.SetExtraAimCount(PlayerPrefsX.GetInt("my_extra_aim_count"));
            myPlayer.SetCushionScore(myInfo.ballState);
            myPlayer.avatar = account.avatar;
            myPlayer.profileBorder = account.profileBorder;

            BallsType balls = GameManager.Instant.GetBallsType();
            for (int ii = 0; ii < balls.nr; ii++)
            {
                balls.ball[ii].in_game = true;
            }

            recvPosInfo = BallMathConverter.ConvertByteListToVectList(myInfo.tableBytePosInfo);
            recvRotInfo = BallMathConverter.ConvertByteListToVectList(myInfo.tableByteRotInfo);
            ApplyRecvShotResultTurnUserData();

            int arrayIndex = 0;
            this.AddRacePlayer(myPlayer);
            arrayIndex++;
            for (int ii = 0; ii < MonoSingleton<NetData>.Instant.GroupMatchUserCount; ii++)
            {
                GroupPlayerInfo groupPlayerInfo = MonoSingleton<NetData>.Instant.GroupPlayerInfo;

                if (account.serialID == MonoSingleton<NetData>.Instant.GroupPlayerInfo.userSerial[ii])  continue;

                Player otherPlayer = new Player();
                otherPlayer.serialID = groupPlayerInfo.userSerial[ii];
                otherPlayer.nickName = groupPlayerInfo.nickname[ii];
                otherPlayer.grade = groupPlayerInfo.grade[ii];
                otherPlayer.lv = groupPlayerInfo.lvl[ii];
                otherPlayer.userProfile = groupPlayerInfo.profile[ii];
                otherPlayer.SetCushionScore(groupPlayerInfo.score[ii]);
                otherPlayer.cushionBall = Ball3CushionType.BallWhite;
                otherPlayer.arrayIndex = arrayIndex;
                otherPlayer.avatar = groupPlayerInfo.avatar[ii];
                otherPlayer.profileBorder = groupPlayerInfo.profileBorder[ii];

                this.AddRacePlayer(otherPlayer);
                arrayIndex++;
            }

            // In race the local player always shoots; players[1] is still the placeholder seat
            // from ProcEnter at this point.
            currTurnSerialID = players[0].serialID;
            players[0].SetPlayTurn(PlayTurn.TurnOn);
            players[1].SetPlayTurn(PlayTurn.TurnOff);

            // The clock is then rebuilt from remainTime on a fixed 300-second total, replacing the
            // value computed from matchTime above; a remainTime of 90000 gives 210 seconds
            // elapsed.
            totMatchTime = 300.0f;
            currMatchTime = totMatchTime - (float)myInfo.remainTime / 1000.0f;
            playMatchTime = currMatchTime;

            if (BallSpinUI.Instant != null)
                BallSpinUI.Instant.Reset();
            BallSpinButtonUI.Instant.Reset();
            CueControlTurnOn();
            RuleCallMarkUI.Instant.TurnOff();

            SetPlayerUIData();

            GameManager.Instant.SetCueBallIndex((int)GetCurrTurnPlayer().cushionBall);

            PlayerUI playerUI = InGameUI.Instant.GetPlayerUIComponent(0);
            playerUI.Show3CushionEffect(players[0].CushionScore, false, true);

            // True means a shot was saved locally but not completed; firing the cue again and
            // entering Shot lets the normal score and finish checks handle it.
            if (ballLocalData.ReconnectSync() == true)
            {
                CueController.Instant.CueShot();
                ChangeMatchState(MatchState.Shot);
            }
            else
            {
                ChangeMatchState(MatchState.ShotWait);
            }
        }

        /// <summary>
        /// Rebuilds a club race after a reconnect. Both seats are filled from the local account,
        /// race players and club teams are re-added from local data, and the team list is sorted
        /// before the turn is handed to players[0].
        /// </summary>
        void ProcEnterRejoinClubRace()
        {
            firstTurn = false;
            MatchRejoinInfo myInfo = MonoSingleton<NetData>.Instant.MatchRejoin;
            currMatchTime = totMatchTime - (float)myInfo.matchTime / 1000.0f;
            playMatchTime = currMatchTime;

            ProfileAccount account = MonoSingleton<NetData>.Instant.AccountProfile.account;
            Player myPlayer = players[0];
            myPlayer.serialID = account.serialID;
            myPlayer.nickName = account.nickName;
            myPlayer.grade = account.grade;
            myPlayer.lv = account.lv;
            myPlayer.userProfile = account.profileURL;
            myPlayer.SetExtraAimCount(PlayerPrefsX.GetInt("my_extra_aim_count"));
            myPlayer.SetCushionScore(myInfo.ballState);
            myPlayer.arrayIndex = 0;
            myPlayer.avatar = account.avatar;
            myPlayer.profileBorder = account.profileBorder;

            Player opponentPlayer = players[1];
            opponentPlayer.serialID = account.serialID;
            opponentPlayer.nickName = account.nickName;
            opponentPlayer.grade = account.grade;
            opponentPlayer.lv = account.lv;
            opponentPlayer.userProfile = account.profileURL;
            opponentPlayer.SetCushionScore(myInfo.ballState);
            opponentPlayer.arrayIndex = 1;
            opponentPlayer.avatar = account.avatar;
            opponentPlayer.profileBorder = account.profileBorder;

            BallsType balls = GameManager.Instant.GetBallsType();
            for (int ii = 0; ii < balls.nr; ii++)
            {
                balls.ball[ii].in_game = true;
            }

            recvPosInfo = BallMathConverter.ConvertByteListToVectList(myInfo.tableBytePosInfo);
            recvRotInfo = BallMathConverter.ConvertByteListToVectList(myInfo.tableByteRotInfo);
            ApplyRecvShotResultTurnUserData();

            this.AddRacePlayer(myPlayer);
            this.AddRacePlayer(opponentPlayer);

            // Every remaining club is re-added with its current battle score before the team list
            // is sorted.
            List<BattleClubData> myClubList = UIModelManager.ClubBattle.RemainingClubsData();
            foreach (var clubItem in myClubList)
            {
                this.AddClubRaceTeam(clubItem.GuildSerial, clubItem.CurrentBattleScore);
            }
            this.GetClubTeamManager().Sort();

            currTurnSerialID = players[0].serialID;
            players[0].SetPlayTurn(PlayTurn.TurnOn);
            players[1].SetPlayTurn(PlayTurn.TurnOff);

            if (BallSpinUI.Instant != null)
                BallSpinUI.Instant.Reset();
            BallSpinButtonUI.Instant.Reset();
            CueControlTurnOn();
            RuleCallMarkUI.Instant.TurnOff();

            SetPlayerUIData();

            GameManager.Instant.SetCueBallIndex((int)GetCurrTurnPlayer().cushionBall);

            if (ballLocalData.ReconnectSync() == true)
            {
                CueController.Instant.CueShot();
                ChangeMatchState(MatchState.Shot);
            }
            else
            {
                ChangeMatchState(MatchState.ShotWait);
            }
        }

        #region update1

        /// <summary>
        /// Shows the intro on the first frame outside race and club race. Mission stages show it
        /// with no delay; other modes show it after 0.5 s, and only when this is not a rejoin.
        /// </summary>
        void UpdateOnce(float fElapsed)
        {
            if (onceUpdate == true)
            {
                if (isRaceMatch() == false && isClubRaceMatch() == false)
                {
                    if (isMissionStage())
                    {
                        InGameUI.Instant.ShowGameIntroUI(0.0f);
                    }
                    else
                    {
                        if (MonoSingleton<NetData>.Instant.MatchRejoin == null)
                        {
                            if (MonoSingleton<NetData>.Instant.isMyObserver() == false)
                                InGameUI.Instant.ShowGameIntroUI(0.5f);
                            else
                                InGameUI.Instant.ShowGameIntroUI(0.5f);
                        }
                    }

                }
                onceUpdate = false;
            }
        }

        /// <summary>
        /// Waits for the post-roll timer and for the balls to stop, checks ball placement, then
        /// moves on to card actions or the start request. Outside mission stages the rolled layout
        /// is saved first, so a reconnect before the first shot can restore it.
        /// </summary>
        void UpdateRandomRollFinish(float fElapsed)
        {
            stateTimer.UpdateFrame(fElapsed);
            
            if (stateTimer.isFinish() == true && GameManager.Instant.isShotFinish() == true)
            {
                GameManager.Instant.ValidAreaCheck();
                
                if (isMissionStage() == false)
                {
                    SavePlayerPrefs(BALL3_INITPOS_BALL_KEY);
                    SavePlayerPrefs(BALL3_INITROT_BALL_KEY);
                    ballLocalData.LocalSaveBallData();
                    // Any saved shot from an earlier turn is discarded so ReconnectSync will not
                    // replay it over the new layout.
                    Cushion3BallDataLocalSave.ClearData("c3_shotdata");
                }

                if (MatchHelper.isCardMode() == true)
                {
                    ChangeMatchState(MatchState.CardAction);
                }
                else
                {
                    ChangeMatchState(MatchState.StartWait);
                    MonoSingleton<NetworkSession>.Instant.On_rq_pvp_start();
                }

                // In a club tournament the participant also sends the rolled layout to the server;
                // observers skip this because they only mirror the table.
                if (isClubTournamentMatch() == true && MonoSingleton<NetData>.Instant.isMyObserver() == false)
                {
                    RefreshSendBallPosAndRot();
                    MonoSingleton<NetworkSession>.Instant.On_rq_pvp_start_result_b(tablePosList, tableRotList);
                }                
            }
        }

        /// <summary>
        /// Advances the match clock. Practice, race and club modes count from StartWait onward in
        /// enum order; other matches count only in ShotWait and while players[1] is connected.
        /// playMatchTime stops once the clock hits the total: at 299.99 of 300 with 0.02 elapsed,
        /// currMatchTime clamps to 300 and playMatchTime is not advanced.
        /// </summary>
        void UpdateMatchTime(float fElapsed)
        {
            bool timeUpdateEnable = false;
            if (isExerciseMatch() == true || isRaceMatch() == true || isClubRaceMatch() == true ||
                isClubTournamentPreMatch() == true || isClubTournamentMatch() == true)
            {
                if (matchState >= MatchState.StartWait)
                {
                    timeUpdateEnable = true;
                }
            }
            else
            {
                if (players[1].netDisconnect == false && matchState == MatchState.ShotWait)
                {
                    timeUpdateEnable = true;
                }
            }
            if (timeUpdateEnable == true)
            {
                currMatchTime += fElapsed;
                if (currMatchTime >= totMatchTime)
                {
                    currMatchTime = totMatchTime;
                }
                else
                {
                    playMatchTime += fElapsed;
                }
            }
            if (matchState == MatchState.Shot || matchState == MatchState.ShotResultWait)
            {
                currShotStateTime += fElapsed;
            }
        }

        /// <summary>
        /// In debug builds the P key submits a scoring outside-rail result without a real shot;
        /// race modes also send an empty shot first. The outside-rail betting rule uses the Rule14
        /// variant, other rooms Rule4.
        /// </summary>
        void UpdateExt(float fElapsed)
        {
            if (Debug.isDebugBuild == true && Input.GetKeyDown(KeyCode.P) == true)
            {
                if (isRaceMatch() == true || isClubRaceMatch() == true)
                {
                    MonoSingleton<NetworkSession>.Instant.On_rq_pvp_shot_b(0, 0, 0, 0, 0, 10.0, 1, Vect.zero);
                    SendMatchScore((int)Rule3CushionType.Rule7OutsideRail);
                    SendShotResult((int)Rule3CushionType.Rule7OutsideRail);
                }
                else
                {
                    if ( RoomUtils.Is3CushionRule( BS_DATA.EGAME_ROOM_RULE1._3CUSHION_BETTING_OUTSIDERAIL ) )
                    {
                        SendMatchScore((int)Rule3CushionType.Rule14OutsideRail);
                        SendShotResult((int)Rule3CushionType.Rule14OutsideRail);
                    }
                    else
                    {
                        SendMatchScore((int)Rule3CushionType.Rule4OutsideRail);
                        SendShotResult((int)Rule3CushionType.Rule4OutsideRail);
                    }
                }
            }

            // During the local player's ShotWait, each time the 5-second timer ends and the remote
            // check is enabled, two counters from GameManager.XCIRP are sent through
            // On_rq_set_state, then the timer is reset.
            if (matchState == MatchState.ShotWait)
            {
                if(isMyTurn() == true)
                {
                    extTimer.UpdateFrame(fElapsed);
                    if(extTimer.isFinish() == true)
                    {
                        if(PAM.Instant.isBallCCPCheck() == true)
                        {
                            XCirP ballCCP = GameManager.Instant.XCIRP;
                            MonoSingleton<NetworkSession>.Instant.On_rq_set_state(1, (int)ballCCP.plActCount, (int)ballCCP.plActCountExt);
                        }
                        extTimer.Reset();
                    }
                }
            }
        }

        /// <summary>
        /// Four-ball scoring. It rescans the whole event list on every Shot frame with isFinal
        /// false, and once more with isFinal true after the balls stop. Type 2 events are contacts
        /// between two balls and type 1 events are counted as rail hits for their source ball.
        /// </summary>
        void Update4BallScoreCheck(float fElapsed, bool isFinal)
        {
            caromPatternManager.Update(fElapsed);
            if (shotRuleResult != Rule3CushionType.RuleNone)
                return;
            if (foulGuardSuccess == true)
                return;

            Player currPlayer = GetCurrTurnPlayer();
            // The other cue ball id is 1 when the shooter's ball is white and 0 otherwise;
            // touching it is a foul.
            int collisionBallType = (int)(currPlayer.cushionBall);
            int secondCollisionBallType = 0;
            if (currPlayer.cushionBall == Ball3CushionType.BallWhite)
            {
                secondCollisionBallType = 1;
            }
            // Up to three distinct object balls are tracked in order of first contact, with hit
            // counts; contacts with a fourth distinct ball are not recorded.
            int collBall1 = -1;
            int collBall1Count = 0;
            int collBall2 = -1;
            int collBall2Count = 0;
            int collBall3 = -1;
            int collBall3Count = 0;
            int railHitCount = 0;
            int here_multy_rail_hit = 0;
            bool isFoul = false;

            List<Event3Cushion> event3CushionList = BallPhysic.get_3Cushion_events();
            for (int ii = 0; ii < event3CushionList.Count; ii++)
            {
                if (event3CushionList[ii].eventType == 2)
                {
                    // Only contacts involving the shooter's cue ball count; the id of the other
                    // ball in the pair is kept whichever side it was on.
                    if (event3CushionList[ii].sourceBallId != collisionBallType && event3CushionList[ii].colliBallId != collisionBallType)
                        continue;

                    int collBall = event3CushionList[ii].colliBallId;
                    if (event3CushionList[ii].colliBallId == collisionBallType) collBall = event3CushionList[ii].sourceBallId;

                    if (collBall1 < 0 || collBall1 == collBall)
                    {
                        collBall1 = collBall;
                        collBall1Count++;
                    }
                    else if (collBall2 < 0 || collBall2 == collBall)
                    {
                        collBall2 = collBall;
                        collBall2Count++;
                    }
                    else if (collBall3 < 0 || collBall3 == collBall)
                    {
                        collBall3 = collBall;
                        collBall3Count++;
                    }
                }
                else if (event3CushionList[ii].eventType == 1)
                {
                    if (collisionBallType != event3CushionList[ii].sourceBallId)
                        continue;


                    // domi_count is how many distinct object balls, not counting the other cue
                    // ball, were touched so far; a rail adds to here_multy_rail_hit only while
                    // that count is at most one, meaning rails before the second object ball.
                    int domi_count = 0;
                    if ( collBall1Count > 0 && collBall1 != secondCollisionBallType )
                    {
                        domi_count += 1;
                    }
                    if  ( collBall2Count > 0 && collBall2 != secondCollisionBallType )
                    {
                        domi_count += 1;
                    }
                    if ( collBall3Count > 0 && collBall3 != secondCollisionBallType )
                    {
                        domi_count += 1;
                    }

                    if ( domi_count <= 1 )
                    {
                        here_multy_rail_hit++;
                    }

                    // railHitCount counts only rails struck before the cue ball touched any ball.
                    if (collBall1Count <= 0 && collBall2Count <= 0 && collBall3Count <= 0)
                        railHitCount++;
                }
            }

            // Any contact with the other cue ball is a foul. A human shooter with an active foul
            // guard avoids it: the result stays RuleNone and foulGuardSuccess makes later calls
            // return early.
            if (collBall1 == secondCollisionBallType || collBall2 == secondCollisionBallType || collBall3 == secondCollisionBallType)
            {
                if (isFoul == false)
                {
                    FoulGuard foulGuard = GetCurrTurnPlayer().FoulGuardInfo;
                    if (isCurrTurnAIPlayer() == false && foulGuard != null && foulGuard.currTurnguard == true)
                    {
                        foulGuardSuccess = true;
                        NotifyDisplayUI.Instant.ShowFoulGuard();
                        shotRuleResult = Rule3CushionType.RuleNone;
                    }
                    else
                    {
                        MonoSingleton<JukeBox>.Instant.Play("INGAME_SHOT_HIRO");
                        shotRuleResult = Rule3CushionType.RuleFoul;
                    }

                    isFoul = true;
                }
            }

            // On the final pass, a shot that touched no ball is a foul, unless the guard absorbs
            // it as above.
            if (isFinal == true && isFoul == false)
            {
                if (collBall1 < 0 && collBall2 < 0 && collBall3 < 0)
                {
                    FoulGuard foulGuard = GetCurrTurnPlayer().FoulGuardInfo;
                    if (isCurrTurnAIPlayer() == false && foulGuard != null && foulGuard.currTurnguard == true)
                    {
                        foulGuardSuccess = true;
                        shotRuleResult = Rule3CushionType.RuleNone;
                        NotifyDisplayUI.Instant.ShowFoulGuard();
                    }
                    else
                    {
                        shotRuleResult = Rule3CushionType.RuleFoul;
                    }
                    isFoul = true;
                }
                else
                {
                    // Two object balls touched is a make. Fewer than three qualifying rails give
                    // Rule1Cushion offset by that count; otherwise no early rails give
                    // Rule3Cushion, and n early rails give Rule3OutsideRail offset by n - 1,
                    // capped at Rule10OutsideRail. This relies on those enum values being
                    // consecutive.
                    if (collBall1Count > 0 && collBall2Count > 0)
                    {
                        if ( here_multy_rail_hit < 3 )
                        {
                            shotRuleResult = Rule3CushionType.Rule1Cushion + here_multy_rail_hit;
                        }
                        else
                        {
                            if (railHitCount == 0)
                            {
                                shotRuleResult = Rule3CushionType.Rule3Cushion;
                            }
                            else
                            {
                                shotRuleResult = Rule3CushionType.Rule3OutsideRail + (railHitCount - 1);
                                if (shotRuleResult >= Rule3CushionType.Rule10OutsideRail)
                                    shotRuleResult = Rule3CushionType.Rule10OutsideRail;
                            }
                        }
                        // Here isFoul means a result has been decided, so the display and score
                        // block below runs for makes as well as fouls.
                        isFoul = true;
                    }
                }
            }

            event3CushionCount = event3CushionList.Count;

            if (isFinal == true && isFoul == false && collBall1 < 0 && collBall2 < 0 && collBall3 < 0)
            {
                FoulGuard foulGuard = GetCurrTurnPlayer().FoulGuardInfo;
                if (isCurrTurnAIPlayer() == false && foulGuard != null && foulGuard.currTurnguard == true)
                {
                    foulGuardSuccess = true;
                    shotRuleResult = Rule3CushionType.RuleNone;
                    NotifyDisplayUI.Instant.ShowFoulGuard();
                }
                else
                {
                    shotRuleResult = Rule3CushionType.RuleFoul;
                }
                isFoul = true;
            }

            // foulScore is the four-ball score of the decided result: -1 for a foul and 1 for a
            // make, plus any cue bonus.
            if (isFoul == true)
            {
                int foulScore = Get4BallRuleToScore(shotRuleResult);

                // Mission stage matches in practice show no result banner.
                bool myTurnPlay = true;
                if (exerciseMatch != null)
                {
                    if (exerciseMatch.IsMissionStageMatch() == true)
                    {
                        myTurnPlay = false;
                    }
                }

                if (myTurnPlay == true)
                {
                    // The banner is hidden once the shooter has reached the goal in the
                    // finish-with-three-cushion rule, unless the result lies from Rule4Cushion up
                    // to but not including Rule100Cushion.
                    bool oneToOneCushion3Pass = true;

                    if (isMode4Ball3CushionFinishFromTurnPlayer() == true)
                    {
                        oneToOneCushion3Pass = false;
                    }

                    if (shotRuleResult >= Rule3CushionType.Rule4Cushion && shotRuleResult < Rule3CushionType.Rule100Cushion)
                    {
                        oneToOneCushion3Pass = true;
                    }

                    if (oneToOneCushion3Pass == true)
                    {
                        // The emphasised banner is used when the score is 2 or more, which in
                        // four-ball needs the cue bonus.
                        NotifyDisplayUI.Instant.Play3CushionResult(shotRuleResult, foulScore, string.Empty, (foulScore >= 2) ? true : false);
                    }
                }

                // A non-zero score, including the -1 for a foul, is animated on the shooter's
                // panel and applied. Practice adds it locally; in live play the client that ran
                // the shot (local or AI) sends it, using an extra aim only when the rule score is
                // positive.
                if (foulScore != 0)
                {
                    bool exerciseCushion3Pass = false;
                    if (exerciseMatch != null && exerciseMatch.IsMissionStageMatch() == true)
                    {
                        if (exerciseMatch.IsFreePlay() == false)
                        {
                            exerciseCushion3Pass = true;
                        }
                    }

                    if (exerciseCushion3Pass == false && isMode4Ball3CushionFinishFromTurnPlayer() == false)
                    {
                        PlayerUI playerUI = InGameUI.Instant.GetPlayerUIComponent(GetCurrTurnPlayer().arrayIndex);
                        playerUI.Show3CushionEffect(foulScore, true);
                    }

                    if (exerciseMatch != null)
                    {
                        exerciseMatch.AddScore(foulScore);
                    }
                    else
                    {
                        if (isMyTurn() || isCurrTurnAIPlayer() == true)
                        {
                            int ruleScore = GetRuleScore(shotRuleResult);
                            if (ruleScore > 0)
                            {
                                GetCurrTurnPlayer().DecExtraAimCount();
                                MonoSingleton<NetworkSession>.Instant.On_rq_pvp_aim_count(GetCurrTurnPlayer().GetExtraAimCount());
                            }

                            SendMatchScore((int)shotRuleResult);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Three-cushion scoring, run on each Shot frame. It rescans the full event list only when
        /// new events arrived, updates the pattern name first, and decides the result at the cue
        /// ball's first contact with a second object ball.
        /// </summary>
        void Update3CushionScoreCheck(float fElapsed)
        {
            caromPatternManager.Update(fElapsed);
            if (shotRuleResult != Rule3CushionType.RuleNone)
                return;
            if (foulGuardSuccess == true)
                return;

            List<Event3Cushion> event3CushionList = BallPhysic.get_3Cushion_events();
            if (event3CushionList.Count > event3CushionCount)
            {
                Player currPlayer = GetCurrTurnPlayer();
                int collisionBallType = (int)(currPlayer.cushionBall);
                int collBall1 = -1;
                int collBall1Count = 0;
                int collBall2 = -1;
                int collBall2Count = 0;
                int railHitCount = 0;
                int here_multy_rail_hit = 0;

                // A recognised pattern clears any candidate name; otherwise the last candidate in
                // the list is kept as the tried pattern.
                _3CUSHION_PATTERN matchPattern = caromPatternManager.Get3CushionPatterns();
                if (matchPattern != _3CUSHION_PATTERN.NONE)
                {
                    matchPatternName = caromPatternManager.GetMatchPatternName();
                    matchPatternEnum = caromPatternManager.Get3CushionPatterns();
                    triedPatternName = string.Empty;
                    triedPatternEnum = _3CUSHION_PATTERN.NONE;
                    Debug.Log(string.Format("Pattern: {0}\n", matchPatternName));
                }
                else
                {
                    matchPatternName = string.Empty;
                    matchPatternEnum = _3CUSHION_PATTERN.NONE;
                    List<_3CUSHION_PATTERN> candidateList = caromPatternManager.Get3CushionCandidate();
                    if (candidateList != null)
                    {
                        foreach (_3CUSHION_PATTERN pattern in candidateList)
                        {
                            triedPatternName = caromPatternManager.GetPatternName(pattern);
                            triedPatternEnum = pattern;
                            Debug.Log(string.Format("Pattern Candidate: {0}\n", triedPatternName));
                        }
                    }
                }

                for (int ii = 0; ii < event3CushionList.Count; ii++)
                {
                    if (event3CushionList[ii].eventType == 2)
                    {
                        if (event3CushionList[ii].sourceBallId != collisionBallType && event3CushionList[ii].colliBallId != collisionBallType)
                            continue;

                        int collBall = event3CushionList[ii].colliBallId;
                        if (event3CushionList[ii].colliBallId == collisionBallType) collBall = event3CushionList[ii].sourceBallId;

                        // The first ball touched fills slot 1; any contact with a different ball
                        // goes to slot 2.
                        if (collBall1 < 0 || collBall1 == collBall)
                        {
                            collBall1 = collBall;
                            collBall1Count++;
                        }
                        else
                        {
                            collBall2 = collBall;
                            collBall2Count++;
                        }

                        if (collBall1Count > 0 || collBall2Count > 0)
                        {
                            isCushion3BallColli = true;
                        }

                        // Once both object balls were touched, here_multy_rail_hit counts every
                        // cue-ball rail so far and railHitCount only those before the first
                        // contact. Two rails, ball A, one rail, ball B gives 3 and 2, so the
                        // result is Rule3OutsideRail offset by 1.
                        if (collBall1Count > 0 && collBall2Count > 0)
                        {
                            if (here_multy_rail_hit < 3)
                            {
                                shotRuleResult = Rule3CushionType.Rule1Cushion + here_multy_rail_hit;
                            }
                            else
                            {
                                if (railHitCount == 0)
                                {
                                    shotRuleResult = Rule3CushionType.Rule3Cushion;
                                }
                                else
                                {
                                    shotRuleResult = Rule3CushionType.Rule3OutsideRail + (railHitCount - 1);
                                    if (shotRuleResult >= Rule3CushionType.Rule10OutsideRail)
                                        shotRuleResult = Rule3CushionType.Rule10OutsideRail;
                                }
                            }
                            int ruleScore = Get3CushionRuleToScore(shotRuleResult);

                            bool myTurnPlay = true;
                            if (exerciseMatch != null)
                            {
                                if (exerciseMatch.IsMissionStageMatch() == true)
                                {
                                    myTurnPlay = false;
                                }
                            }

                            if (myTurnPlay == true)
                            {
                                bool oneToOneCushion3Pass = true;
                                if (isMode4Ball3CushionFinishFromTurnPlayer() == true)
                                {
                                    oneToOneCushion3Pass = false;
                                }

                                if (shotRuleResult >= Rule3CushionType.Rule4Cushion && shotRuleResult < Rule3CushionType.Rule100Cushion)
                                {
                                    oneToOneCushion3Pass = true;
                                }

                                if (oneToOneCushion3Pass == true)
                                {
                                    // The emphasised banner needs a score of 3 or more, which here
                                    // means an outside-rail shot plus the cue bonus.
                                    NotifyDisplayUI.Instant.Play3CushionResult(shotRuleResult, ruleScore, matchPatternName, (ruleScore >= 3) ? true : false);
                                }
                            }

                            if (ruleScore > 0)
                            {
                                bool exerciseCushion3Pass = false;
                                if (exerciseMatch != null && exerciseMatch.IsMissionStageMatch() == true)
                                {
                                    if (exerciseMatch.IsFreePlay() == false)
                                    {
                                        exerciseCushion3Pass = true;
                                    }
                                }

                                if (exerciseCushion3Pass == false && isMode4Ball3CushionFinishFromTurnPlayer() == false)
                                {
                                    PlayerUI playerUI = InGameUI.Instant.GetPlayerUIComponent(GetCurrTurnPlayer().arrayIndex);
                                    playerUI.Show3CushionEffect(ruleScore, true);
                                }

                                // Practice adds the score locally; in live play only the local
                                // shooter reports it, and an extra aim is used only for a positive
                                // score.
                                if (exerciseMatch != null)
                                {
                                    exerciseMatch.AddScore(ruleScore);
                                }
                                else if (isMyTurn())
                                {
                                    if (ruleScore > 0)
                                    {
                                        GetCurrTurnPlayer().DecExtraAimCount();
                                        MonoSingleton<NetworkSession>.Instant.On_rq_pvp_aim_count(GetCurrTurnPlayer().GetExtraAimCount());
                                    }

                                    SendMatchScore((int)shotRuleResult);
                                }
                            }
                        }
                    }
                    else if (event3CushionList[ii].eventType == 1)
                    {
                        // Rails count only for the shooter's cue ball; those before any ball
                        // contact also go into railHitCount.
                        if (collisionBallType != event3CushionList[ii].sourceBallId)
                            continue;
                        
                        here_multy_rail_hit++;
                        if (collBall1Count <= 0 && collBall2Count <= 0)
                        {
                            railHitCount++;
                        }
                    }
                }
                event3CushionCount = event3CushionList.Count;
            }
        }

        /// <summary>
        /// Snapshots in-game balls for the server. Each position packs the ball index into z in
        /// place of height, and each ball adds three orientation vectors in the same order;
        /// ApplyRecvShotResultTurnUserData reads this same layout back.
        /// </summary>
        void RefreshSendBallPosAndRot()
        {
            BallsType balls = GameManager.Instant.GetBallsType();
            tablePosList.Clear();
            for (int ii = 0; ii < balls.nr; ii++)
            {
                if (balls.ball[ii].in_game == true)
                {
                    Vect pos = new Vect(balls.ball[ii].r.x, balls.ball[ii].r.y, ii);
                    tablePosList.Add(pos);
                }
            }

            tableRotList.Clear();
            for (int ii = 0; ii < balls.nr; ii++)
            {
                if (balls.ball[ii].in_game == true)
                {
                    for (int jj = 0; jj < 3; jj++)
                    {
                        Vect rot = new Vect(balls.ball[ii].b[jj].x, balls.ball[ii].b[jj].y, balls.ball[ii].b[jj].z);
                        tableRotList.Add(rot);
                    }
                }
            }
        }

        /// <summary>
        /// Reports a shot's rule result. Card mode also sends the server pattern id, and video
        /// replay is told a score was sent. If shot clips are enabled, 1v1 and race results between
        /// RuleNone and Rule100Cushion in enum order are written to the last clip with its pattern
        /// key and uploaded.
        /// </summary>
        void SendMatchScore(int ruleResult)
        {
            if (MatchHelper.isCardMode() == true)
            {
                MonoSingleton<NetworkSession>.Instant.On_rq_pvp_match_card_score(ruleResult, (int)caromPatternManager.GetServerCardMode3CushionPatterns());
            }
            else
            {
                MonoSingleton<NetworkSession>.Instant.On_rq_pvp_match_score(ruleResult);
            }

            if (MatchHelper.isVideoReplay())
            {
                videoReplay.SendMatchScore();
            }


            if (PAM.Instant.isSaveShotClip() == true)
            {
                GameMode currMode = GlobalGameData.Instant.gameMode;
                if (currMode == GameMode.Mode4Ball || currMode == GameMode.Mode3Cushion)
                {
                    if (CurrMatchType == MatchType.OneVSOne || CurrMatchType == MatchType.Race)
                    {
                        Rule3CushionType ruleOption = (Rule3CushionType)ruleResult;
                        if (ruleOption > Rule3CushionType.RuleNone && ruleOption < Rule3CushionType.Rule100Cushion)
                        {
                            ShotClip shotClip = ShotClipManager.Instant.GetLastClip();
                            if (shotClip != null)
                            {
                                shotClip.result = ruleResult;
                                shotClip.pattern = caromPatternManager.GetMatchPatternKeyName();
                                shotClip.SaveToServer();
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Closes a finished shot: snapshots the table, records the first ball hit, then either
        /// ends the practice turn locally or reports the result and layout to the server. Combo and
        /// cue-ball changes for race modes and the race score feedback follow on both paths.
        /// </summary>
        void SendShotResult(int fnRuleResult)
        {
            RefreshSendBallPosAndRot();

            first_collision_ball_id = BallPhysic.first_collision_ball_id();
            if (exerciseMatch != null)
            {
                if (exerciseMatch != null)
                {
                    exerciseMatch.TurnEnd(shotRuleResult, caromPatternManager);
                }

                // Practice may also store a shot clip; only three-cushion attaches a pattern name,
                // and the success flag is false only for RuleNone.
                if (MatchHelper.isShotClipSave())
                {
                    if (GlobalGameData.Instant.gameMode == GameMode.Mode3Cushion)
                    {
                        ShotClipManager.Instant.SetResult(fnRuleResult, matchPatternName, (fnRuleResult == (int)Rule3CushionType.RuleNone) ? false : true, caromPatternManager);
                    }
                    else
                    {
                        ShotClipManager.Instant.SetResult(fnRuleResult, string.Empty, (fnRuleResult == (int)Rule3CushionType.RuleNone) ? false : true, caromPatternManager);
                    }
                }
            }
            else
            {
                // A three-cushion shot that touched no object ball and ended with result 0 on the
                // local turn needs an extra score report before the shot result goes out.
                if (isCushion3BallColli == false && GlobalGameData.Instant.gameMode == GameMode.Mode3Cushion && fnRuleResult == 0 && isMyTurn() == true)
                {
                    // In 1v1 the result value itself is sent as the score.
                    if (GlobalGameData.Instant.matchType == MatchType.OneVSOne)
                    {
                        int ruleScore = GetRuleScore(shotRuleResult);
                        if (ruleScore > 0)
                        {
                            GetCurrTurnPlayer().DecExtraAimCount();
                            MonoSingleton<NetworkSession>.Instant.On_rq_pvp_aim_count(GetCurrTurnPlayer().GetExtraAimCount());
                        }

                        SendMatchScore(fnRuleResult);
                    }
                    else if (GlobalGameData.Instant.matchType == MatchType.Race ||
                        GlobalGameData.Instant.matchType == MatchType.ClubRace ||
                        GlobalGameData.Instant.matchType == MatchType.ClubTournamentPrematch)
                    {
                        FoulGuard foulGuard = GetCurrTurnPlayer().FoulGuardInfo;
                        if (isCurrTurnAIPlayer() == false && foulGuard != null && foulGuard.currTurnguard == true)
                        {
                            foulGuardSuccess = true;
                            NotifyDisplayUI.Instant.ShowFoulGuard();
                            SendMatchScore((int)Rule3CushionType.RuleNone);
                        }
                        else
                        {
                            if (isMode4Ball3CushionFinishFromTurnPlayer() == false)
                            {
                                PlayerUI playerUI = InGameUI.Instant.GetPlayerUIComponent(GetCurrTurnPlayer().arrayIndex);
                                playerUI.Show3CushionEffect(-1, true);
                            }
                            SendMatchScore((int)Rule3CushionType.RuleFoul);
                        }
                    }
                }

                MonoSingleton<NetworkSession>.Instant.On_rq_pvp_shot_result_b_3cushion(first_collision_ball_id, fnRuleResult, tablePosList, tableRotList);
            }

            // Combo tracking for race, club race and club tournament prematch. In four-ball a miss
            // or foul resets the combo and may swap the cue ball, and any make extends it; in
            // three-cushion results from Rule4Cushion through Rule14OutsideRail extend it and
            // anything else resets it.
            if (isRaceMatch() == true || isClubRaceMatch() == true || isClubTournamentPreMatch() == true)
            {
                Player currPlayer = GetCurrTurnPlayer();
                if (GlobalGameData.Instant.gameMode == GameMode.Mode4Ball)
                {
                    if (shotRuleResult == Rule3CushionType.RuleNone || shotRuleResult == Rule3CushionType.RuleFoul)
                    {
                        if (isRaceCueBallChange == true)
                        {
                            if (GetCurrTurnPlayer().cushionBall == Ball3CushionType.BallWhite)
                            {
                                GetCurrTurnPlayer().cushionBall = Ball3CushionType.BallYellow;
                            }
                            else
                            {
                                GetCurrTurnPlayer().cushionBall = Ball3CushionType.BallWhite;
                            }
                        }
                        currPlayer.ResetCushionCombo();
                    }
                    else
                    {
                        currPlayer.SetCushionCombo(currPlayer.CushionCombo + 1);
                    }
                }
                else
                {
                    if (shotRuleResult >= Rule3CushionType.Rule4Cushion && shotRuleResult <= Rule3CushionType.Rule14OutsideRail)
                    {
                        currPlayer.SetCushionCombo(currPlayer.CushionCombo + 1);
                    }
                    else
                    {
                        currPlayer.ResetCushionCombo();
                    }
                }
            }

            ShotScoreSuccess((Rule3CushionType)fnRuleResult);

            if (MatchHelper.isVideoReplay())
            {
                videoReplay.SendShotResult();
            }
        }

        /// <summary>
        /// After the 0.5 s minimum and once the balls stop, four-ball gets its final scoring pass
        /// before the result is sent, so no-contact fouls and makes are decided first. Outside
        /// mission stages the new layout is saved locally and any stored shot is cleared.
        /// </summary>
        void UpdateShotFinishCheck(float fElapsed)
        {
            stateTimer.UpdateFrame(fElapsed);
            if (stateTimer.isFinish() && GameManager.Instant.isShotFinish())
            {
                if (GlobalGameData.Instant.gameMode == GameMode.Mode4Ball)
                {
                    Update4BallScoreCheck(fElapsed, true);
                }

                SendShotResult((int)shotRuleResult);
                GameManager.Instant.ValidAreaCheck();

                if (isMissionStage() == false)
                {
                    ballLocalData.LocalSaveBallData();
                    Cushion3BallDataLocalSave.ClearData("c3_shotdata");
                }
                
                ChangeMatchState(MatchState.ShotResultWait);
            }
        }

        /// <summary>
        /// Comparison for List.Sort, which orders ascending: any ranked player compares above an
        /// unranked one, a lower rank number compares above a higher one, and unranked players
        /// compare by score. Ranks -1 with score 3, -1 with score 5, 1 and 0 end up in that order.
        /// </summary>
        int CallbackPlayerSort(Player st1, Player st2)
        {
            int st1RaceRank = st1.GetRaceRank();
            int st2RaceRank = st2.GetRaceRank();

            if (st1RaceRank >= 0 && st2RaceRank < 0)
            {
                return 1;
            }

            if (st1RaceRank < 0 && st2RaceRank >= 0)
            {
                return -1;
            }

            if (st1RaceRank >= 0 && st2RaceRank >= 0)
            {
                if (st1RaceRank < st2RaceRank)
                {
                    return 1;
                }

                return -1;
            }

            if (st1.CushionScore > st2.CushionScore)
            {
                return 1;
            }
            if (st1.CushionScore < st2.CushionScore)
            {
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Applies a received layout. Each position entry names its ball through z and sets r with
        /// zero height, flagging the ball in play; rotation entry ii belongs to position entry ii /
        /// 3 and vector ii % 3, so entry 4 sets vector 1 of position entry 1's ball. Both lists
        /// must be non-null, and there must be at most three rotations per position.
        /// </summary>
        void ApplyRecvShotResultTurnUserData()
        {
            if (recvPosInfo == null || recvRotInfo == null)
                return;

            BallsType balls = GameManager.Instant.GetBallsType();
            if (recvPosInfo != null)
            {
                for (int ii = 0; ii < recvPosInfo.Count; ii++)
                {
                    int index = (int)recvPosInfo[ii].z;
                    balls.ball[index].r = new Vect(recvPosInfo[ii].x, recvPosInfo[ii].y, 0.0);
                    balls.ball[index].in_game = true;
                }
            }

            if (recvRotInfo != null)
            {
                for (int ii = 0; ii < recvRotInfo.Count; ii++)
                {
                    int index = ii / 3;
                    int basketBallIndex = (int)recvPosInfo[index].z;
                    int subIndex = ii % 3;
                    balls.ball[basketBallIndex].b[subIndex] = new Vect(recvRotInfo[ii].x, recvRotInfo[ii].y, recvRotInfo[ii].z);
                }
            }
        }

        /// <summary>
        /// Race and club race only: the cue UI shows success when the result's rule score is
        /// positive.
        /// </summary>
        void ShotScoreSuccess(Rule3CushionType fnShotResultType)
        {
            if (isRaceMatch() == true || isClubRaceMatch() == true)
            {
                bool isScore = false;
                if (GetRuleScore(fnShotResultType) > 0)
                {
                    isScore = true;
                }
                CueMasseUI.Instant.ShotScoreSuccess(isScore);
            }
        }

		/// <summary>
		/// Returns the player's existing rank if they have one. Otherwise it returns the highest
		/// assigned rank plus one, or 0 if nobody is ranked, and -1 if the serial is not among the
		/// race players. With ranks 0 and 1 taken, an unranked finisher gets 2.
		/// </summary>
		int RaceNextGoalRank(long serialD)
		{
			bool findme = false;
			int topRank = -1;
			
			for (int ii = 0; ii < racePlayers.Count; ii++) {
				//각 유저의 랭크 보정
				int userRank = racePlayers [ii].GetRaceRank ();
				if (userRank >= 0 && userRank > topRank) {
					topRank = userRank;
				}
				//각 유저의 랭크 설정   
				if (racePlayers [ii].serialID == serialD) {
					if (userRank >= 0)
						return userRank;
					else {
						findme = true;
					}
				}
			}
			if (findme) {
				if (topRank < 0)
				
					topRank = 0;
				 else
					topRank += 1;

			} else {
				
				topRank = -1;
			}
			return topRank;
			
		}

		/// <summary>
		/// Every race player with this serial gets the rank.
		/// </summary>
		void SetRaceRank(long serialID, int rank)
		{
			for (int ii = 0; ii < racePlayers.Count; ii++) {
				if (racePlayers [ii].serialID == serialID) {
					racePlayers [ii].SetRaceRank (rank);
				}
			}
		}

        #endregion
        #region publiuc

        /// <summary>
        /// Must be called before UpdateFrame; it publishes this instance and builds the seats for
        /// matchType.
        /// </summary>
        public void OnEnter(MatchType matchType)
        {
            _Instant = this;

            this.ProcEnter(matchType);
        }

        /// <summary>
        /// A video replay gets no rejoin restore; other types run their ProcEnterRejoin method on
        /// the next UpdateFrame where play is not being replayed.
        /// </summary>
        public void OnEnerRejoin(MatchType matchType)
        {
            OnEnter(matchType);
            if (MatchHelper.isVideoReplay() == false)
            {
                isNeedRejoinProc = true;
            }
        }

        /// <summary>
        /// Per-frame driver. Replay and AI helpers tick first; while neither a video replay nor a
        /// GameManager replay is active, it also runs any pending rejoin restore and advances
        /// clocks, players, practice and debug checks. The state machine below runs on every frame.
        /// </summary>
        public void UpdateFrame(float fElapsed)
        {
            if (videoReplay != null)
            {
                videoReplay.UpdateFrame(fElapsed);
            }
            if (gameReplay != null)
            {
                gameReplay.UpdateFrame(fElapsed);
            }
            if (playerAI != null)
            {
                playerAI.UpdateFrame(fElapsed);
            }

            ATCkManager.Instant.LordeTecU(fElapsed);

            UpdateOnce(fElapsed);

            bool enable = true;
            if (MatchHelper.isVideoReplay() || GameManager.Instant.IsReplaying)
            {
                enable = false;
            }
            if (enable == true)
            {
                // Race and club race have their own restore; every other match type uses the 1v1
                // path.
                if (isNeedRejoinProc == true)
                {
                    if (isRaceMatch() == true)
                    {
                        ProcEnterRejoinRace();
                    }
                    else if (isClubRaceMatch() == true)
                    {
                        ProcEnterRejoinClubRace();
                    }
                    else
                    {
                        ProcEnterRejoin1Vs1();
                    }

                    isNeedRejoinProc = false;
                }

                UpdateMatchTime(fElapsed);
                foreach (Player player in players)
                {
                    player.UpdateFrame(fElapsed);
                }
                if (exerciseMatch != null)
                {
                    exerciseMatch.UpdateFrame(fElapsed);
                }

                UpdateExt(fElapsed);
            }

            switch (matchState)
            {
                // Waits 0.3 s, and for observers also until the catch-up step count is known. It
                // then starts the seeded roll for the current game mode and, for observers, runs
                // that many fixed physics steps at once before starting the 1-second post-roll
                // timer.
                case MatchState.BallRandomRollWait:
                    {
                        bool rollTapeCheck = true;
                        stateTimer.UpdateFrame(fElapsed);
                        if (MonoSingleton<NetData>.Instant.isMyObserver() == true && seendRandRollTapeCount < 0)
                        {
                            rollTapeCheck = false;
                        }
                        if (rollTapeCheck == true && stateTimer.isFinish() == true)
                        {
                            if (GlobalGameData.Instant.gameMode == GameMode.Mode3Cushion)
                            {
                                GameManager.Instant.Begin3CushionRandomRoll(syncRandomSeed);
                            }
                            else
                            {
                                GameManager.Instant.BeginBall4RandomRoll(syncRandomSeed);
                            }

                            if (MonoSingleton<NetData>.Instant.isMyObserver() == true)
                            {
                                for (int ii = 0; ii < seendRandRollTapeCount; ii++)
                                {
                                    GameManager.Instant.UpdateFrame(Time.fixedDeltaTime);
                                }
                            }
                            
                            ChangeMatchState(MatchState.BallRandomRoll);
                            stateTimer.StartTimer(1.0f);
                        }
                    }
                    break;
                case MatchState.BallRandomRoll:
                    UpdateRandomRollFinish(fElapsed);
                    break;
                case MatchState.TurnWait:
                    break;
                case MatchState.ShotWait:
                    {
                        // Only a race winner can trigger this: when the local winner's turn timer
                        // expires, an empty shot and a RuleNone result are sent, the cue UI is
                        // switched off and the match waits for the server's next turn.
                        if (isRaceMatch() == true || isClubRaceMatch() == true)
                        {
                            bool isMyCaptionTurn = false;
                            if (isRaceMatch() == true && MonoSingleton<NetData>.Instant.isMySerialID(winnerSerialID) == true)
                            {
                                isMyCaptionTurn = true;
                            }

                            if (isMyCaptionTurn == true)
                            {
                                if (players[0].isTimeOut() == true)
                                {
                                    MonoSingleton<NetworkSession>.Instant.On_rq_pvp_shot_b(0, 0, 0, 0, 0, 0, 0, Vect.zero);
                                    SendShotResult((int)Rule3CushionType.RuleNone);
                                    players[0].SetPlayTurn(PlayTurn.TurnOff);
                                    if (CuePowerUI.Instant != null)
                                        CuePowerUI.Instant.TurnOff();
                                    if (BallSpinButtonUI.Instant != null)
                                        BallSpinButtonUI.Instant.TurnOff();
                                    if (CueController.Instant != null)
                                        CueController.Instant.TurnOff();

                                    ChangeMatchState(MatchState.TurnWait);
                                }
                            }
                        }
                    }
                    break;
                case MatchState.StartWait:
                    break;
                // Scoring runs before the finish check on each frame, so the frame that ends the
                // shot is scored before its result is sent.
                case MatchState.Shot:
                    if (GlobalGameData.Instant.gameMode == GameMode.Mode3Cushion)
                    {
                        Update3CushionScoreCheck(fElapsed);
                    }
                    else
                    {
                        Update4BallScoreCheck(fElapsed, false);
                    }
                    UpdateShotFinishCheck(fElapsed);
                    break;
                case MatchState.Banking:
                    break;
                // The start request goes out only after the card manager reports its actions
                // finished.
                case MatchState.CardAction:
                    if (CardModeManager.Instant.isEndCardProc() == true)
                    {
                        ChangeMatchState(MatchState.StartWait);
                        MonoSingleton<NetworkSession>.Instant.On_rq_pvp_start();
                    }
                    break;
            }
        }

        /// <summary>
        /// Clears the static instance and unregisters the record events added in ProcEnter.
        /// </summary>
        public void OnExit()
        {
            _Instant = null;

            GameRecordManager.Instant.UnRegisterEvent();

            if (exerciseMatch != null)
                exerciseMatch.OnExit();
        }

        public void MatchUerGameOut()
        {
            matchUserGameOut = true;
        }

        /// <summary>
        /// Appends without checking for an existing serial, so adding the same player twice
        /// duplicates them.
        /// </summary>
        public void AddRacePlayer(Player racePlayer)
        {
            racePlayers.Add(racePlayer);
        }

        /// <summary>
        /// Reorders racePlayers with CallbackPlayerSort; club race keeps insertion order.
        /// </summary>
        public void SortRacePlayer()
        {
            if (isRaceMatch() == true)
            {
                racePlayers.Sort(new System.Comparison<Player>(CallbackPlayerSort));
            }
        }

        public void AddClubRaceTeam(long serialID, int score)
        {
            clubTeamMgr.AddClubTeam(serialID, score);
        }

        /// <summary>
        /// Stores the shared seed and starts the wait before the roll; the seed is read when the
        /// wait ends.
        /// </summary>
        public void OnBallRandomRoll(int randomSeed)
        {
            this.syncRandomSeed = randomSeed;
            ChangeMatchState(MatchState.BallRandomRollWait);
        }

        /// <summary>
        /// Runs the entry actions for state, then stores it as the current state.
        /// </summary>
        public void ChangeMatchState(MatchState state)
        {
            switch (state)
            {
                // Nobody may shoot during the roll, so both seats lose the turn and the cue UI is
                // switched off before the 0.3 s wait.
                case MatchState.BallRandomRollWait:
                    players[0].SetPlayTurn(PlayTurn.TurnOff);
                    players[1].SetPlayTurn(PlayTurn.TurnOff);

                    if (CuePowerUI.Instant != null)
                        CuePowerUI.Instant.TurnOff();
                    if (BallSpinButtonUI.Instant != null)
                        BallSpinButtonUI.Instant.TurnOff();
                    if (CueController.Instant != null)
                        CueController.Instant.TurnOff();

                    stateTimer.StartTimer(0.3f);
                    break;
                case MatchState.BallRandomRoll:
                    break;
                case MatchState.Start:
                    // Race modes seat the first two race players, so racePlayers must hold at
                    // least two entries by now.
                    if (isRaceMatch() == true || isClubRaceMatch() == true)
                    {
                        for (int ii = 0; ii < 2; ii++)
                        {
                            players[ii] = racePlayers[ii];
                        }
                    }

                    SetPlayerUIData();

                    ChangeMatchState(MatchState.TurnWait);
                    break;
                case MatchState.TurnWait:
                    break;
                case MatchState.ShotWait:
                    // Pattern recognition stops and physics pauses while the shooter aims.
                    extTimer.StartTimer(5.0f);
                    caromPatternManager.Stop();
                    GameManager.Instant.SetUpdatePause(true);
                    break;
                case MatchState.Shot:
                    // Layout data from the previous shot is dropped so it cannot be applied over
                    // this one; the result, event count and shot clock are reset, physics resumes
                    // and the shot must run at least 0.5 s before it can finish.
                    if (recvBallInfo != null)
                    {
                        recvBallInfo.Clear();
                    }
                    if (recvPosInfo != null)
                    {
                        recvPosInfo.Clear();
                    }
                    if (recvRotInfo != null)
                    {
                        recvRotInfo.Clear();
                    }

                    shotRuleResult = Rule3CushionType.RuleNone;
                    event3CushionCount = 0;
                    currShotStateTime = 0;
                    if (exerciseMatch != null)
                    {
                        exerciseMatch.CueShot();
                    }
                    GameManager.Instant.SetUpdatePause(false);
                    stateTimer.StartTimer(0.5f);

                    Player currPlayer = GetCurrTurnPlayer();
                    if (currPlayer != null) currPlayer.SetPlayTurn(PlayTurn.TurnShot);

                    CuePowerUI.Instant.TurnOff();
                    caromPatternManager.Start();
                    break;
                case MatchState.ShotResultWait:
                    // In 1v1-style matches, when this client watched the opponent shoot, any
                    // layout already received from the server is applied to align the local table
                    // with theirs.
                    if (isExerciseMatch() == false && isRaceMatch() == false && isClubRaceMatch() == false && isMyTurn() == false)
                    {
                        if (this.recvPosInfo != null && this.recvPosInfo.Count > 0)
                        {
                            ApplyRecvShotResultTurnUserData();
                        }
                    }
                    break;
                case MatchState.StartWait:
                    break;
                case MatchState.Banking:
                    break;
                case MatchState.CardAction:
                    CardModeManager.Instant.Call_CardAction(CardModeManager.CardModeState.FIRST_INIT);
                    break;
            }
            matchState = state;
        }

        public MatchState GetMatchState()
        {
            return matchState;
        }

        /// <summary>
        /// Syncs the clock to server totals, clamping elapsed time at 0. The first call outside
        /// game replay also sets the observer catch-up count to fixed steps per second times
        /// elapsed seconds plus 30: at a 0.02 s fixed step and 10 s elapsed that is 530.
        /// </summary>
        public void ClubTournamentRemainTime(float totalTime, float remainTime)
        {
            totMatchTime = totalTime;
            currMatchTime = totMatchTime - remainTime;
            if (currMatchTime < 0)
            {
                currMatchTime = 0;
            }

            if (gameReplay == null && seendRandRollTapeCount < 0)
            {
                this.seendRandRollTapeCount = (int)((1.0f / Time.fixedDeltaTime) * currMatchTime);
                seendRandRollTapeCount += 30;
            }
        }

        /// <summary>
        /// Server-driven turn change. It syncs the clock (except in club tournaments), marks the
        /// turn holder and combo, hands out cue balls on the first turn, resets aim and spin
        /// controls, enters ShotWait and sets up AI or foul guard for the new shooter.
        /// </summary>
        public void NextTurn(long serialID, float turnTime, float remainTime, int comboCount, int suddenDeath)
        {
            if (isClubTournamentMatch() != true)
            {
                currMatchTime = totMatchTime - remainTime;
                if (currMatchTime < 0)
                {
                    currMatchTime = 0;
                }
            }

            // The turn banner is skipped when the same player shoots again and in race modes; the
            // turn sound later still plays in race modes.
            bool turnChangeNotify = true;
            if (currTurnSerialID == serialID || isRaceMatch() || isClubRaceMatch())
            {
                turnChangeNotify = false;
            }

            // A real change of shooter triggers the sudden-death toast for values 1 and above, and
            // tells the pattern recogniser.
            if (serialID != currTurnSerialID)
            {
                if (suddenDeath == 1)
                {
                    MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000310"), 2.0f);
                }
                else if (suddenDeath > 1)
                {
                    MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000321"), 2.0f);
                }

                caromPatternManager.TurnPlayerChange();
            }

            currTurnSerialID = serialID;

            if (turnChangeNotify == true)
            {
                TurnNotifyText(serialID, turnTime);
            }

            // The club tournament prematch always seats the turn on players[0], whatever the
            // serial.
            if (players[0].serialID == serialID || isClubTournamentPreMatch() == true)
            {
                players[0].SetPlayTurn(PlayTurn.TurnOn);
                players[1].SetPlayTurn(PlayTurn.TurnOff);
                players[0].SetPlayTurnTime(turnTime);
                if (isRaceMatch() == false && isClubRaceMatch() == false && isClubTournamentPreMatch() == false)
                {
                    players[0].SetCushionCombo(comboCount);
                }

                // For an observer's first turn the shooter gets the white ball, because observers
                // have no saved colour.
                if (MonoSingleton<NetData>.Instant.isMyObserver() == true)
                {
                    if (observerTurnCount++ <= 0)
                    {
                        players[0].cushionBall = Ball3CushionType.BallWhite;
                        players[1].cushionBall = Ball3CushionType.BallYellow;
                    }
                    observerTurnCount++;
                }
                else if (firstTurn == true)
                {
                    if (isExerciseMatch() == false)
                    {
                        players[0].cushionBall = Ball3CushionType.BallWhite;
                        players[1].cushionBall = Ball3CushionType.BallYellow;
                    }
                }
            }
            else
            {
                players[1].SetPlayTurn(PlayTurn.TurnOn);
                players[0].SetPlayTurn(PlayTurn.TurnOff);
                players[1].SetPlayTurnTime(turnTime);
                if (isRaceMatch() == false && isClubRaceMatch() == false)
                {
                    players[1].SetCushionCombo(comboCount);
                }

                if (MonoSingleton<NetData>.Instant.isMyObserver() == true)
                {
                    if (observerTurnCount++ <= 0)
                    {
                        players[1].cushionBall = Ball3CushionType.BallWhite;
                        players[0].cushionBall = Ball3CushionType.BallYellow;
                    }
                }
                else if (firstTurn == true)
                {
                    if (isExerciseMatch() == false)
                    {
                        players[1].cushionBall = Ball3CushionType.BallWhite;
                        players[0].cushionBall = Ball3CushionType.BallYellow;
                    }
                }
            }

            // Aim aids return to fixed defaults on every turn, and the cue ball index follows the
            // new shooter's colour.
            if (BallSpinUI.Instant != null)
                BallSpinUI.Instant.Reset();
            BallSpinButtonUI.Instant.Reset();
            CueControlTurnOn();
            ChangeMatchState(MatchState.ShotWait);

            GameManager.Instant.SetSpinStrength(0, 0);
            GameManager.Instant.SetSpinUIValue(0, 0);
            GameManager.Instant.SetCutShotValue(0.5);
            GameManager.Instant.CueMasseAngle(-83.0);
            GameManager.Instant.SetCueBallIndex((int)GetCurrTurnPlayer().cushionBall);

            // The finish-with-three-cushion toast appears once, when the new shooter has already
            // reached the goal under that four-ball rule.
            if (isClubRaceMatch() == false && isExerciseMatch() == false && MatchHelper.Is3CushionEnd() == true &&
                mode4Ball3CushionEnd == false && isMode4Ball3CushionFinishFromTurnPlayer() == true)
            {
                MonoSingleton<PopupManager>.Instant.AddToastMsg(null, "3쿠션으로 끝내기 매치입니다.", 2.0f);
                mode4Ball3CushionEnd = true;
            }

            // Saves the colour picked on the first turn so a 1v1 rejoin can restore it.
            if (firstTurn == true)
            {
                if (isExerciseMatch() == false)
                {
                    SavePlayerPrefs(BALL3_KEY);
                }
            }

            // The AI helper is created on the first AI turn and then reused for every later one.
            if (isCurrTurnAIPlayer() == true)
            {
                if (playerAI == null)
                {
                    playerAI = new PlayerAI();
                }
                playerAI.NextTurn();
            }

            if (isMyTurn() == true && MatchHelper.is3CushionOutsideRailScore())
            {
                InGameWinPrize.Instant.ShowBankShotNotify();
            }

            // A human shooter starts each turn with the foul guard switched off.
            if (isCurrTurnAIPlayer() == false)
            {
                Player cplayer = GetCurrTurnPlayer();
                cplayer.ActiveFoulGuard(false);
            }

            // Per-turn flags are cleared last, after the code above has read them.
            firstTurn = false;
            isCushion3BallColli = false;
            foulGuardSuccess = false;

            InGameUI.Instant.NextTurn();
            ShotRecordManager.Instant.NextTurn();

            if (turnChangeNotify || isRaceMatch() || isClubRaceMatch() )
                MonoSingleton<JukeBox>.Instant.Play("YOUR_TURN", false, 0.9f);
        }

        /// <summary>
        /// Copies the replayed match's clock, turn holder and table money directly, with no
        /// clamping.
        /// </summary>
        public void AssignVideoReplayData(float totMatchTime, float currMatchTime, long turnSerialID, long tableMoney)
        {
            this.totMatchTime = totMatchTime;
            this.currMatchTime = currMatchTime;
            this.currTurnSerialID = turnSerialID;
            this.cushion3TableMoney = tableMoney;
        }

        /// <summary>
        /// Same seating as entering Start: race modes copy the first two race players into the
        /// seats.
        /// </summary>
        public void AssignRacePlayerToPlayer()
        {
            if (isRaceMatch() == true || isClubRaceMatch() == true)
            {
                for (int ii = 0; ii < 2; ii++)
                {
                    players[ii] = racePlayers[ii];
                }
            }
        }

        /// <summary>
        /// Power and spin controls appear only on the local turn, while the cue itself is always
        /// switched on; the recommended angle is applied unless setBestCueAngle is false.
        /// </summary>
        public void CueControlTurnOn(bool setBestCueAngle = true)
        {
            if (isMyTurn() == true)
            {
                if (CuePowerUI.Instant != null)
                    CuePowerUI.Instant.TurnOn();
                if (BallSpinButtonUI.Instant != null)
                    BallSpinButtonUI.Instant.TurnOn();
            }
            else
            {
                if (CuePowerUI.Instant != null)
                    CuePowerUI.Instant.TurnOff();
                if (BallSpinButtonUI.Instant != null)
                    BallSpinButtonUI.Instant.TurnOff();
            }

            if (CueController.Instant != null)
            {
                CueController.Instant.TurnOn();
                if (setBestCueAngle == true)
                {
                    CueController.Instant.SetRecommendedCueAngle(MatchHelper.GetBestCueAngle());
                }
            }
        }

        /// <summary>
        /// Shows the turn banner only when isMyTurn is true; serialID and turnTime do not change
        /// what is shown.
        /// </summary>
        public void TurnNotifyText(long serialID, float turnTime)
        {
            if (isMyTurn())
            {
                NotifyDisplayUI.Instant.PlayNotifyText(NotifyDisplayUI.PlayNotifyType.Turn);
            }
        }

        /// <summary>
        /// Overwrites a player's score. Race mode refreshes that player's row and re-sorts the
        /// ranking, the prematch panel refreshes, and only the current shooter's score is recorded
        /// for the shot.
        /// </summary>
        public void SetScore(long serialID, int score)
        {
            Player player = GetPlayerFromSerialID(serialID);
            player.SetCushionScore(score);

            if (isRaceMatch() == true)
            {
                InGameRaceUI.Instant.UpatePlayerScore(player.arrayIndex);
                SortRacePlayer();
            }

            if (isClubTournamentPreMatch() == true)
            {
                InGameClubTourneyPrematchUI.Instant.UpatePlayerScore();
            }

            if (currTurnSerialID == serialID)
            {
                ShotRecordManager.Instant.SaveScore(serialID, score);
            }
        }

        /// <summary>
        /// Adds to a player's score with the same race and prematch UI refreshes as SetScore, but
        /// records nothing for the shot.
        /// </summary>
        public void AddScore(long serialID, int score)
        {
            Player player = GetPlayerFromSerialID(serialID);
            player.AddCushionScore(score);

            if (isRaceMatch() == true)
            {
                InGameRaceUI.Instant.UpatePlayerScore(player.arrayIndex);
                SortRacePlayer();
            }

            if (isClubTournamentPreMatch() == true)
            {
                InGameClubTourneyPrematchUI.Instant.UpatePlayerScore();
            }
        }

        public void SetClubScore(long serialID, int score)
        {
            clubTeamMgr.SetScore(serialID, score);
        }

        /// <summary>
        /// Applies a betting update in 1v1 three-cushion. A pot that changes while the scorer's
        /// score already matches counts as the scorer winning the pot, and changeMoney becomes the
        /// size of the change; a pot dropping to 0 is flagged as init. Otherwise a positive score
        /// animates the other player's panel.
        /// </summary>
        public void SetTableAndTakeMoney(long serialID, int score, long tableMoney, long takeMoney, long otherMoney, long changeMoney)
        {
            if (isRaceMatch() == true ||
                isClubRaceMatch() == true ||
                GlobalGameData.Instant.gameMode != GameMode.Mode3Cushion ||
                MatchHelper.Is3CushionBettingRule() == false)
                return;

            ShotRecordManager.Instant.SaveTableAndTakeMoney(serialID, score, tableMoney, takeMoney, otherMoney, changeMoney);

            Player myMoneyPlayer = null;
            Player otherMoneyPlayer = null;
            if (players[0].serialID == serialID)
            {
                myMoneyPlayer = players[0];
                otherMoneyPlayer = players[1];
            }
            else
            {
                myMoneyPlayer = players[1];
                otherMoneyPlayer = players[0];
            }

            bool moneyPlayerScore = false;
            bool init = false;
            if (cushion3TableMoney != tableMoney && tableMoney == 0)
            {
                init = true;
            }
            if (cushion3TableMoney != tableMoney && myMoneyPlayer.CushionScore == score)
            {
                // With the pot at 1000 and the update at 0, changeMoney becomes 1000, and since
                // the pot is now empty the table money panel is shown instead of the pot effect.
                changeMoney = (long)Mathf.Abs(tableMoney - cushion3TableMoney);
                moneyPlayerScore = true;
            }

            cushion3TableMoney = tableMoney;
            myMoneyPlayer.takeMoney = takeMoney;
            otherMoneyPlayer.takeMoney = otherMoney;
            if (moneyPlayerScore == true)
            {
                PlayerUI changePlayerUI = InGameUI.Instant.GetPlayerUIComponent(myMoneyPlayer.arrayIndex);
                changePlayerUI.ShowCushion3TakeMoney(serialID, takeMoney, otherMoney, changeMoney);
                if (cushion3TableMoney > 0)
                {
                    NotifyDisplayUI.Instant.ShowCushion3TableMoneyEffect2(serialID, takeMoney, otherMoney, changeMoney);
                }
                else
                {
                    InGameWinPrize.Instant.ShowCushion3TableMoneyUI();
                }
            }
            else
            {
                if (score > 0)
                {
                    PlayerUI otherPlayerUI = InGameUI.Instant.GetPlayerUIComponent(otherMoneyPlayer.arrayIndex);
                    otherPlayerUI.ShowCushion3TakeMoney(serialID, takeMoney, otherMoney, changeMoney);
                    NotifyDisplayUI.Instant.ShowCushion3TakeMoneyEffect2(serialID, takeMoney, otherMoney, changeMoney, init);
                }
            }
        }

        /// <summary>
        /// Records the race winner; if it is the local player their turn and cue controls are shut
        /// off.
        /// </summary>
        public void SetRaceWinnerSerialID(long winnerSerialID)
        {
            this.winnerSerialID = winnerSerialID;
            if (MonoSingleton<NetData>.Instant.isMySerialID(winnerSerialID))
            {
                players[0].SetPlayTurn(PlayTurn.TurnOff);
                if (CuePowerUI.Instant != null)
                    CuePowerUI.Instant.TurnOff();
                if (BallSpinUI.Instant != null)
                    BallSpinUI.Instant.Reset();
                if (CueController.Instant != null)
                    CueController.Instant.TurnOff();
            }
        }

		/// <summary>
		/// Gives the winner the next finishing rank unless they already have one or are not in the
		/// race list.
		/// </summary>
		public void SetRaceSortWinnerSerialID(long winnerSerialID)
        {
			int newRank = RaceNextGoalRank (winnerSerialID);
			if (newRank >= 0) {
				SetRaceRank (winnerSerialID, newRank);
			}

        }

		/// <summary>
		/// Same ranking rule as SetRaceSortWinnerSerialID, used for the second finisher.
		/// </summary>
		public void SetRaceSortSecondSerialID(long secondSerialID)
        {
			int newRank = RaceNextGoalRank (secondSerialID);
			if (newRank >= 0) {
				SetRaceRank (secondSerialID, newRank);
			}
        }
		
        /// <summary>
        /// Race only: restarts the clock from zero with extraTime as the new total.
        /// </summary>
        public void SetRaceExtraTime(float extraTime)
        {
            if (isRaceMatch() == false)
                return;
            
            totMatchTime = extraTime;
            currMatchTime = 0;
        }

        /// <summary>
        /// Race only: stores the shot locally so ProcEnterRejoinRace can fire it again after a
        /// reconnect.
        /// </summary>
        public void LocalShotSave(float cueSpeed)
        {
            if (isRaceMatch() == false)
                return;

            ballLocalData.LocalSaveShot(cueSpeed);
        }
        public float GetTotalMatchTime()
        {
            return totMatchTime;
        }
        public float GetCurrMatchTime()
        {
            return currMatchTime;
        }
        /// <summary>
        /// Returns the first seat whose serial differs from the current shooter, or null if both
        /// seats match it.
        /// </summary>
        public Player GetPrevTurnPlayer()
        {
            for (int ii = 0; ii < 2; ii++)
            {
                if (players[ii].serialID != currTurnSerialID)
                {
                    return players[ii];
                }
            }
            return null;
        }

        public Player GetCurrTurnPlayer()
        {
            return GetPlayerFromSerialID(currTurnSerialID);
        }

        /// <summary>
        /// Race and club race search racePlayers, other matches the two seats; returns null when
        /// the serial is not found.
        /// </summary>
        public Player GetPlayerFromSerialID(long serialID)
        {
            if (isRaceMatch() == true || isClubRaceMatch() == true)
            {
                for (int ii = 0; ii < racePlayers.Count; ii++)
                {
                    if (racePlayers[ii].serialID == serialID)
                    {
                        return racePlayers[ii];
                    }
                }
            }
            else
            {
                for (int ii = 0; ii < 2; ii++)
                {
                    if (players[ii].serialID == serialID)
                    {
                        return players[ii];
                    }
                }
            }
          
            return null;
        }

        public long GetCurrTurnSerialID()
        {
            return currTurnSerialID;
        }

        /// <summary>
        /// Index is checked against the list or two seats for the mode; out-of-range indices at or
        /// above the count return null.
        /// </summary>
        public Player GetPlayer(int index)
        {
            if (isRaceMatch() == true || isClubRaceMatch() == true)
            {
                if (index >= racePlayers.Count)
                    return null;

                return racePlayers[index];
            }

            if (index >= 2)
                return null;

            return players[index];
        }

        /// <summary>
        /// Game replays never treat a turn as AI, and no current shooter also counts as not AI.
        /// </summary>
        public bool isCurrTurnAIPlayer()
        {
            if (MatchHelper.isGameReplay() == true)
            {
                return false;
            }

            Player player = GetCurrTurnPlayer();
            if (player == null)
            {
                return false;
            }

            return player.aiPlayer;
        }

        public List<Player> GetRacePlayers()
        {
            return racePlayers;
        }

        public long GetCushion3TableMoney()
        {
            return cushion3TableMoney;
        }

        public ClubTeamManager GetClubTeamManager()
        {
            return clubTeamMgr;
        }

        /// <summary>
        /// Practice, the tutorial and mission stages all count as exercise matches.
        /// </summary>
        public bool isExerciseMatch()
        {
            if (currMacthType == MatchType.Exercise || currMacthType == MatchType.ComputeTutorial ||
                currMacthType == MatchType.MissionStage)
            {
                return true;
            }
            return false;
        }

        public bool isMissionStage()
        {
            return (currMacthType == MatchType.MissionStage);
        }

        public bool isRaceMatch()
        {
            if (currMacthType == MatchType.Race)
            {
                return true;
            }
            return false;
        }

        public bool isClubRaceMatch()
        {
            if (currMacthType == MatchType.ClubRace)
            {
                return true;
            }
            return false;
        }

        public bool isClubTournamentPreMatch()
        {
            if (currMacthType == MatchType.ClubTournamentPrematch)
            {
                return true;
            }

            return false;
        }

        public bool isClubTournamentMatch()
        {
            if (currMacthType == MatchType.ClubTournament)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Always reports false.
        /// </summary>
        public bool isClubRaceMyWin()
        {
            return false;
        }

        public bool isCardMode()
        {
            if (RoomUtils.Is3CushionCardMode() == true)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Observers never hold the turn, and practice and race modes always count as the local
        /// turn. Other matches compare the current serial with players[0].
        /// </summary>
        public bool isMyTurn()
        {
            if (MonoSingleton<NetData>.Instant.isMyObserver() == true)
            {
                return false;
            }

            if (isExerciseMatch() == true || isRaceMatch() == true || isClubRaceMatch() == true)
            {
                return true;
            }
            if (currTurnSerialID == players[0].serialID)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// True when the recorded race winner is the local account.
        /// </summary>
        public bool isRaceMyWin()
        {
            if (MonoSingleton<NetData>.Instant.isMySerialID(winnerSerialID))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Race modes always count as a win. Otherwise the given seat wins on equal or greater take
        /// money, so a tie is a win for either side.
        /// </summary>
        public bool isCushion3TakeMoneyWin(long serialID)
        {
            if (isRaceMatch() == true)
            {
                return true;
            }
            if (isClubRaceMatch() == true)
            {
                return true;
            }

            if (players[0].serialID == serialID)
            {
                if (players[0].takeMoney >= players[1].takeMoney)
                {
                    return true;
                }
                return false;
            }
            else
            {
                if (players[1].takeMoney >= players[0].takeMoney)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Checks the finish-with-three-cushion rule for whoever holds the turn, and reports false
        /// when no shooter is set.
        /// </summary>
        public bool isMode4Ball3CushionFinishFromTurnPlayer()
        {
            Player player = GetCurrTurnPlayer();
            if (player == null)
                return false;

            return isMode4Ball3CushionFinish(player.arrayIndex);
        }

        /// <summary>
        /// True only in a four-ball match outside practice and club race, under the
        /// finish-with-three-cushion rule, once that seat's score has reached the goal score;
        /// playerIndex indexes the two seats.
        /// </summary>
        public bool isMode4Ball3CushionFinish(int playerIndex)
        {
            if (isExerciseMatch() == true || isClubRaceMatch() == true)
                return false;
            if (GlobalGameData.Instant.gameMode != GameMode.Mode4Ball)
                return false;
            if (MatchHelper.Is3CushionEnd() == false)
                return false;

            int goalScore = MatchHelper.GetGoalScore();
            if (players[playerIndex].CushionScore < goalScore)
                return false;

            return true;
        }

        /// <summary>
        /// Reconnecting is refused while the roll or a shot is in motion, because the table is
        /// still changing locally.
        /// </summary>
        public bool isNetReconnectPossible()
        {
            if (matchState == MatchState.BallRandomRoll || matchState == MatchState.BallRandomRollWait || matchState == MatchState.Shot)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only empties the pending sync list.
        /// </summary>
        public void SendNetSyncStep()
        {
            netSyncList.Clear();
        }

        /// <summary>
        /// After the server confirms a shot, the saved opening layout no longer applies, so live
        /// matches delete it.
        /// </summary>
        public void Network_rs_pvp_shot_result(long serialID)
        {
            if (isExerciseMatch() == false)
            {
                DeletePlayerPrefs(BALL3_INITPOS_BALL_KEY);
                DeletePlayerPrefs(BALL3_INITROT_BALL_KEY);
            }
        }

        /// <summary>
        /// Lets practice undo its last turn; live matches ignore the call.
        /// </summary>
        public void RollbackExcersieMatchTurn()
        {
            if (exerciseMatch != null)
            {
                exerciseMatch.RollbackTurn();
            }
        }

        /// <summary>
        /// Stores the server's layout after the opponent's shot in 1v1-style matches. It is applied
        /// at once only in TurnWait or from ShotResultWait onward; otherwise it is kept until
        /// entering ShotResultWait, unless entering Shot clears it first.
        /// </summary>
        public void RecvTurnUserPosAndRotate(List<int> ballInfo, List<byte> posInfo, List<byte> rotInfo)
        {
            if (isExerciseMatch() == true || isRaceMatch() == true || isClubRaceMatch() == true)
                return;
            if (isMyTurn() == true)
                return;

            recvBallInfo = ballInfo;
            recvPosInfo = BallMathConverter.ConvertByteListToVectList(posInfo);
            recvRotInfo = BallMathConverter.ConvertByteListToVectList(rotInfo);

            if (matchState != MatchState.TurnWait && matchState < MatchState.ShotResultWait)
                return;

            ApplyRecvShotResultTurnUserData();
        }

        /// <summary>
        /// Game replay applies the layout at once, whatever the match state.
        /// </summary>
        public void GameReplayTurnUserPosAndRotate(List<int> ballInfo, List<byte> posInfo, List<byte> rotInfo)
        {
            recvBallInfo = ballInfo;
            recvPosInfo = BallMathConverter.ConvertByteListToVectList(posInfo);
            recvRotInfo = BallMathConverter.ConvertByteListToVectList(rotInfo);

            ApplyRecvShotResultTurnUserData();
        }

        /// <summary>
        /// Restores the previous ball layout from the local save.
        /// </summary>
        public void BackPreviousBalls()
        {
            ballLocalData.BackPriviousBalls();
        }

        /// <summary>
        /// An undo-type item needs a saved previous layout, so both the position and rotation
        /// snapshots must be non-empty.
        /// </summary>
        public bool isUseItemPossible()
        {
            if (ballLocalData.GetPrevPosList().Count == 0)
                return false;
            if (ballLocalData.GetPrevRotList().Count == 0)
                return false;

            return true;
        }

        public VideoReplay GetVideoReplay()
        {
            return videoReplay;
        }

        public GameReplay GetGameReplay()
        {
            return gameReplay;
        }
        #endregion
    }
}
