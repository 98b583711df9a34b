/*
 * Static helper that sends match queries and commands to whichever match singleton fits the global
 * game mode: BallPoolMatch for 8-ball and Cushion3Match for every other mode, so callers need not
 * branch on mode themselves. Many methods read GlobalGameData.Instant.gameMode on each call, so
 * results follow the mode as it is at that moment. Where a feature exists for only one mode, the
 * other branch returns a fixed value such as false, 0, null or 10000 instead of calling a match.
 * The class also keeps the tutorial step as static state, and works out an aim-assist cue angle
 * and a path-blocking mask from ball positions read through GameManager.
 */
using UnityEngine;
using System;
using System.IO;

namespace LordeTec
{
    public class MatchHelper
    {
        /// <summary>
        /// Checks only the singleton for the current mode and returns true when it exists;
        /// SetMatchUserGameOut uses this check before it calls into a match.
        /// </summary>
        public static bool isInstantValid()
        {
            if (GlobalGameData.Instant.gameMode == GameMode.Mode8Ball)
                return BallPoolMatch.Instant == null ? false : true;
            else
                return Cushion3Match.Instant == null ? false : true;
        }

        public static bool hasTurnOverMatch()
        {
            // Returns false for exercise, mission stage, race, club race and club tournament
            // prematch, and true for every other match type, including ClubTournament itself.
            if (GlobalGameData.Instant.matchType == MatchType.Exercise ||
                GlobalGameData.Instant.matchType == MatchType.MissionStage ||
                GlobalGameData.Instant.matchType == MatchType.Race ||
                GlobalGameData.Instant.matchType == MatchType.ClubRace ||
                GlobalGameData.Instant.matchType == MatchType.ClubTournamentPrematch)
                return false;

            return true;
        }

        public static bool isTutorialMode()
        {
            return TutorialManager.IsTutorialMode;
        }

        /// <summary>
        /// Tutorial progress is shared static state that starts at CueRotate and keeps its value
        /// between calls until SetTutorialStep or IncTutorialStep changes it.
        /// </summary>
        static MatchTutorialStep tutorialStep = MatchTutorialStep.CueRotate;
        public static void SetTutorialStep(MatchTutorialStep step)
        {
            tutorialStep = step;
        }

        public static MatchTutorialStep GetTutorialStep()
        {
            return tutorialStep;
        }

        public static void IncTutorialStep()
        {
            // Moves to the enum value one higher by its underlying number, so a step with value n
            // becomes n+1; no upper bound is checked here.
            tutorialStep = tutorialStep + 1;
        }

        public static void SetMatchUserGameOut()
        {
            // Returns without effect when the current mode's match singleton is null.
            if (isInstantValid() == false)
                return;

            if (GlobalGameData.Instant.gameMode == GameMode.Mode8Ball)
                BallPoolMatch.Instant.MatchUerGameOut();
            else
                Cushion3Match.Instant.MatchUerGameOut();
        }

        public static void SetNetMatchSyncStep(NetMatchSyncStep syncStep)
        {
            // Only the 8-ball match receives a network sync step here; in other modes the call
            // does nothing.
            if (GlobalGameData.Instant.gameMode == GameMode.Mode8Ball)
                BallPoolMatch.Instant.SetNetMatchSyncStep(syncStep);
        }

        public static void MatchKeepRejoin()
        {
            // Rejoin handling is sent only to the 8-ball match; other modes ignore it.
            if (GlobalGameData.Instant.gameMode == GameMode.Mode8Ball)
                BallPoolMatch.Instant.MatchKeepRejoin();
        }

        public static void MatchKeepRejoinShotResult()
        {
            // Same 8-ball-only rule as MatchKeepRejoin, for the shot result after a rejoin.
            if (GlobalGameData.Instant.gameMode == GameMode.Mode8Ball)
                BallPoolMatch.Instant.MatchKeepRejoinShotResult();
        }

        public static void LocalShotSave(float cueSpeed)
        {
            // Only the non-8-ball match saves a local shot; cueSpeed is passed on unchanged.
            if (GlobalGameData.Instant.gameMode != GameMode.Mode8Ball)
                Cushion3Match.Instant.LocalShotSave(cueSpeed);
        }

