/*
 * Runs a local practice match, or a mission stage, on a Cushion3Match with two locally created,
 * non-AI players who alternate turns. OnEnter sets up the players and asks the network session to
 * enter single play. UpdateFrame then starts turns from flags set by TurnEnd, TurnEndTimeOut and
 * RollbackTurn, calling NextTurn on the match and running a turn timer outside mission stages.
 * Outside missions the game ends at a CushionScore of 10 or more, or when match time runs out. In
 * missions, state changes come from OnMissionStart, OnMissionEnd and CheckResult, and the scene
 * returns to the lobby on GameOut.
 */
using System;

namespace LordeTec
{
	public class ExerciseCushion3Match : MissionStageMatch
	{
		public enum ExciseMatchState
		{
			Start,
			Match,
			WinLose,
			GameOut
		}

		/// <summary>
		/// Number of rounds of random card dealing in card mode, with one card per player in each
		/// round.
		/// </summary>
		public const int START_TURN_CAR_NUM = 15;

		// 유니크 아이디
		private long uniqueSerialId = 100000000L;

		/// <summary>
		/// Serial of the player whose turn it is. The turn methods flip it between the two
		/// playerSerialID entries.
		/// </summary>
		private long currPlaySeraiID;

		private long[] playerSerialID = new long[2];

		/// <summary>
		/// Turns started minus turns rolled back. A value of 0 makes UpdateFrame put the match in
		/// Start and schedule a turn.
		/// </summary>
		private int turnSeqCount;

		private int totShotCount;

		/// <summary>
		/// Full turn length for the timer. NextTurn is given one less, so 61 passes 60.
		/// StartMissionStage sets it to 0.
		/// </summary>
		private float turnTime = 61f;

		private ElapsedTimer turnTimer = new ElapsedTimer();

        // 미션스테이지 타석시작
        private bool needLoadStage;

		/// <summary>
		/// Consumed in UpdateFrame, which starts the next turn and increments turnSeqCount.
		/// </summary>
		private bool needNextTurn;

		/// <summary>
		/// Works like needNextTurn but decrements turnSeqCount. When both are set, needNextTurn is
		/// handled first and the rollback waits for the next frame, which starts another turn.
		/// </summary>
		private bool needRollBackTurn;

		// state
		private ExerciseCushion3Match.ExciseMatchState state;

		private Cushion3Match match;

		public ExerciseCushion3Match()
		{
		}

		public override Cushion3Match Match
		{
			get
			{
				return this.match;
			}
		}

		private bool isRaceMatch()
		{
			return GlobalGameData.Instant.matchType == MatchType.Race;
		}

		private bool isClubTourneyPrematch()
		{
			return GlobalGameData.Instant.matchType == MatchType.ClubTournamentPrematch;
		}

		/// <summary>
		/// On a fresh instance, uniqueSerialId gives the players 100000000 and 100000001. In card
		/// mode each player gets 15 cards drawn uniformly from the BS_CARDTABLE list, repeats
		/// allowed. Mission stages keep state at Start and set needLoadStage, while other matches
		/// go straight to Match.
		/// </summary>
		public void OnEnter(Cushion3Match match)
		{
			this.match = match;
			this.RegisterEventHandlers();
			Player player = match.GetPlayer(0);
			long firstSerial = this.uniqueSerialId++;
			player.serialID = firstSerial;
			player.nickName = "Player1";
			player.aiPlayer = false;
			this.playerSerialID[0] = player.serialID;
			Player player2 = match.GetPlayer(1);
			long secondSerial = this.uniqueSerialId++;
			player2.serialID = secondSerial;
			player2.nickName = "Player2";
			player2.aiPlayer = false;
			this.playerSerialID[1] = player2.serialID;

			if (MatchHelper.isCardMode()) {
				System.Collections.Generic.List<BS_CARDTABLE> tableList = MonoSingleton<Document>.Instant.Table.FindList<BS_CARDTABLE> ();
				for (int i = 0; i < ExerciseCushion3Match.START_TURN_CAR_NUM; i++) {
					var cardIndex = UnityEngine.Random.Range(0, tableList.Count);
					player.AddCard (tableList[cardIndex].index);

					cardIndex = UnityEngine.Random.Range(0, tableList.Count);
					player2.AddCard (tableList[cardIndex].index);
				}
			}
            

            this.currPlaySeraiID = this.playerSerialID[0];

            // 미션스테이지
            if (IsMissionStageMatch())
            {
                this.needLoadStage = true;
                MonoSingleton<NetworkSession>.Instant.On_rq_enter_single_play(10, GlobalGameData.Instant.missionStageInfo.index);
            }
            else
            {
                this.state = ExerciseCushion3Match.ExciseMatchState.Match;
                MonoSingleton<NetworkSession>.Instant.On_rq_enter_single_play(2, 0);
            }
		}

		public void OnExit()
		{
			this.UnregisterEventHandlers();
			MonoSingleton<NetworkSession>.Instant.On_rq_leave_single_play();
		}

