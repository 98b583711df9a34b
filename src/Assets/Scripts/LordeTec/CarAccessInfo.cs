/*
 * Holds three pieces of billiards game logic. PatternDef checks a shot's event list, step by step,
 * against a four-entry sequence of ball and cushion contacts. ExerciseBall8Match runs a two-player
 * 8-ball practice game: TurnEnd decides fouls and who plays next, and UpdateFrame turns the
 * resulting flags into a NextTurn call and a turn timer. MissionStageMatch is an abstract base
 * that loads mission stage data and scores each shot. It scores locally or sends the shot to the
 * server and waits for its reply, which arrives through handlers registered with
 * RegisterEventHandlers. It exposes the most recently constructed instance through a static
 * property.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Facebook.Unity;

namespace LordeTec
{
	/// <summary>
	/// Pairs a fixed pattern definition (_pattern, _sequences, _rotationtype, _reversespin) with
	/// per-shot progress fields that Reset clears, so one definition can be matched against many
	/// shots.
	/// </summary>
	public class PatternDef
	{
		/// <summary>
		/// Compared in Match against whether a cushion event and its linked event have the same
		/// counter-clockwise flag.
		/// </summary>
		public const int ROTATION_DONTCARE = -1; // default value
		public const int ROTATION_SAMEDIR = 0;
		public const int ROTATION_CHANGEDIR = 1;

		public _3CUSHION_PATTERN _pattern;
		/// <summary>
		/// Four steps; 0 means a ball contact (isBall) and 1 to 4 mean cushion ids (isCushion).
		/// </summary>
		public int[] _sequences;
		public int _rotationtype;
		public bool _reversespin;

		/// <summary>
		/// Index of the first ball entry, set only by the seven-argument constructor, e.g. sequence
		/// (1,3,0,2) gives 2; with no 0 entry it stays 0.
		/// </summary>
		private int _bankcount;

		private bool _matchFailed;
		private bool _rotationDirCheckPassed;
		/// <summary>
		/// _stepno and _eventid let Match resume where it stopped when called again with a longer
		/// event list.
		/// </summary>
		private int _stepno;
		private int _eventid;
		private int _cueBallId;
		private int _firstHitBallId;
		private int _wallhitcount;

		public PatternDef()
		{
			_pattern = _3CUSHION_PATTERN.NONE;
			_sequences = new int[4];
			_rotationtype = ROTATION_DONTCARE;
			_bankcount = 0;
			Reset();
		}

		/// <summary>
		/// Copies the definition but not the progress, since Reset runs afterwards.
		/// </summary>
		public PatternDef(PatternDef rvalue)
		{
			_sequences = new int[4];
			_pattern = rvalue._pattern;
			for (int i = 0; i < 4; i++)
				_sequences[i] = rvalue._sequences[i];
			_rotationtype = rvalue._rotationtype;
			_reversespin = rvalue._reversespin;
			_bankcount = rvalue._bankcount;
			Reset();
		}

		public PatternDef(_3CUSHION_PATTERN pattern, int seq1, int seq2, int seq3, int seq4, int rotdirchangetype, bool revspin = false)
		{
			_pattern = pattern;
			_rotationtype = rotdirchangetype;
			_reversespin = revspin;
			_sequences = new int[4];
			_sequences[0] = seq1;
			_sequences[1] = seq2;
			_sequences[2] = seq3;
			_sequences[3] = seq4;
			
			for (int i = 0; i < 4; i++)
			{
				if (isBall(_sequences[i]))
				{
					_bankcount = i;
					break;
				}
			}
			Reset();
		}

		/// <summary>
		/// Must be called before matching a new shot, because Match continues from the stored
		/// _eventid and a failed match stays failed.
		/// </summary>
		public void Reset()
		{
			_matchFailed = false;
			_rotationDirCheckPassed = false;
			_eventid = 0;
			_stepno = 0;
			_cueBallId = -1;
			_firstHitBallId = -1;
			_wallhitcount = 0;
		}

		public int GetStep()
		{
			return _stepno;
		}

		public bool IsMatchFailed()
		{
			return _matchFailed;
		}

		/// <summary>
		/// Fails only when the pattern needs reverse spin, at least one cushion step has already
		/// matched, and the shot was not reverse spun.
		/// </summary>
		public bool IsSpinFailed(bool reversespined)
		{
			if (_reversespin && _wallhitcount > 0 && !reversespined)
				return true;

			return false;
		}

		public static bool isLongCushion(int val)
		{
			return val == 1 || val == 3;
		}

		public static bool isShortCushion(int val)
		{
			return val == 2 || val == 4;
		}

		public static bool isCushion(int val)
		{
			return isLongCushion(val) || isShortCushion(val);
		}

		public static bool isBall(int val)
		{
			return val == 0;
		}

		/// <summary>
		/// Maps wall ids to cushion ids (1→1, 4→2, 2→3, 3→4); any other wall gives 0, which
		/// isCushion rejects so a cushion step cannot match it.
		/// </summary>
		public static int getCushionIdFromWallId(int wallid)
		{
			int cushionid = 0;
			switch (wallid)
			{
				case 1: cushionid = 1; break;
				case 4: cushionid = 2; break;
				case 2: cushionid = 3; break;
				case 3: cushionid = 4; break;
			}
			return cushionid;
		}

		/// <summary>
		/// Inverse of getCushionIdFromWallId; unknown cushion ids give 0.
		/// </summary>
		public static int getWallIdFromCusionId(int cushionid)
		{
			int wallid = 0;
			switch (cushionid)
			{
				case 1: wallid = 1; break;
				case 2: wallid = 4; break;
				case 3: wallid = 2; break;
				case 4: wallid = 3; break;
			}
			return wallid;
		}

		/// <summary>
		/// Wraps by a single lap only: 0 gives 4 and 5 gives 1, but -1 gives 3 and 9 gives 5.
		/// </summary>
		public static int getCushionId(int cushionid)
		{
			if (cushionid <= 0)
				cushionid += 4;
			else if (cushionid > 4)
				cushionid -= 4;
			return cushionid;
		}

		/// <summary>
		/// 인자로 받은 이벤트리스트를 스캔하여 패턴이 부합되면 TRUE를 리턴한다.
		/// </summary>
		public bool Match(List<Event3Cushion> eventList)
		{
			// Walks events from _eventid and advances _stepno on each accepted contact; returns
			// true as soon as the fourth step matches.
			if (_matchFailed) return false;
			int eventcount = eventList.Count;
			Event3Cushion evt, prevevt;
			while (_eventid < eventcount)
			{
				// All four steps are already consumed, so no further event can match.
				if (_stepno >= 4) return false;
				evt = eventList[_eventid];

				// The event at index 0 skips the filter, so it is expected to be the type 100
				// event that sets _cueBallId; until then _cueBallId is -1 and later events from
				// real balls are skipped.
				if (_eventid > 0)
				{
					// 직전 이벤트와 중복 이벤트거나 흰공이 친 볼이 아니면 처리하지 않음.
					prevevt = eventList[_eventid - 1];
					if (evt.IsSameEvent(prevevt) || evt.sourceBallId != _cueBallId)
					{
						_eventid++;
						continue;
					}
				}
				switch (evt.eventType)
				{
					case 100:
						_cueBallId = evt.sourceBallId;
						break;
					case 2:
						// A ball contact is only valid when the current step expects a ball;
						// otherwise the whole match fails.
						if (!isBall(_sequences[_stepno]))
						{
							_matchFailed = true;
							break;
						}
						if (evt.sourceBallId == _cueBallId)
						{
							// Later ball contacts are ignored and do not advance the step.
							if (_firstHitBallId == -1)
							{
								// 첫번째 타격에 대하여만 카운팅
								_firstHitBallId = evt.colliBallId;
								if (++_stepno == 4) return true;
							}
						}
						break;
					case 1:
						// The cushion hit must be the exact cushion the step expects, after
						// mapping the wall id.
						if (!isCushion(_sequences[_stepno]) || _sequences[_stepno] != getCushionIdFromWallId(evt.colliWallId))
						{
							_matchFailed = true;
							break;
						}
						// The rotation check runs once, on the first cushion event that has a
						// linked event.
						if (!_rotationDirCheckPassed)
						{
							if (eventList[_eventid].linkedEvent != null)
							{
								if (_rotationtype != PatternDef.ROTATION_DONTCARE)
								{
									bool anticlockwise0 = eventList[_eventid].rotation == ROTATIONTYPE.ROTATE_CCW;
									bool anticlockwise1 = eventList[_eventid].linkedEvent.rotation == ROTATIONTYPE.ROTATE_CCW;
									// Fails when the same or different direction outcome disagrees
									// with the pattern, e.g. ROTATION_CHANGEDIR with both events
									// CCW gives true != false, so the match fails.
									if ((anticlockwise0 == anticlockwise1) != (_rotationtype == PatternDef.ROTATION_SAMEDIR))
									{
										_matchFailed = true;
										break;
									}
								}
								_rotationDirCheckPassed = true;
							}
						}
						// Counted for IsSpinFailed.
						_wallhitcount++;
						if (++_stepno == 4) return true;
						break;
				}
				// Leaves _eventid on the failing event; later calls return false at once.
				if (_matchFailed)
					break;
				_eventid++;
			}
			return false;
		}
	}

	/// <summary>
	/// Keeps turn state for a local 8-ball practice game; the result of TurnEnd is carried to
	/// UpdateFrame through needNextTurn and freeCueBall.
	/// </summary>
	public class ExerciseBall8Match
	{
		public enum ExciseMatchState
		{
			Match = 0,
			WinLose,
			GameOut,
		}

		/// <summary>
		/// Incremented once per player in OnEnter, so the two players get consecutive serials.
		/// </summary>
		long uniqueSerialId = 100000000;

		long currPlaySeraiID = 0;
		long[] playerSerialID = new long[2];

		int turnSeqCount = 0;
		int totShotCount = 0;
		bool breakCueBall = true;
		bool openTable = true;
		bool freeCueBall = false;
		bool needNextTurn = false;
		bool needRollBackTurn = false;
		/// <summary>
		/// The local timer runs for turnTime, while NextTurn is given one second less.
		/// </summary>
		float turnTime = 31.0f;
        ElapsedTimer turnTimer = new ElapsedTimer();

		private ExciseMatchState state = ExciseMatchState.Match;
		private BallPoolMatch match;

		#region Decide
		/// <summary>
		/// Marks the game as won when ball 8 is potted but still returns false, so TurnEnd goes on
		/// to decide the free ball and the next turn; UpdateFrame then shows the result.
		/// </summary>
		bool DecideWinLose(List<int> holeInBalls, int first_colli_ball_id, List<NetCushionData> cushionDataList)
		{
			if (holeInBalls.Contains(8))
			{
				state = ExciseMatchState.WinLose;
			}
			return false;
		}

		/// <summary>
		/// Returns true for a foul: no first contact, cue ball 0 potted, no cushion data with
		/// nothing potted, a break shot with fewer than 4 cushion entries or exactly 4 with one for
		/// ball 0, or, on a closed table after the break, a wrong first contact.
		/// </summary>
		bool DecideFreeBall(List<int> holeInBalls, int first_colli_ball_id, List<NetCushionData> cushionDataList)
		{
			freeCueBall = false;
			if (first_colli_ball_id < 0)
				return true;

			if (holeInBalls != null && holeInBalls.Count > 0)
				if (holeInBalls.Contains(0))
					return true;

			if (cushionDataList == null || cushionDataList.Count == 0)
			{
				if (holeInBalls.Count == 0)
					return true;
			}

			if (breakCueBall)
			{
				if (cushionDataList.Count < 4)
					return true;

				if (cushionDataList.Count == 4)
				{
					for (int i = 0; i < cushionDataList.Count; ++i)
					{
						if (cushionDataList[i].ballId == 0)
						{
							return true;
						}
					}
				}
			}

			if (!openTable)
			{
				bool isBreakingStep = match.isBreakingStep;

				if (!isBreakingStep)
				{
					Player player = match.GetPlayerFromSerialID(currPlaySeraiID);
					// Hitting ball 8 first is a foul unless the player is already on the 8.
					if (first_colli_ball_id == 8)
					{
						if (player.Have8Ball == false)
						{
							return true;
						}
					}
					else
					{
						PlayBallType playerBallGroup = match.ConvertPlayBallType(first_colli_ball_id);
						if (player.CurrPlayBallType != playerBallGroup)
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// The player keeps the turn only without a foul and after potting: any ball on an open
		/// table, or a ball of their own group on a closed one; otherwise play passes to the other
		/// serial.
		/// </summary>
		void DecideNextTurn(List<int> holeInBalls, int first_colli_ball_id, List<NetCushionData> cushionDataList)
		{
			bool ret = false;
			if (!freeCueBall)
			{
				if (holeInBalls != null)
				{
					if (!openTable)
					{
						Player currPlayer = match.GetPlayerFromSerialID(currPlaySeraiID);
						foreach (int ball_id in holeInBalls)
						{
							PlayBallType ballGroup = match.ConvertPlayBallType(ball_id);
							if (currPlayer.CurrPlayBallType == ballGroup)
							{
								ret = true;
							}
						}
					}
					else if (holeInBalls.Count > 0)
					{
						ret = true;
					}
				}
			}
			if (!ret)
			{
				if (playerSerialID[0] == currPlaySeraiID)
					currPlaySeraiID = playerSerialID[1];
				else
					currPlaySeraiID = playerSerialID[0];
			}
			needNextTurn = true;
		}
		#endregion

		#region Ball 8
		/// <summary>
		/// Must run before UpdateFrame, which uses the stored match; player 0 takes the first turn.
		/// </summary>
		public void OnEnter(BallPoolMatch match)
		{
			this.match = match;

			Player player0 = match.GetPlayer(0);
			player0.serialID = uniqueSerialId++;
			player0.nickName = "Player1";
			playerSerialID[0] = player0.serialID;

			Player player1 = match.GetPlayer(1);
			player1.serialID = uniqueSerialId++;
			player1.nickName = "Player2";
			playerSerialID[1] = player1.serialID;

			currPlaySeraiID = playerSerialID[0];

			NetworkSession.Instant.On_rq_enter_single_play((int)SINGLE_PLAY_TYPE.SPT_EXERCISE_BALL8, 0);
		}

		public void OnExit()
		{
			NetworkSession.Instant.On_rq_leave_single_play();
		}
		
		public void UpdateFrame(float fElapsed)
		{
			// First frame only: starts the match and requests the opening turn.
			if (turnSeqCount == 0)
			{
				match.ChangeMatchState(MatchState.Start);
				needNextTurn = true;
			}

			if (state == ExciseMatchState.Match)
			{
				if (needNextTurn || needRollBackTurn)
				{
					// Break rules stay on until a turn has already been given and at least one
					// shot has been taken.
					if (turnSeqCount > 0 && totShotCount != 0)
						breakCueBall = false;

					match.NextTurn(currPlaySeraiID, breakCueBall, freeCueBall, turnTime - 1.0f, 0);

					// If both flags are set, the next turn is consumed first and the rollback
					// stays pending for a later frame, which calls NextTurn again.
					if (needNextTurn) 
					{
						needNextTurn = false;
						turnSeqCount++;
					}
					else if (needRollBackTurn != false)
					{
						needRollBackTurn = false;
						turnSeqCount--;
					}

					turnTimer.StartTimer(turnTime);
				}
				
				if (turnTimer.isActive())
				{
					turnTimer.UpdateFrame(fElapsed);
					if (turnTimer.isFinish())
					{
						// A timeout hands the turn over with a free ball through the flags, which
						// the next frame consumes.
						TurnEndTimeOut();
                        turnTimer.Active(false);
					}
				}
			}
			else if (state == ExciseMatchState.WinLose)
			{
				// Shown once; GameOut is ignored by later frames.
				InGameUI.Instant.ShowGameNormalResult(true, 1);
				state = ExciseMatchState.GameOut;
			}
		}
		/// <summary>
		/// During the break step, a potted ball other than 0 or 8 assigns its group to the current
		/// player, but only once turnSeqCount exceeds 1 and the first contact was not ball 8; e.g.
		/// turnSeqCount 2 and ball 3 potted decides the group.
		/// </summary>
		public void HoleInBall(int first_colli_ball_id, int ball_id)
		{
			bool isBreakingStep = match.isBreakingStep;
			if (isBreakingStep)
			{
				PlayBallType ballGroup = match.ConvertPlayBallType(ball_id);
				if (turnSeqCount > 1 && ball_id != 0 && ball_id != 8)
					isBreakingStep = false;
				if (!isBreakingStep && first_colli_ball_id != 8)
				{
					match.DecideBallGroup(currPlaySeraiID, ballGroup);
					NotifyDisplayUI.Instant.DecideBallGroup(ballGroup);
				}
			}
		}

		public void TurnEnd(List<int> holeInBalls, int first_colli_ball_id, List<NetCushionData> cushionDataList)
		{
			freeCueBall = false;
			if (DecideWinLose(holeInBalls, first_colli_ball_id, cushionDataList))
				return;

			if (DecideFreeBall(holeInBalls, first_colli_ball_id, cushionDataList))
				freeCueBall = true;

			DecideNextTurn(holeInBalls, first_colli_ball_id, cushionDataList);

			// The table closes for good once the match leaves the break step.
			if (openTable == true && match.isBreakingStep == false)
			{
				openTable = false;
			}
		}

		/// <summary>
		/// Stops the turn timer so a moving shot cannot time out.
		/// </summary>
		public void CueShot()
		{
			totShotCount++;
			turnTimer.Active(false);
		}

		public void TurnEndTimeOut()
		{
			if (playerSerialID[0] == currPlaySeraiID)
				currPlaySeraiID = playerSerialID[1];
			else
				currPlaySeraiID = playerSerialID[0];
			freeCueBall = true;
			needNextTurn = true;
		}

		/// <summary>
		/// Passes the turn back with a free ball; UpdateFrame then lowers turnSeqCount instead of
		/// raising it.
		/// </summary>
		public void RollbackTurn()
		{
			if (playerSerialID[0] == currPlaySeraiID)
				currPlaySeraiID = playerSerialID[1];
			else
				currPlaySeraiID = playerSerialID[0];

			freeCueBall = true;
			needRollBackTurn = true;
		}
		#endregion
	}

	/// <summary>
	/// Concrete subclasses provide Match and the mission start, end and error callbacks; the base
	/// holds the stage data and the network exchange.
	/// </summary>
	public abstract class MissionStageMatch
	{
		public static MissionStageMatch Instant
		{
			get
			{
				return _Instant;
			}
		}
		public int StageIndex { get; set; }
		public abstract Cushion3Match Match { get; }

		MissionStageData stagedata = new MissionStageData();
		BS_MISSIONSTAGE stageinfo;
		ElapsedTimer networkTimer = new ElapsedTimer();
		bool wavestarted;
		bool isNetworkMode;
		bool retrySent;

		public MissionStageMatch()
		{
			_Instant = this;
			StageIndex = 1;
		}

		public MissionStageData GetStageData()
		{
			return stagedata;
		}

		/// <summary>
		/// Clears the static instance only if no newer instance has replaced it.
		/// </summary>
		~MissionStageMatch()
		{
			if (_Instant == this)
				_Instant = null;
		}

		public bool IsMissionStageMatch()
		{
			return GlobalGameData.Instant.matchType == MatchType.MissionStage;
		}

		public bool IsFreePlay()
		{
			return IsMissionStageMatch() ? stagedata.IsFreePlay() : false;
		}

		public int GetWaveCount()
		{
			return stagedata.GetWaveCount();
		}

		public float GetRemainTime()
		{
			return stagedata.GetRemainTime();
		}

		public int GetAimBall()
		{
			return stagedata.GetAimBallIndex();
		}

		public Vect GetAimCushionPos()
		{
			return stagedata.GetAimCushionPos();
		}

		public bool IsShowCueAngle()
		{
			return stagedata.IsShowCueAngle();
		}

		public bool LoadStage()
		{
			// Captured at load time; it decides whether CheckResult scores locally or through the
			// server.
			isNetworkMode = NetworkSession.Instant.isConnected();

			StageIndex = GlobalGameData.Instant.missionStageInfo.index;
			bool ret = stagedata.Load("Missions/" + GlobalGameData.Instant.missionStageInfo.missionPath);
			if (ret)
			{
				InGameSingleMissionUI.Instant.SetTitle(stagedata.GetTitle());
				InGameWinPrize.Instant.ShowWinPrize(false);

				stageinfo = GlobalGameData.Instant.missionStageInfo;
				UpdateTopHud();
			}
			return ret;
		}

		public bool LoadNextStage()
		{
			// A nextStageIndex of 0 means there is no next stage.
			if (GlobalGameData.Instant.missionStageInfo.nextStageIndex != 0)
			{
				BS_MISSIONSTAGE info = TableUtil.missionStageTable(GlobalGameData.Instant.missionStageInfo.missionGroup, GlobalGameData.Instant.missionStageInfo.nextStageIndex);
				if (info != null)
				{
					// Replaces the global stage info before LoadStage reads it.
					GlobalGameData.Instant.missionStageInfo = info;
					return LoadStage();
				}
			}
			return false;
		}

		public void StartWave()
		{
			wavestarted = true;
			stagedata.Start();
		}

		public void SetCueInput()
		{
			stagedata.SetCueInput();
		}
		
		public void ShowWave()
		{
			NotifyDisplayUI.Instant.SingleNextWave(stagedata.GetWaveIndex() + 1);

			// The mission start callback runs on the first wave, or whenever the subclass reports
			// a start state.
			if (stagedata.GetWaveIndex() == 0 || isMissionStartState())
			{
				OnMissionStart();
			}
		}

		public void StartShot()
		{
			if (IsMissionStageMatch())
			{
				stagedata.StartShot();
				UpdateTopHud();
			}
		}

		public void UpdateTopHud()
		{
			if (IsMissionStageMatch())
			{
				InGameSingleMissionUI.Instant.SetShowRemainTryCount(stagedata.HasTryLimit());
				InGameSingleMissionUI.Instant.SetRemainTryCount(stagedata.GetRemainTryCount());
				InGameSingleMissionUI.Instant.SetDescription(stagedata.GetDesc());
				InGameSingleMissionUI.Instant.ShowHintButton(!stagedata.NoHintPopup());
				InGameWinPrize.Instant.ShowMatchTime(stagedata.HasTimeLimit());

				PlayerUI ui = InGameUI.Instant.GetPlayerUIComponent(0);

				ui.SetSingleFreePlayMode(stagedata.IsFreePlay());
				UpdateWaveCount();
			}
		}

		public void UpdateWaveCount()
		{
			PlayerUI ui = InGameUI.Instant.GetPlayerUIComponent(0);

			int totalcount = stagedata.GetWaveCount();
			int nextcount = stagedata.GetWaveIndex() + 1;
			// Clamps past the last wave, e.g. wave index 3 of 3 waves gives 4, shown as 3/3.
			if (nextcount > totalcount)
			{
				nextcount = totalcount;
			}
			ui.SetSingleWave(string.Format("{0} {1}/{2}", Localization.Get("11100041"), nextcount, totalcount));
		}

		public abstract void OnNetworkError(ERROR_CMD errcode);
		public abstract void OnNetworkTimeout();
		public abstract void OnMissionStart();
		public abstract void OnMissionEnd();
		public abstract bool isMissionStartState();

		/// <summary>
		/// Returns false when the mission has ended (complete or failed) and true when play
		/// continues; in network mode the decision is left to the server reply.
		/// </summary>
		public bool CheckResult(Rule3CushionType resultType, CaromBilliardsPattern patternmgr)
		{
			if (isNetworkMode)
			{
				return CheckResultServer(resultType, patternmgr);
			}

			bool ret = stagedata.SetResult(Match.GetRuleScore(resultType), patternmgr);
			if (ret)
			{
				UpdateTopHud();
			}

			if (stagedata.IsMissionComplete())
			{
				NotifyDisplayUI.Instant.MissionComplete(true);
				return false;
			}
			else
			{
				if (!stagedata.IsFreePlay())
				{
					NotifyDisplayUI.Instant.SuccessFail(ret, stagedata.GetWaveIndex()+1);
					// The mask keeps the low 16 bits of the stage index; this offline request
					// carries a zero wave and result.
					NetworkSession.Instant.On_rq_step_mission_stage(stageinfo.missionGroup, (stageinfo.index & 65535), 0, 0);
				}

				Match.CueControlTurnOn(true);
			}

			if (stagedata.IsMissionFail())
			{
				NotifyDisplayUI.Instant.MissionComplete(false);
				return false;
			}

			InGameSingleMissionUI.Instant.SetRemainTryCount(stagedata.GetRemainTryCount());
			return true;
		}

		public bool CheckResultServer(Rule3CushionType resultType, CaromBilliardsPattern patternmgr)
		{
			// Read before SetResult so the report carries the wave number from before the call.
			int waveindex = stagedata.GetWaveIndex()+1;
			bool ret = stagedata.SetResult(Match.GetRuleScore(resultType), patternmgr);
			if (ret)
			{
				UpdateTopHud();
			}

			NetworkSession.Instant.On_rq_step_mission_stage(stageinfo.missionGroup, (stageinfo.index & 65535), waveindex, ret ? 1 : 0);
			// Starts a 30-second wait; CheckNetworkTimeout reports a timeout if no reply arrives
			// in that time.
			networkTimer.StartTimer(30.0f);
			return true;
		}

		public bool IsWaitingReply()
		{
			return networkTimer.isActive();
		}

		/// <summary>
		/// Advances the timer by this frame's deltaTime, so it should be called once per frame
		/// while a reply is pending.
		/// </summary>
		public bool CheckNetworkTimeout()
		{
			if (networkTimer.isActive())
			{
				float dt = UnityEngine.Time.deltaTime;
				networkTimer.UpdateFrame(dt);
				if (networkTimer.isFinish())
				{
					networkTimer.Active(false);
					OnNetworkTimeout();
					return true;
				}
			}
			return false;
		}

		public void RegisterEventHandlers()
		{
			if (NetworkSession.Instant.isActivated())
			{
				NetworkSession.Instant.Event.rs_step_mission_stage_event += On_rs_step_mission_stage;
				NetworkSession.Instant.Event.rs_mission_stage_complete_event += On_rs_mission_stage_complete;
				NetworkSession.Instant.Event.rs_error_event += On_rs_error;
			}
		}

		public void UnregisterEventHandlers()
		{
			if (NetworkSession.Verify())
			{
				NetworkSession.Instant.Event.rs_step_mission_stage_event -= On_rs_step_mission_stage;
				NetworkSession.Instant.Event.rs_mission_stage_complete_event -= On_rs_mission_stage_complete;
				NetworkSession.Instant.Event.rs_error_event -= On_rs_error;
			}
		}

		/// <summary>
		/// retrySent lets an error reply end the mission and lets NotifyCashShopClose show the
		/// retry prompt again.
		/// </summary>
		private void ConfirmRetryGame()
		{
			retrySent = true;
			NetworkSession.Instant.On_rq_retry_mission_stage(stageinfo.missionGroup, (stageinfo.index & 65535), stagedata.GetWaveIndex() + 1);
            PopupManager.Instant.AddLoadingScreen(false);
		}

		private void RejectRetryGame()
		{
			NotifyDisplayUI.Instant.MissionComplete(false);
			OnMissionEnd();
		}

		private void On_rs_step_mission_stage(rs_step_mission_stage Protocol)
		{
			if (Protocol.result == 1 || Protocol.result == 2 || Protocol.result == 3)
			{
				//success : 1, fail : 2, wave change alert : 3
				if (Protocol.stepid > 0 && Protocol.stepid != stagedata.GetWaveIndex() + 1)
				{
					// The server's step id is one-based, so it is converted to a wave index before
					// moving.
					stagedata.MoveWave(Protocol.stepid - 1);
					stagedata.Start();
				}

				if (Protocol.result != 1)
				{
					// Shown only for results 2 and 3, passing result == 3 as the success flag.
					NotifyDisplayUI.Instant.SuccessFail(Protocol.result == 3, stagedata.GetWaveIndex() + 1);
				}

				if (Protocol.tryremains > 0)
				{
					stagedata.SetRemainTryCount(Protocol.tryremains);

					if (Protocol.result == 3)
					{
						string hint = stagedata.GetWaveHint();
						if (!string.IsNullOrEmpty(hint))
						{
							PopupManager.Instant.AddToastMsg(null, hint, 2.5f);
						}
					}
				}
				UpdateTopHud();
				if (wavestarted)
					Match.CueControlTurnOn(Protocol.result == 1 || Protocol.result == 2);
			}
			else if (Protocol.result == 10)
			{
				// mission success
                if (UIModelManager.MainLobbyModel.ContentLockStatus()[2] && Protocol.stageid == PAM.Instant.GetContentUnlockStageClear(ConfigContents.Cushion3_1VS1))
                    NotifyDisplayUI.Instant.MissionCompleteNoTimer(true);
                else
                    NotifyDisplayUI.Instant.MissionComplete(true);
				OnMissionEnd();
			}
			else if (Protocol.result == 20)
			{
				// retry game
				if (!PromptRetryGameBox())
				{
					// no course left
					NotifyDisplayUI.Instant.MissionComplete(false);
					OnMissionEnd();
				}
			}
			// Every reply clears the pending wait, the retry flag and the loading screen, whatever
			// its result.
			networkTimer.Active(false);
			retrySent = false;
			PopupManager.Instant.HideLoadingScreen();
		}

		/// <summary>
		/// Returns false when the shop entry is missing, so the caller ends the mission as failed.
		/// </summary>
		private bool PromptRetryGameBox()
		{
			BS_SHOPTABLE table = MonoSingleton<Document>.Instant.Table.FindData<BS_SHOPTABLE>(111000);
			if (table != null)
			{
				string message = string.Format(Localization.Get("22000319"), table.shop_PaymentCost);
				PopupManager.Instant.AddMsgBoxOkCancel(ConfirmRetryGame, RejectRetryGame, message, Localization.Get("22000317"), Localization.Get("22000318"), true, false);
				return true;
			}
			return false;
		}

		private void On_rs_mission_stage_complete(rs_mission_stage_complete Protocol)
		{
		}

		private void On_rs_error(rs_error Protocol)
		{
			// Errors for step, retry and continue requests stop the wait and go to the subclass
			// error handler.
			if (Protocol.cmd == (int)CMD.CMD_STEP_MISSION_STAGE ||
				Protocol.cmd == (int)CMD.CMD_RETRY_MISSION_STAGE ||
				Protocol.cmd == (int)CMD.CMD_CONTINUE_STAGEGAME)
			{
				networkTimer.Active(false);
				OnNetworkError((ERROR_CMD)Protocol.cmd);
			}
			else if (Protocol.cmd == (int)CMD.CMD_ENTER_STAGEGAME)
			{
                PopupManager.Instant.AddToastMsg(ReferenceManager.ShowCashShopPopup, Localization.Get("22000151"));
				// Returns before the retrySent check, so a pending retry stays pending.
				return;
			}
			// A pending retry that ends in an error ends the mission as failed.
			if (retrySent)
			{
				retrySent = false;
				NotifyDisplayUI.Instant.MissionComplete(false);
				OnMissionEnd();
			}
		}

		/// <summary>
		/// Shows the retry prompt again only while a retry request is pending.
		/// </summary>
		public void NotifyCashShopClose()
		{
			if (retrySent)
			{
				PromptRetryGameBox();
			}
		}

		/// <summary>
		/// In network mode, sends a step request with a zero wave and result.
		/// </summary>
		public void NotifyStartMission()
		{
			if (isNetworkMode)
			{
				NetworkSession.Instant.On_rq_step_mission_stage(stageinfo.missionGroup, (stageinfo.index & 65535), 0, 0);
			}
		}

		private static MissionStageMatch _Instant = null;
	}
}