        public static double GetGameModeBallScale()
        {
            // 8-ball balls keep a scale of 1.0, and the other modes use the cushion ball scale
            // from BallPoolDef.
            if (GlobalGameData.Instant.gameMode == GameMode.Mode8Ball)
                return 1.0;

            return BallPoolDef.BALL_CUSHION3_SCALE();
        }

        public static void ChangeMatchState(MatchState state)
        {
            if (GlobalGameData.Instant.gameMode == GameMode.Mode8Ball)
                BallPoolMatch.Instant.ChangeMatchState(state);
            else
                Cushion3Match.Instant.ChangeMatchState(state);
        }

        public static MatchState GetMatchState()
        {
            if (GlobalGameData.Instant.gameMode == GameMode.Mode8Ball)
                return BallPoolMatch.Instant.GetMatchState();
            else
                return Cushion3Match.Instant.GetMatchState();
        }

        public static MatchType CurrMatchType()
        {
            if (GlobalGameData.Instant.gameMode == GameMode.Mode8Ball) 
                return BallPoolMatch.Instant.CurrMatchType;
            else
                return Cushion3Match.Instant.CurrMatchType;
        }

        public static NetMatchSyncStep CurrNetMatchSyncStep()
        {
            if (GlobalGameData.Instant.gameMode == GameMode.Mode8Ball)
                return BallPoolMatch.Instant.CurrNetMatchSyncStep;
            else
                return Cushion3Match.Instant.CurrNetMatchSyncStep;
        }

        public static float GetTotalMatchTime()
        {
            // 8-ball has no match clock through this helper, so the total, current and shot-state
            // times all report 0.
            if (GlobalGameData.Instant.gameMode == GameMode.Mode8Ball)
                return 0.0f;
            else
                return Cushion3Match.Instant.GetTotalMatchTime();
        }

        public static float GetCurrMatchTime()
        {
            if (GlobalGameData.Instant.gameMode == GameMode.Mode8Ball)
                return 0.0f;
            else
                return Cushion3Match.Instant.GetCurrMatchTime();
        }

        public static float RemainMatchTime()
        {
            // 8-ball reports a fixed remainder of 10000 instead of a real countdown, so the time
            // never reads as used up in that mode.
            if (GlobalGameData.Instant.gameMode == GameMode.Mode8Ball)
                return 10000;
            else
                return Cushion3Match.Instant.RemainMatchTime();
        }

        public static float GetCurrShotStateTime()
        {
            if (GlobalGameData.Instant.gameMode == GameMode.Mode8Ball)
                return 0.0f;
            else
                return Cushion3Match.Instant.GetCurrShotStateTime();
        }

        public static long GetCurrTurnSerialID()
        {
            if (GlobalGameData.Instant.gameMode == GameMode.Mode8Ball)
                return BallPoolMatch.Instant.GetCurrTurnSerialID();
            else
                return Cushion3Match.Instant.GetCurrTurnSerialID();
        }

        public static Player GetPlayer(int index)
        {
            if (GlobalGameData.Instant.gameMode == GameMode.Mode8Ball)
                return BallPoolMatch.Instant.GetPlayer(index);
            else
                return Cushion3Match.Instant.GetPlayer(index);
        }

        public static Player GetPlayerFromSerialID(long serialID)
        {
            if (GlobalGameData.Instant.gameMode == GameMode.Mode8Ball)
                return BallPoolMatch.Instant.GetPlayerFromSerialID(serialID);
            else
                return Cushion3Match.Instant.GetPlayerFromSerialID(serialID);
        }

        public static Player GetPrevTurnPlayer()
        {
            if (GlobalGameData.Instant.gameMode == GameMode.Mode8Ball)
                return BallPoolMatch.Instant.GetPrevTurnPlayer();
            else
                return Cushion3Match.Instant.GetPrevTurnPlayer();
        }

        public static Player GetCurrTurnPlayer()
        {
            if (GlobalGameData.Instant.gameMode == GameMode.Mode8Ball)
                return BallPoolMatch.Instant.GetCurrTurnPlayer();
            else
                return Cushion3Match.Instant.GetCurrTurnPlayer();
        }

        public static bool isCurrTurnAIPlayer()
        {
            // 8-ball returns false without asking the match.
            if (GlobalGameData.Instant.gameMode == GameMode.Mode8Ball)
                return false;

            return Cushion3Match.Instant.isCurrTurnAIPlayer();
        }