		/// <summary>
		/// Only if LoadStage returns true does it reset turnTime and turnSeqCount, hide all balls
		/// and notify the mission start.
		/// </summary>
		public void StartMissionStage()
		{
            if (LoadStage() == true)
            {
                this.turnTime = 0f;
                this.turnSeqCount = 0;
                GameManager.Instant.ShowAllBalls(false);
                NotifyStartMission();
            }
		}

		/// <summary>
		/// The stage loads once, on the first frame after OnEnter, and nothing else runs while the
		/// match is in a random ball-roll state. In missions, the frame stops while a server reply
		/// is pending. Outside missions, WinLose or no remaining match time shows the normal result
		/// and sets GameOut before any turn logic runs.
		/// </summary>
		public void UpdateFrame(float fElapsed)
		{
            if (this.needLoadStage)
            {
                this.StartMissionStage();
                this.needLoadStage = false;
            }

			MatchState match_state = this.match.GetMatchState();
			if(match_state == MatchState.BallRandomRollWait || match_state == MatchState.BallRandomRoll)
				return;

            // 미션스테이지
            if (IsMissionStageMatch())
            {
                // 서버에서 응답이 올때까지 기다린다
                if (IsWaitingReply() == true)
                {
                    CheckNetworkTimeout();
                    return;
                }

                if (this.state == ExerciseCushion3Match.ExciseMatchState.GameOut && NotifyDisplayUI.Instant.isGameOutReady())
                {
                    ScriptSingleton<AGSceneManager>.Instant.ChangeScene(AGSceneManager.SceneType.LobbyScene);
                }
            }
            else
            {
                if (this.state == ExerciseCushion3Match.ExciseMatchState.WinLose || (this.state == ExerciseCushion3Match.ExciseMatchState.Match && this.match.RemainMatchTime() <= 0f))
                {
                    InGameUI.Instant.ShowGameNormalResult(true, 1);
                    this.state = ExerciseCushion3Match.ExciseMatchState.GameOut;
                    return;
                }
            }

			if (this.state == ExerciseCushion3Match.ExciseMatchState.Match) {

				// A count of 0, on the first frame or after rolling back the first turn, restarts
				// the match. Example: turnSeqCount 1 with a rollback pending drops to 0 this
				// frame, and the next frame enters Start again.
				if (this.turnSeqCount == 0) {
					this.match.ChangeMatchState (MatchState.Start);
					this.needNextTurn = true;

                    if (IsMissionStageMatch())
                    {
                        this.StartWave();
                    }
				}

				if (this.needNextTurn || this.needRollBackTurn) {
					float remainTime = this.match.RemainMatchTime ();
					this.match.NextTurn (this.currPlaySeraiID, this.turnTime - 1f, remainTime, 0, 0);
                    
                    // 미션스테이지
                    if (IsMissionStageMatch())
                    {
                        this.SetCueInput();
                    }

					if (this.needNextTurn) {
						this.needNextTurn = false;
						this.turnSeqCount ++;
					} else if (this.needRollBackTurn) {
						this.needRollBackTurn = false;
						this.turnSeqCount --;
					}

                    if (!IsMissionStageMatch())
                    {
                        this.turnTimer.StartTimer(this.turnTime);
                    }
				}

				// The timer is started only outside mission stages. When it finishes,
				// TurnEndTimeOut passes the turn and the timer is switched off, so it fires once
				// per turn.
				if (this.turnTimer.isActive()) {
					this.turnTimer.UpdateFrame (fElapsed);
					if (this.turnTimer.isFinish ()) {
						this.TurnEndTimeOut ();
						this.turnTimer.Active (false);
					}
				}
			} else if (this.state == ExerciseCushion3Match.ExciseMatchState.WinLose) {
				NotifyDisplayUI.Instant.WinLose (true);
				this.state = ExerciseCushion3Match.ExciseMatchState.GameOut;
			}
		}

		/// <summary>
		/// In missions, a false CheckResult ends the game and a true one schedules the next turn.
		/// Elsewhere DecideWinLose, which returns false, is checked before DecideNextTurn.
		/// </summary>
		public void TurnEnd(Rule3CushionType resultType , CaromBilliardsPattern patternmgr)
		{
            // 미션스테이지
            if (IsMissionStageMatch())
            {
                if(CheckResult(resultType, patternmgr) == false)
                    this.state = ExerciseCushion3Match.ExciseMatchState.GameOut;
                else
                    this.needNextTurn = true;
            }
            else
            {
                if (this.DecideWinLose()) return;

                DecideNextTurn(resultType);
            }
		}

		private bool DecideWinLose()
		{
			return false;
		}

		public void CueShot()
		{
			this.totShotCount ++;
			this.turnTimer.Active (false);
			this.StartShot ();
		}