        public static bool isAIPlayerFromSerialID(long serialID)
        {
            if (GlobalGameData.Instant.gameMode == GameMode.Mode8Ball)
                return false;

            // The lookup goes through GetPlayerFromSerialID, which picks the match by mode; an
            // unknown serial gives null and therefore false.
            Player player = GetPlayerFromSerialID(serialID);
            if (player == null)
                return false;

            return player.aiPlayer;
        }

        public static int GetCurrCueBallIndex()
        {
            // During a replay, the replay's own cue ball index takes priority over the turn state.
            if (GameManager.Instant.IsReplaying)
                return GameManager.Instant.GetCueBallIndex();

            int cueBallIndex = 0;
            // 3-cushion and 4-ball use the current player's cushionBall value as the index;
            // 8-ball, and any case without a current player, fall back to index 0.
            if (GlobalGameData.Instant.gameMode == GameMode.Mode3Cushion || GlobalGameData.Instant.gameMode == GameMode.Mode4Ball)
            {
                var currTurnPlayer = GetCurrTurnPlayer();
                if (currTurnPlayer != null)
                    cueBallIndex = (int)currTurnPlayer.cushionBall;
            }

            return cueBallIndex;
        
        }

        public static CueInfo GetCurrPlayerCueInfo()
        {
            Player player = GetCurrTurnPlayer();
            if (player == null)
                return null;

            // In a game replay, cues are chosen by seat (arrayIndex 0 gives Player1Cue, any other
            // value gives Player2Cue) and not by whose turn it is.
            if(isGameReplay())
                return player.arrayIndex == 0 ? CueModel.Player1Cue : CueModel.Player2Cue;

            CueInfo cueInfo = null;
            // An observer also chooses by seat; a participant gets its own cue on its turn and the
            // opponent's cue otherwise.
            if (MonoSingleton<NetData>.Instant.isMyObserver())
            {
                cueInfo = player.arrayIndex == 0 ? CueModel.Player1Cue : CueModel.Player2Cue;
            }
            else
            {
                cueInfo = isMyTurn() ? CueModel.MyCue : CueModel.OpponentCue;
            }

            return cueInfo;
        }

        public static void RollbackExerciseMatchTurn()
        {
            // Only exercise matches roll back a turn; other match types ignore the call.
            if (isExerciseMatch())
            {
                if (GlobalGameData.Instant.gameMode == GameMode.Mode8Ball)
                    BallPoolMatch.Instant.RollbackExcersieMatchTurn();
                else
                    Cushion3Match.Instant.RollbackExcersieMatchTurn();
            }
        }

        /// <summary>
        /// ORs together the side bits that Vect.GetSidesBallRayBlockedByBall reports for each ball
        /// still on the table against the path from aimpos to targetpos, tested with the cushion
        /// ball radius in every mode. Example: one ball giving 0x1 and another giving 0x2 add up to
        /// 0x3, which is not yet 0x7, so the scan goes on.
        /// </summary>
        public static int GetPocketBallBlockedMask(Vect aimpos, Vect targetpos, double targetradius)
        {
            bool allblocked = false;
            int blocked = 0;

            int ballcount = GameManager.Instant.GetBallCount();
            for (int i = 0; i < ballcount && allblocked == false; ++i)
            {
                BallType bt = GameManager.Instant.GetBall(i);
                // Balls with a nonzero in_hole_store are off the table and cannot block.
                if (bt.in_hole_store != 0)
                    continue;

                // Exact Vect equality skips the balls at either end of the path, so they are not
                // counted as blocking their own path.
                if (aimpos == bt.r || targetpos == bt.r)
                    continue;

                int ret = Vect.GetSidesBallRayBlockedByBall(aimpos, targetpos, targetradius, bt.r, BallPoolDef.BALL_CUSHION3_R());
              
                blocked |= ret;
                // With all three bits set, no further ball can change the result, so the loop
                // condition stops the scan.
                if (blocked == 0x7)
                    allblocked = true;
            }

            return blocked;
        }

        /// <summary>
        /// Chooses a target for the current player and returns the angle at the cue ball from the
        /// +Y direction to that target, plus a random offset. Returns 0 when there is no current
        /// player or when a mission stage shows its own cue angle.
        /// </summary>
        public static double GetBestCueAngle()
        {
            Player currTurnPlayer = GetCurrTurnPlayer();
            if (currTurnPlayer == null)
                return 0;

            Vect dir = new Vect(0, 1, 0.0);
            BallType cueball = null, targetball = null;
            Vect targetpos = Vect.zero;
            bool posset = false;

            if (GlobalGameData.Instant.gameMode == GameMode.Mode3Cushion || GlobalGameData.Instant.gameMode == GameMode.Mode4Ball)
            {
                // In the cushion modes, the player's cushionBall value is the index of their cue
                // ball.
                cueball = GameManager.Instant.GetBall(currTurnPlayer.cushionBall);

                if (isSingleScenarioPlay())
                {
                    if (MissionStageMatch.Instant.IsShowCueAngle())
                    {
                        return 0;
                    }

                    // A scripted mission stage can set the target. aimball -2 means aim at the
                    // GetAimCushionPos position, which counts only when it is non-zero. Any other
                    // non-zero value is a ball index. 0 leaves the choice to the default rules
                    // below.
                    int aimball = MissionStageMatch.Instant.GetAimBall();
                    Vect aimpos = MissionStageMatch.Instant.GetAimCushionPos();

                    if (aimball == -2)
                    {
                        posset = aimpos != Vect.zero;
                        targetpos = aimpos;
                    }
                    else if (aimball != 0)
                    {
                        targetball = GameManager.Instant.GetBall(aimball);
                    }
                }

                // The default choice also applies when a scenario's -2 position is zero.
                if (posset == false && targetball == null)
                {

                    // With four balls, aim at whichever of balls 2 and 3 is nearer, and switch to
                    // the other one when the opponent's cue ball lies across the straight path.
                    // That ball is index 1 - cushionBall, which assumes cushionBall is 0 or 1; for
                    // example, cushionBall 0 makes ball 1 the obstacle.
                    if (GameManager.Instant.GetBallCount() == 4)
                    {
                        BallType wbt = GameManager.Instant.GetBall(1 - currTurnPlayer.cushionBall);
                        BallType r1bt = GameManager.Instant.GetBall(2);
                        BallType r2bt = GameManager.Instant.GetBall(3);

                        if (Vect.Distance(cueball.r, r1bt.r) < Vect.Distance(cueball.r, r2bt.r))
                            targetball = r1bt;
                        else
                            targetball = r2bt;

                        if (wbt != null && Vect.CheckBallRayBlockedByBall(cueball.r, targetball.r, wbt.r, BallPoolDef.BALL_CUSHION3_R()))
                            targetball = (targetball == r1bt) ? r2bt : r1bt;
                    }
                    else
                    {
                        // With three balls, aim at whichever of the other cue ball and ball 2 is
                        // farther from the cue ball.
                        BallType wbt = GameManager.Instant.GetBall(1 - currTurnPlayer.cushionBall);
                        BallType rbt = GameManager.Instant.GetBall(2);

                        if (Vect.Distance(cueball.r, wbt.r) > Vect.Distance(cueball.r, rbt.r))
                            targetball = wbt;
                        else
                            targetball = rbt;
                    }
                }
            }
            else if (GlobalGameData.Instant.gameMode == GameMode.Mode8Ball)
            {
                // In 8-ball, the cue ball is index 0 and the candidates follow the player's group:
                // solids 1 to 7, stripes 9 to 15, and 1 to 15 for any other group value; the 8
                // ball is always skipped.
                BallType seqball = null;
                int seqindex = -1;
                PlayBallType curball = currTurnPlayer.CurrPlayBallType;
                cueball = GameManager.Instant.GetBall(0);
                int beginball, endball;
                // min starts at 1000, so the first unblocked ball's distance replaces it.
                float min = 1000;

                if (currTurnPlayer.CurrPlayBallType == PlayBallType.SolidBall)
                {
                    beginball = 1;
                    endball = 7;
                }
                else if (currTurnPlayer.CurrPlayBallType == PlayBallType.StripeBall)
                {
                    beginball = 9;
                    endball = 15;
                }
                else
                {
                    beginball = 1;
                    endball = 15;
                }

                for (int i = beginball; i <= endball; ++i)
                {
                    BallType bt = GameManager.Instant.GetBall(i);
                    if (bt.in_hole_store != 0)
                        continue;

                    int blocked;
                    if (i == 8)
                        continue;

                    // Balls whose path from the cue ball is fully blocked (mask 0x7) are not
                    // candidates at all.
                    blocked = GetPocketBallBlockedMask(cueball.r, bt.r, BallPoolDef.BALL_CUSHION3_R());
                    if (blocked != 0x7)
                    {
                        BordersType borders = GameManager.Instant.GetBordesType();

                        for (int j = 0; j < 6; ++j)
                        {
                            // Each of the six pockets is kept only when the ComputeAngleBAC value
                            // for ball, cue ball and pocket has a magnitude of at least 95.
                            double angle = Vect.ComputeAngleBAC(bt.r, cueball.r, borders.hole[j].pos);
                            if (Math.Abs(angle) < 95.0)
                                continue;

                            // The pocket is dropped when the cue ball is farther from the object
                            // ball than the pocket is.
                            if (Vect.Distance(bt.r, cueball.r) > Vect.Distance(bt.r, borders.hole[j].pos))
                                continue;

                            // A positive angle is rejected when bit 0x1 of the cue-to-ball mask is
                            // set, and a negative angle when bit 0x2 is set.
                            if ((angle > 0 && (blocked & 0x1) > 0) || (angle < 0 && (blocked & 0x2) > 0))
                                continue;

                            // The ball-to-pocket path is tested with radius 0 and rejects the
                            // pocket only when its mask equals 3 exactly.
                            int tblocked = GetPocketBallBlockedMask(bt.r, borders.hole[j].pos, 0);
                            if (tblocked == 3)
                                continue;

                            // The first ball and pocket pair that passes is kept, and a later pair
                            // whose pocket index is above 2 replaces one whose index is below 3.
                            // Example: a pair for pocket 1 is replaced by a later pair for pocket
                            // 4, and that pair then stays even if pocket 5 passes afterwards.
                            if (seqball == null || (seqindex < 3 && j > 2))
                            {
                                seqball = bt;
                                seqindex = j;
                            }
                        }

                        // Apart from pockets, the nearest ball that is not fully blocked is
                        // tracked as a fallback target.
                        float d = (float)Vect.Distance(cueball.r, bt.r);
                        if (min > d)
                        {
                            min = d;
                            targetball = bt;
                        }
                    }
                }


                // A ball with a usable pocket wins over the nearest ball, and with neither one the
                // 8 ball becomes the target.
                if (seqball != null)
                    targetball = seqball;

                if (targetball == null)
                    targetball = GameManager.Instant.GetBall(8);
            }

            if (targetball != null)
            {
                targetpos = targetball.r;
                posset = true;
            }

            if (posset)
            {
                // The angle is taken at the cue ball between cueball + dir (the +Y direction) and
                // the target position.
                double r = Vect.ComputeAngleBAC(cueball.r, cueball.r + dir, targetpos);
                // Random.Range with int arguments excludes its max, so the offset is a tenth of
                // -10 to 9, that is -1.0 to 0.9; for example, a raw angle of 30 with a draw of -4
                // returns 29.6.
                double adjust = (float)UnityEngine.Random.Range(-10, 10) / 10.0f;
                return r + adjust;
            }

            return 0;
        }