        /// <summary>
        /// Players are swapped only when change_turn ends up false. In 4-ball that is RuleNone or
        /// RuleFoul; in other modes it is RuleNone, Rule0Cushion, Rule1Cushion or Rule2Cushion;
        /// race and club prematch matches never swap. Example: in 3-cushion, Rule1Cushion passes
        /// play to the other player, and an unlisted result keeps the current one. A turn is
        /// scheduled in every non-mission case.
        /// </summary>
        private void DecideNextTurn(Rule3CushionType resultType)
        {
            // 미션스테이지
            if (!IsMissionStageMatch())
            {
                bool change_turn = true;
                if (!this.isRaceMatch() && !this.isClubTourneyPrematch())
                {
                    if (GlobalGameData.Instant.gameMode == GameMode.Mode4Ball)
                    {
                        switch (resultType)
                        {
                            case Rule3CushionType.RuleNone:
                            case Rule3CushionType.RuleFoul:
                                change_turn = false;
                                break;
                        }
                    }
                    else
                    {
                        switch (resultType)
                        {
                            case Rule3CushionType.RuleNone:
                            case Rule3CushionType.Rule0Cushion:
                            case Rule3CushionType.Rule1Cushion:
                            case Rule3CushionType.Rule2Cushion:
                                change_turn = false;
                                break;
                        }
                    }
                }


                if (!change_turn)
                {
                    if (this.playerSerialID[0] == this.currPlaySeraiID)
                    {

                        this.currPlaySeraiID = this.playerSerialID[1];
                    }
                    else
                    {
                        this.currPlaySeraiID = this.playerSerialID[0];
                    }
                }

                this.needNextTurn = true;
            }
        }

		/// <summary>
		/// Ignored in missions unless in free play. Adds ruleScore to the current player's
		/// CushionScore through SetScore. Outside missions, a CushionScore of 10 or more afterwards
		/// sets WinLose.
		/// </summary>
		public void AddScore(int ruleScore)
		{
            if (IsMissionStageMatch() && !IsFreePlay()) return;

			Player player = this.match.GetPlayerFromSerialID (this.currPlaySeraiID);
            // 점수 누적을 시켜준다
            this.match.SetScore(this.currPlaySeraiID, player.CushionScore + ruleScore);

            // 미션스테이지
            if (IsMissionStageMatch() == false)
            {
                if (player.CushionScore >= 10)
                {
                    this.state = ExerciseCushion3Match.ExciseMatchState.WinLose;
                }
            }
		}

		public void TurnEndTimeOut()
		{
			// Passes the turn to the other player whatever happened on the table.
			if (this.playerSerialID[0] == this.currPlaySeraiID) {

				this.currPlaySeraiID = this.playerSerialID[1];
			}
			else {
				this.currPlaySeraiID = this.playerSerialID[0];
			}
			this.needNextTurn = true;
		}

		// 무효턴 처리
		public void RollbackTurn()
		{
			// Flips to the other player and schedules a turn that lowers turnSeqCount instead of
			// raising it.
			if (this.playerSerialID[0] == this.currPlaySeraiID) {

				this.currPlaySeraiID = this.playerSerialID[1];
			}
			else {
				this.currPlaySeraiID = this.playerSerialID[0];
			}

			this.needRollBackTurn = true;
		}

        private void OnNetworkErrorConfirmed()
        {
            ScriptSingleton<AGSceneManager>.Instant.ChangeScene(AGSceneManager.SceneType.LobbyScene);
        }

		/// <summary>
		/// Only the three mission-stage codes show a popup, and its OK leads back to the lobby.
		/// Other codes are ignored here.
		/// </summary>
		public override void OnNetworkError(ERROR_CMD errcode)
		{
            if (errcode == ERROR_CMD.ERROR_MISSIONSTAGE_INVALIDSTAGE)
            {
                MonoSingleton<PopupManager>.Instant.AddMsgBoxOk(new EventDelegate.Callback(this.OnNetworkErrorConfirmed), "스테이지 정보가 잘못됐습니다.", GeneralUtils.OK, false, true);
            }
            else if (errcode == ERROR_CMD.ERROR_MISSIONSTAGE_INVALIDSTEP)
            {
                MonoSingleton<PopupManager>.Instant.AddMsgBoxOk(new EventDelegate.Callback(this.OnNetworkErrorConfirmed), "단계 번호가 잘못됐습니다.", GeneralUtils.OK, false, true);
            }
            else if (errcode == ERROR_CMD.ERROR_MISSIONSTAGE_UNKNOWN)
            {
                MonoSingleton<PopupManager>.Instant.AddMsgBoxOk(new EventDelegate.Callback(this.OnNetworkErrorConfirmed), "알 수 없는 오류가 발생했습니다..", GeneralUtils.OK, false, true);
            }
		}

		public override void OnNetworkTimeout()
		{
            MonoSingleton<PopupManager>.Instant.AddMsgBoxOk(new EventDelegate.Callback(this.OnNetworkErrorConfirmed), "서버가 응답하지 않습니다. 게임을 계속할 수 없습니다.", GeneralUtils.OK, false, true);
		}

		public override void OnMissionStart()
		{
			this.state = ExciseMatchState.Match;
		}

		public override void OnMissionEnd ()
		{
			this.state = ExciseMatchState.GameOut;
		}

		/// <summary>
		/// True while the state is Start, which in mission stages lasts until OnMissionStart.
		/// </summary>
		public override bool isMissionStartState()
		{
			return (this.state == ExciseMatchState.Start)? true : false;
		}
	}
}