        public static int GetGoalScore()
        {
            // Exercise 3-cushion and 4-ball use a goal of 10; exercise 8-ball falls through to 0.
            if (isExerciseMatch())
            {
                if (GlobalGameData.Instant.gameMode == GameMode.Mode3Cushion)
                    return 10;

                if (GlobalGameData.Instant.gameMode == GameMode.Mode4Ball)
                    return 10;
            }
            else
            {
                // Club race is fixed at 10. Both club tournament types use the room score, and the
                // check for them comes before the champion check. A champion room uses its own
                // target score, and every other room uses the room score.
                if (GlobalGameData.Instant.matchType == MatchType.ClubRace)
                {
                    return 10;
                }
                else if (GlobalGameData.Instant.matchType == MatchType.ClubTournamentPrematch || GlobalGameData.Instant.matchType == MatchType.ClubTournament)
                {
                    return RoomUtils.RoomScore();
                }
                else if (MatchHelper.isChampionRoomMatch())
                {
                    return MatchHelper.GetChampionRoomMatchScore();
                }
                else
                {
                    return RoomUtils.RoomScore();
                }
            }

            return 0;
        }

        public static bool isMyTurn()
        {
            if (GlobalGameData.Instant.gameMode == GameMode.Mode8Ball)
                return BallPoolMatch.Instant.isMyTurn();
            else
                return Cushion3Match.Instant.isMyTurn();
        }

        public static bool isExerciseMatch()
        {
            if (GlobalGameData.Instant.gameMode == GameMode.Mode8Ball)
                return BallPoolMatch.Instant.isExerciseMatch();
            else
                return Cushion3Match.Instant.isExerciseMatch();
        }

        public static bool isRaceMatch()
        {
            if (GlobalGameData.Instant.gameMode == GameMode.Mode8Ball)
                return false;

            return Cushion3Match.Instant.isRaceMatch();
        }

        public static bool isClubTournamentPreMatch()
        {
            if (GlobalGameData.Instant.gameMode == GameMode.Mode8Ball)
                return false;

            return Cushion3Match.Instant.isClubTournamentPreMatch();
        }

        public static bool isClubTournamentMatch()
        {
            if (GlobalGameData.Instant.gameMode == GameMode.Mode8Ball)
                return false;

            // This check also returns false when the Cushion3Match singleton is absent.
            if (Cushion3Match.Instant == null)
                return false;

            return Cushion3Match.Instant.isClubTournamentMatch();
        }

        public static bool isVideoReplay()
        {
            return GlobalGameData.Instant.videoReplay;
        }

		public static bool isGameReplay()
		{
			return GlobalGameData.Instant.gameReplay;
		}

        public static bool isVideoOrGameReplay()
        {
            // True while either a video replay or a game replay is active.
            return (GlobalGameData.Instant.videoReplay || GlobalGameData.Instant.gameReplay) ? true : false;
        }

        public static bool isNetSendPossible()
        {
            // No network sends during any replay or while this client is an observer.
            if (isVideoOrGameReplay() || MonoSingleton<NetData>.Instant.isMyObserver() == true)
                return false;

            return true;
        }

        public static bool isUIInputPossible()
        {
            // UI input is blocked under the same conditions as network sends.
            if (isVideoOrGameReplay() || MonoSingleton<NetData>.Instant.isMyObserver() == true)
                return false;

            return true;
        }

        public static bool isRaceMyWin()
        {
            if (GlobalGameData.Instant.gameMode == GameMode.Mode8Ball)
                return false;

            return Cushion3Match.Instant.isRaceMyWin();
        }

        public static bool isClubRaceMatch()
        {
            if (GlobalGameData.Instant.gameMode == GameMode.Mode8Ball)
                return false;

            return Cushion3Match.Instant.isClubRaceMatch();
        }

        public static bool isClubRaceMyWin()
        {
            if (GlobalGameData.Instant.gameMode == GameMode.Mode8Ball)
                return false;
            return Cushion3Match.Instant.isClubRaceMyWin();
        }

        /// <summary>
        /// The break flags and the free cue ball flag come only from the 8-ball match; other modes
        /// report false.
        /// </summary>
        public static bool isBreakingStep()
        {
            if (GlobalGameData.Instant.gameMode == GameMode.Mode8Ball)
                return BallPoolMatch.Instant.isBreakingStep;

            return false;
        }

        public static bool isBreakCueBall()
        {
            if (GlobalGameData.Instant.gameMode == GameMode.Mode8Ball)
                return BallPoolMatch.Instant.isBreakCueBall;

            return false;
        }

        public static bool isSingleScenarioPlay()
        {
            // True only for a non-8-ball mission stage that is not free play, while
            // isMissionStageFreePlay is true for the free-play case; both are false outside
            // mission stages and in 8-ball.
            if (GlobalGameData.Instant.matchType == MatchType.MissionStage)
            {
                if (GlobalGameData.Instant.gameMode == GameMode.Mode8Ball)
                    return false;

                return (!Cushion3Match.Instant.exerciseMatch.IsFreePlay());
            }

            return false;
        }

        public static bool isMissionStageFreePlay()
        {
            if (GlobalGameData.Instant.matchType == MatchType.MissionStage)
            {
                if (GlobalGameData.Instant.gameMode == GameMode.Mode8Ball)
                    return false;

                return Cushion3Match.Instant.exerciseMatch.IsFreePlay();
            }

            return false;
        }

        public static bool isMissionStage()
        {
            return GlobalGameData.Instant.matchType == MatchType.MissionStage;
        }
        
        public static bool isFreeCueBall()
        {
            if (GlobalGameData.Instant.gameMode == GameMode.Mode8Ball)
                return BallPoolMatch.Instant.isFreeCueBall;

            return false;
        }

        public static bool isMode4Ball3CushionFinish(int playerIndex)
        {
            // False outside 4-ball mode; otherwise playerIndex is passed on unchanged.
            if (GlobalGameData.Instant.gameMode != GameMode.Mode4Ball)
                return false;

            return Cushion3Match.Instant.isMode4Ball3CushionFinish(playerIndex);
        }

        public static bool isCushion3OneVsOne()
        {
            // 3-cushion counts as one-versus-one only when the match is not a race, a club race or
            // an exercise.
            if (GlobalGameData.Instant.gameMode != GameMode.Mode3Cushion)
                return false;
            
            if (isRaceMatch())
                return false;

            if (isClubRaceMatch())
                return false;

            if (isExerciseMatch())
                return false;

            return true;
        }

        public static bool Is3CushionBettingRule()
        {
            return RoomUtils.Is3CushionBettingRule(GetRoomMatchRule());
        }

        public static bool is3CushionOutsideRailScore()
        {
            // The rule comes from GetRoomMatchRule, so a champion match's rule replaces the room's
            // rule here.
            BS_DATA.EGAME_ROOM_RULE1 rule1 = GetRoomMatchRule();
            
            if (rule1 == BS_DATA.EGAME_ROOM_RULE1._3CUSHION_STANDARD_OUTSIDERAIL ||
                rule1 == BS_DATA.EGAME_ROOM_RULE1._3CUSHION_BETTING_OUTSIDERAIL)
                return true;
            
            return false;
        }

        public static BS_DATA.EGAME_ROOM_RULE1 GetRoomMatchRule()
        {
            // Champion match info, when present, takes priority over the room's own rule.
            if (isChampionRoomMatch())
                return GetChampionRoomMatchRule();

            return RoomUtils.RoomRule1();
        }

        public static bool isChampionRoomMatch()
        {
            // A champion match is shown only by ChampMatchInfo being non-null;
            // GetChampionRoomMatchRule and GetChampionRoomMatchScore read it without checking, so
            // call them only after this returns true.
            return MonoSingleton<NetData>.Instant.ChampMatchInfo == null ? false : true;
        }

        public static bool isCardMode()
        {
            return RoomUtils.Is3CushionCardMode();
        }

        public static BS_DATA.EGAME_ROOM_RULE1 GetChampionRoomMatchRule()
        {
            return MonoSingleton<NetData>.Instant.ChampMatchInfo.gameRoomRule1;
        }

        public static int GetChampionRoomMatchScore()
        {
            return MonoSingleton<NetData>.Instant.ChampMatchInfo.targetScore;
        }

        public static bool Is3CushionEnd()
        {
            // Champion matches pass their own rule, and other rooms let RoomUtils use its default.
            if (isChampionRoomMatch())
                return RoomUtils.Is3CushionEnd(MonoSingleton<NetData>.Instant.ChampMatchInfo.gameRoomRule1);

            return RoomUtils.Is3CushionEnd();
        }

        public static bool isNetReconnectPossible()
        {
            if (GlobalGameData.Instant.gameMode == GameMode.Mode8Ball)
                return BallPoolMatch.Instant.isNetReconnectPossible();

            return Cushion3Match.Instant.isNetReconnectPossible();
        }

        public static void BackPreviousBalls()
        {
            // Restoring the previous ball positions has no effect in 8-ball.
            if( GlobalGameData.Instant.gameMode == GameMode.Mode8Ball)
                return;

            Cushion3Match.Instant.BackPreviousBalls();
            
        }

        public static bool isUseItemPossible()
        {
            // Item use is always false in 8-ball through this helper.
            if ( GlobalGameData.Instant.gameMode == GameMode.Mode8Ball )
                return false;

            return Cushion3Match.Instant.isUseItemPossible();
        }

        public static bool isCurrentLegendCue()
        {
            bool legend = false;

            // Reads my cue on my turn and the opponent's cue otherwise; only an exact Legend
            // rareness counts.
            if (isMyTurn())
            {
                if (CueModel.MyCue.Rareness == CueRareness.Legend)
                    legend = true;
            }
            else
            {
                if (CueModel.OpponentCue.Rareness == CueRareness.Legend)
                    legend = true;
            }

            return legend;
        }

        public static bool isCurrentMythologyCue()
        {
            bool mythology = false;
            if (isMyTurn())
            {
                // God or any rareness that orders above it counts, so this is a range test and not
                // an exact match.
                if (CueModel.MyCue.Rareness >= CueRareness.God)
                {
                    mythology = true;
                }
            }
            else
            {
                if (CueModel.OpponentCue.Rareness >= CueRareness.God)
                {
                    mythology = true;
                }
            }
            return mythology;

        }

        public static bool isShotClipSave()
        {
            // Returns a fixed false whatever the mode or match.
            return false;
        }

        public static void Network_rs_pvp_shot_result(long serialID)
        {
            if (GlobalGameData.Instant.gameMode == GameMode.Mode8Ball)
            {
                // When the serial matches MatchPlayer1's serial, the match moves to TurnWait.
                if (MonoSingleton<NetData>.Instant.MatchPlayer1.serialID == serialID)
                {
                    BallPoolMatch.Instant.ChangeMatchState(MatchState.TurnWait);
                }
            }
            else
            {
                if (MonoSingleton<NetData>.Instant.MatchPlayer1.serialID == serialID)
                {
                    Cushion3Match.Instant.ChangeMatchState(MatchState.TurnWait);
                }
                // Only the non-8-ball match also receives the serial for its own shot-result
                // handling, and it receives it for either player.
                Cushion3Match.Instant.Network_rs_pvp_shot_result(serialID);
            }
        }

        public static void Network_rs_pvp_shot_result_b(rs_pvp_shot_result_b Protocol)
        {
            // The shared shot-result handling runs first. After that, only another user's shot
            // passes its ball, table and direction data to the current mode's match, and the local
            // user's own shot data is not applied.
            Network_rs_pvp_shot_result(Protocol.userSerial);

            if (MonoSingleton<NetData>.Instant.isMySerialID(Protocol.userSerial) == false)
            {
                if (GlobalGameData.Instant.gameMode == GameMode.Mode8Ball)
                {
                    BallPoolMatch.Instant.RecvTurnUserPosAndRotate(Protocol.ballInfo, Protocol.tableInfo, Protocol.ballDirInfo);
                }
                else
                {
                    Cushion3Match.Instant.RecvTurnUserPosAndRotate(Protocol.ballInfo, Protocol.tableInfo, Protocol.ballDirInfo);
                }
            }
        }

        public static int GetCurrTunrPlayer_CharPower()
        {
            // Each stat getter returns 0 without a current player and casts the ObscuredInt stat
            // to a plain int.
            Player player = GetCurrTurnPlayer();
            if (player == null)
                return 0;

            return (int)player.CharStat.stat_power;
        }

        public static int GetCurrTunrPlayer_CharSpin()
        {
            Player player = GetCurrTurnPlayer();
            if (player == null)
                return 0;

            return (int)player.CharStat.stat_spin;
        }

        public static int GetCurrTunrPlayer_CharAim()
        {
            Player player = GetCurrTurnPlayer();
            if (player == null)
                return 0;

            return (int)player.CharStat.stat_aim;
        }

       public static int GetCurrTunrPlayer_CharTime()
        {
            Player player = GetCurrTurnPlayer();
            if (player == null)
                return 0;

            return (int)player.CharStat.stat_time;
        }

        public static VideoReplay GetVideoReplay()
        {
            if (GlobalGameData.Instant.gameMode == GameMode.Mode8Ball)
                return BallPoolMatch.Instant.GetVideoReplay();
            else
                return Cushion3Match.Instant.GetVideoReplay();
        }

        public static GameReplay GetGameReplay()
        {
            // 8-ball has no game replay through this helper and returns null.
            if (GlobalGameData.Instant.gameMode == GameMode.Mode8Ball)
                return null;
            else
                return Cushion3Match.Instant.GetGameReplay();
        }
    }
}
