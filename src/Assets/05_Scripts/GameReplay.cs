/*
 * Replays a recorded match by feeding stored protocol records from GameRecordManager back into the
 * live match, UI and cue systems. OnEnter loads per-player JSON and cues. UpdateFrame then moves a
 * state machine from Init to Start, where player UI is bound, and Start waits until SendPacket
 * receives -6649 and sets runReady. Entering Run dispatches queued records at once, up to and
 * including the first -6629 record. After that, UpdateRunState plays at most one head record per
 * frame, once the match clock and match state allow it. ProcProtocolHead is the shared dispatcher:
 * it reads the head record, applies it and then calls RemoveHeadUnit.
 */
using SimpleJSON;
using UnityEngine;




public class GameReplay
{
	/// <summary>
	/// The order matters: CheckRunReady uses &gt;= Start, so Start, Run and Finish all count as
	/// ready. UpdateFrame has no branch for Finish.
	/// </summary>
	public enum ReplayState
	{
		Init,
		Start,
		Run,
		Finish
	}

	private LordeTec.Cushion3Match cushio3Match;

	private GameReplay.ReplayState state;

	/// <summary>
	/// Set only by SendPacket on -6649. Together with a state of Start or later, it lets the replay
	/// move into Run.
	/// </summary>
	private bool runReady;

	private ElapsedTimer stateTimer = new ElapsedTimer();

	/// <summary>
	/// Called once on entering Start. Player 1's cue always comes from the recorded match info, and
	/// player 2's only in club tournament matches. Both UI slots 0 and 1 are then bound to match
	/// players 0 and 1 and refreshed with their data.
	/// </summary>
	private void PlayerInfoSetting()
	{
		GameRecordMatchInfo matchInfo = GameRecordManager.Instant.GetMatchInfo();
		LordeTec.CueModel.SetPlayer1Cue(matchInfo.player1CueIndex, matchInfo.player1CueGrade, matchInfo.player1CueLevel, matchInfo.player1CueAdvStat);
		if (LordeTec.MatchHelper.isClubTournamentMatch()) {
			LordeTec.CueModel.SetPlayer2Cue (matchInfo.player2CueIndex, matchInfo.player2CueGrade, matchInfo.player2CueLevel, matchInfo.player2CueAdvStat);
		}
		for (int i = 0; i < 2; i++) {
			LordeTec.Player player = LordeTec.MatchHelper.GetPlayer (i);
			PlayerUI componentC = InGameUI.Instant.GetPlayerUIComponent (i);
			componentC.ownerPlayer = player;
			componentC.SetUserData ();
		}
	}

	/// <summary>
	/// Runs the entry work for the new state before storing it, so state still holds the old value
	/// while that work runs.
	/// </summary>
	private void ChangeState(GameReplay.ReplayState newState)
	{
		switch (newState) {
		case GameReplay.ReplayState.Start:
			this.PlayerInfoSetting ();
			break;
		case GameReplay.ReplayState.Run:
			// Catch-up on entering Run: records are dispatched back to back, without the clock and
			// match-state checks of UpdateRunState. It stops when there is no head, or its xp is
			// null, or right after the first -6629 record has itself been applied. Example: a
			// queue of -6641, -6601, -6629, -6555 runs the first three here and leaves -6555 for
			// UpdateRunState.
			while (true) {
					GameRecordUnit unit = this.ProcProtocolHead ();
					if (unit == null) {
						break;
					}
					if (unit.xp.ProtocolID == -6629) {
						break;
					}
			}
			break;
		}
		this.state = newState;
	}

	/// <summary>
	/// Advances to Start on the first frame, whatever the elapsed time.
	/// </summary>
	private void UpdateInitState(float fElapsed)
	{
		this.ChangeState (GameReplay.ReplayState.Start);
	}

	/// <summary>
	/// Polled every frame, which covers a -6649 that arrived through SendPacket while the state was
	/// still Init.
	/// </summary>
	private void UpdateStartState(float fElapsed)
	{
		if (this.CheckRunReady ()) {
			this.ChangeState (GameReplay.ReplayState.Run);
		}
	}

	/// <summary>
	/// Applies the head record only when it exists, its protocol passes isProcValidProtocol for the
	/// current match state, and the live match time has reached the time stored with it. Example: a
	/// head stamped 12.5 is held through frames at 12.4 and applied on the first frame at 12.5 or
	/// later. A held head also holds every record queued behind it.
	/// </summary>
	private void UpdateRunState(float fElapsed)
	{
		GameRecordUnit headUnit = GameRecordManager.Instant.GetHeadUnit ();
		if (headUnit == null || headUnit.xp == null) {
			return;
		}

		LordeTec.MatchState matchState = LordeTec.MatchHelper.GetMatchState ();
		if (!this.isProcValidProtocol (matchState, headUnit.xp.ProtocolID)) {
			return;
		}

		float currMatchTime = LordeTec.MatchHelper.GetCurrMatchTime ();
		if (currMatchTime < headUnit.currMatchTime) {
			return;
		}

		bool flag = true;
		if (flag) {
			this.ProcProtocolHead ();
		}
	}

	/// <summary>
	/// True only when the state is Start or later and the -6649 signal has arrived. Both the
	/// Start-state poll and SendPacket use it.
	/// </summary>
	private bool CheckRunReady()
	{
		return this.state >= GameReplay.ReplayState.Start && this.runReady;
	}

	/// <summary>
	/// Gates records by match state. -6629 passes in StartWait, ShotWait or ShotResultWait. The six
	/// IDs -6555, -6553, -6541, -6539, -6547 and -6549 pass only in ShotWait. Every other ID passes
	/// in any state. Example: -6553 arriving while the state is Shot waits until ShotWait.
	/// </summary>
	private bool isProcValidProtocol(LordeTec.MatchState matchState, short portocolID)
	{
		if (portocolID == -6629) {
			if (matchState == LordeTec.MatchState.StartWait || matchState == LordeTec.MatchState.ShotWait || matchState == LordeTec.MatchState.ShotResultWait) {
				return true;
			}
			return false;
		} else if (portocolID != -6555 && portocolID != -6553 && portocolID != -6541 && portocolID != -6539 && portocolID != -6547 && portocolID != -6549) {
			return true;
		} else if (matchState == LordeTec.MatchState.ShotWait) {
			return true;
		} else {
			return false;
		}
	}


	/// <summary>
	/// Returns null without calling RemoveHeadUnit when there is no head or its xp is null.
	/// Otherwise it casts xp to the type matching its ProtocolID, applies it, calls RemoveHeadUnit
	/// and returns the handled record. IDs with empty cases, or with no case at all, still reach
	/// RemoveHeadUnit, so they are consumed with no effect.
	/// </summary>
	private GameRecordUnit ProcProtocolHead()
	{
		GameRecordUnit headUnit = GameRecordManager.Instant.GetHeadUnit ();
		if (headUnit == null || headUnit.xp == null) {
			return null;
		}
		switch (headUnit.xp.ProtocolID) {
		case -6648:
			break;
		case -6641:
		{
			rs_pvp_send_message rs_pvp_send_message = (rs_pvp_send_message)((object)headUnit.xp);
			NotifyDisplayUI.Instant.RemovePlayOtherPlayerWaitText();
			LordeTec.Player playerFromSerialID2 = LordeTec.MatchHelper.GetPlayerFromSerialID(rs_pvp_send_message.userSerial);
			// A chat record whose serial is not found in the match is consumed without showing
			// anything. Otherwise arrayIndex 0 picks UI slot 0, and any other index picks slot 1.
			if (playerFromSerialID2 != null) {
				PlayerUI playerUI = null;
				if (playerFromSerialID2.arrayIndex == 0) {
					playerUI = InGameUI.Instant.GetPlayerUIComponent (0);
				} else {
					playerUI = InGameUI.Instant.GetPlayerUIComponent (1);
				}
				if (playerUI != null) {
					playerUI.ShowChatMsg (rs_pvp_send_message.messageIndex);
				}
			}
			break;
		}
		case -6629:
		{
			rs_pvp_turn_start rs_pvp_turn_start = (rs_pvp_turn_start)((object)headUnit.xp);
			LordeTec.MatchState matchState = LordeTec.MatchHelper.GetMatchState();
			// Mode1Set goes to BallPoolMatch and every other mode to Cushion3Match. ballInHand 2
			// sets isCueSetting and ballInHand 1 sets isReplay. Record times are divided by 1000,
			// so a turnTime of 30000 is passed as 30.
			if (LordeTec.GlobalGameData.Instant.gameMode == LordeTec.GameMode.Mode1Set) {
				bool isCueSetting = rs_pvp_turn_start.ballInHand == 2;
				bool isReplay = rs_pvp_turn_start.ballInHand == 1;
				LordeTec.BallPoolMatch.Instant.NextTurn (rs_pvp_turn_start.userSerial, isCueSetting, isReplay, (float)rs_pvp_turn_start.turnTime / 1000f, rs_pvp_turn_start.suddenDeath);
			} else {
				LordeTec.Cushion3Match.Instant.NextTurn (rs_pvp_turn_start.userSerial, (float)rs_pvp_turn_start.turnTime / 1000f, (float)rs_pvp_turn_start.remainTime / 1000f, rs_pvp_turn_start.comboCount, rs_pvp_turn_start.suddenDeath);
			}
			break;
		}
		case -6628:
		{
			rs_pvp_result rs_pvp_result = (rs_pvp_result)((object)headUnit.xp);
			LordeTec.GlobalGameData.Instant.winSerialID = rs_pvp_result.winnerSerial;
			LordeTec.MatchType matchType = LordeTec.GlobalGameData.Instant.matchType;
			// Every match type except ClubTournamentPrematch opens OpenClubTournamentResult with
			// the winner serial.
			switch (matchType) {
			case LordeTec.MatchType.ClubTournament:
				InGameUI.Instant.OpenClubTournamentResult (rs_pvp_result.winnerSerial);
				break;
			case LordeTec.MatchType.ClubTournamentPrematch:
				int final_rankNum = InGameClubTourneyPrematchUI.Instant.final_rankNum;
				long final_time = InGameClubTourneyPrematchUI.Instant.final_time;

				// Result 3 opens the prematch result with rank 0 and time 0. Otherwise, if
				// myRank_ready is set, only result 1 opens a result, with the flag true for a
				// final rank of 32 or less (rank 20 gives true, rank 40 false); any other result
				// opens nothing. If the rank is not ready yet, the record is handed to the
				// prematch UI through prematch_result and protocol_ready.
				if (rs_pvp_result.result == 3) {
					InGameUI.Instant.OpenClubTournamentPrematchResult (0, 0L, false, rs_pvp_result.result);
				} else if (InGameClubTourneyPrematchUI.Instant.myRank_ready) {
					if (rs_pvp_result.result == 1) {
						if (final_rankNum <= 32) {
							InGameUI.Instant.OpenClubTournamentPrematchResult (final_rankNum, final_time, true, rs_pvp_result.result);
						} else {
							InGameUI.Instant.OpenClubTournamentPrematchResult (final_rankNum, final_time, false, rs_pvp_result.result);
						}
					}
				} else {
					InGameClubTourneyPrematchUI.Instant.prematch_result = rs_pvp_result;
					InGameClubTourneyPrematchUI.Instant.protocol_ready = true;
				}
				break;
			default:
				InGameUI.Instant.OpenClubTournamentResult (rs_pvp_result.winnerSerial);
				break;
			}
			break;
		}
		case -6555:
		{
			rs_pvp_cue_move_b rs_pvp_cue_move_b = (rs_pvp_cue_move_b)((object)headUnit.xp);
			NotifyDisplayUI.Instant.RemovePlayOtherPlayerWaitText();
			double cueAngle = BallMathConverter.ConvertByteListToDouble(rs_pvp_cue_move_b.cueDir);
			LordeTec.CueController.Instant.NetSyncCueAngle(cueAngle);
			break;
		}
		case -6553:
		{
			rs_pvp_shot_b rs_pvp_shot_b = (rs_pvp_shot_b)((object)headUnit.xp);
			double shotParam = BallMathConverter.ConvertByteListToDouble(rs_pvp_shot_b.shotParam);
			double cueDir = BallMathConverter.ConvertByteListToDouble(rs_pvp_shot_b.cueDir);
			double hitPointX = BallMathConverter.ConvertByteListToDouble(rs_pvp_shot_b.hitPointX);
			double hitPointY = BallMathConverter.ConvertByteListToDouble(rs_pvp_shot_b.hitPointY);
			double cuePower = BallMathConverter.ConvertByteListToDouble(rs_pvp_shot_b.cuePower);
			Vect vect = BallMathConverter.ConvertByteListToVect(rs_pvp_shot_b.lineParam);
			double cutShotValue = BallMathConverter.ConvertByteListToDouble(rs_pvp_shot_b.additionalParam1);
			double masseAngle = BallMathConverter.ConvertByteListToDouble(rs_pvp_shot_b.additionalParam2);
			// The cue is told to shoot before the parameters are applied. The cue ball is moved
			// only when both position arrays are present. Angle, spin, power, line vector, cut
			// value and masse angle are then set before the shot is queued for the current mode.
			LordeTec.CueController.Instant.NetSyncFreeBallPosFinish();
			LordeTec.CueController.Instant.CueShot();
			if (rs_pvp_shot_b.cueBallPosX != null && rs_pvp_shot_b.cueBallPosY != null) {
				double cueBallPosX = BallMathConverter.ConvertByteListToDouble(rs_pvp_shot_b.cueBallPosX);
				double cueBallPosY = BallMathConverter.ConvertByteListToDouble(rs_pvp_shot_b.cueBallPosY);
				LordeTec.GameManager.Instant.SetCueBallPos(cueBallPosX, cueBallPosY);
			}
			LordeTec.GameManager.Instant.CueAngle(cueDir);
			LordeTec.GameManager.Instant.SetSpinStrength(hitPointX, hitPointY);
			LordeTec.GameManager.Instant.SetCuePower(cuePower);
			Vect fcv = new Vect(vect.x, vect.y, vect.z);
			LordeTec.GameManager.Instant.SetWhiteBallFCV(fcv);
			LordeTec.GameManager.Instant.SetCutShotValue(cutShotValue);
			LordeTec.GameManager.Instant.CueMasseAngle(masseAngle);
			if (LordeTec.GlobalGameData.Instant.gameMode == LordeTec.GameMode.Mode1Set) {
				bool isBreakCueBall = LordeTec.BallPoolMatch.Instant.isBreakCueBall;
				LordeTec.GameManager.Instant.QueueShot8Ball(isBreakCueBall, shotParam);
			} else {
				LordeTec.GameManager.Instant.QueueShot3Cushion(shotParam);
			}

			// Once the match is in Shot, further cue and shot records fail isProcValidProtocol
			// until the state returns to ShotWait.
			LordeTec.MatchHelper.ChangeMatchState (LordeTec.MatchState.Shot);
			break;
		}
		case -6549:
		{
			rs_pvp_shot_move_b rs_pvp_shot_move_b = (rs_pvp_shot_move_b)((object)headUnit.xp);
			NotifyDisplayUI.Instant.RemovePlayOtherPlayerWaitText();
			double shotMove = BallMathConverter.ConvertByteListToDouble(rs_pvp_shot_move_b.shotMove);
			LordeTec.CueController.Instant.NetSyncCuePower(shotMove);
			break;
		}
		case -6547:
		{
			rs_pvp_cue_spin_b rs_pvp_cue_spin_b = (rs_pvp_cue_spin_b)((object)headUnit.xp);
			NotifyDisplayUI.Instant.RemovePlayOtherPlayerWaitText();
			double hitPointX = BallMathConverter.ConvertByteListToDouble(rs_pvp_cue_spin_b.hitPointX);
			double hitPointY = BallMathConverter.ConvertByteListToDouble(rs_pvp_cue_spin_b.hitPointY);
			double cuePosX = BallMathConverter.ConvertByteListToDouble(rs_pvp_cue_spin_b.cuePosX);
			double cuePosY = BallMathConverter.ConvertByteListToDouble(rs_pvp_cue_spin_b.cuePosY);
			LordeTec.GameManager.Instant.SetSpinStrength(hitPointX, hitPointY);
			LordeTec.GameManager.Instant.SetSpinUIValue(cuePosX, cuePosY);
			BallSpinButtonUI.Instant.SetSpin(hitPointX, hitPointY);
			break;
		}
		case -6545:
		{
			rs_pvp_shot_result_b rs_pvp_shot_result_b = (rs_pvp_shot_result_b)((object)headUnit.xp);
			// -6545 is not gated by isProcValidProtocol, so it can arrive while the simulation is
			// still in Shot. In that case the simulation is stepped 100 times at
			// Time.fixedDeltaTime; with a 0.02 step that advances 2 seconds. Outside Mode1Set, the
			// recorded ball, table and direction data are then applied.
			if (LordeTec.MatchHelper.GetMatchState() == LordeTec.MatchState.Shot) {
				for (int i = 0; i < 100; i++) {
					LordeTec.GameManager.Instant.UpdateFrame(Time.fixedDeltaTime);
				}
			}
			NotifyDisplayUI.Instant.RemovePlayOtherPlayerWaitText();
			if (LordeTec.GlobalGameData.Instant.gameMode != LordeTec.GameMode.Mode1Set) {
				LordeTec.Cushion3Match.Instant.GameReplayTurnUserPosAndRotate(rs_pvp_shot_result_b.ballInfo, rs_pvp_shot_result_b.tableInfo, rs_pvp_shot_result_b.ballDirInfo);
			}
			break;
		}
		case -6539:
		{
			rs_pvp_cue_move3_b rs_pvp_cue_move3_b = (rs_pvp_cue_move3_b)((object)headUnit.xp);
			NotifyDisplayUI.Instant.RemovePlayOtherPlayerWaitText();
			// -6539 and -6541 each set one aiming value from the record and then call
			// SimulationBallsFromSaveData.
			double masseAngle = BallMathConverter.ConvertByteListToDouble(rs_pvp_cue_move3_b.cueDir);
			LordeTec.GameManager.Instant.CueMasseAngle(masseAngle);
			LordeTec.GameManager.Instant.SimulationBallsFromSaveData();
			break;
		}
		case -6541:
		{
			rs_pvp_cue_move2_b rs_pvp_cue_move2_b = (rs_pvp_cue_move2_b)((object)headUnit.xp);
			NotifyDisplayUI.Instant.RemovePlayOtherPlayerWaitText();
			double cutShotValue = BallMathConverter.ConvertByteListToDouble(rs_pvp_cue_move2_b.cueDir);
			LordeTec.GameManager.Instant.SetCutShotValue(cutShotValue);
			LordeTec.GameManager.Instant.SimulationBallsFromSaveData();
			break;
		}
		case -6535:
		{
			break;
		}
		case -6534:
		{
			break;
		}
		case -6533:
		{
			break;
		}
		case -6532:
		{
			break;
		}
		case -6529:
		{
			break;
		}
		case -6527:
		{
			rs_pvp_aim_count rs_pvp_aim_count = (rs_pvp_aim_count)((object)headUnit.xp);
			LordeTec.Player playerFromSerialID3 = LordeTec.MatchHelper.GetPlayerFromSerialID(rs_pvp_aim_count.userSerial);
			if (playerFromSerialID3 != null) {
				playerFromSerialID3.SetExtraAimCount(rs_pvp_aim_count.aimCount);
			}
			break;
		}
		case -6605:
		{
			break;
		}
		case -6604:
		{
			break;
		}
		case -6601:
		{
			rs_pvp_match_score rs_pvp_match_score = (rs_pvp_match_score)((object)headUnit.xp);
			int score = rs_pvp_match_score.score;
			// The score effect shows only in ShotWait, and only when the recorded score differs
			// from the player's current CushionScore; a stored 3 and a recorded 5 pass 2. Money
			// and score are set in every state.
			if (LordeTec.MatchHelper.GetMatchState() == LordeTec.MatchState.ShotWait) {
				LordeTec.Player playerFromSerialID4 = LordeTec.MatchHelper.GetPlayerFromSerialID(rs_pvp_match_score.userSerial);
				int scoreDiff = score - playerFromSerialID4.CushionScore;
				if (scoreDiff != 0) {
					PlayerUI playerUI2 = InGameUI.Instant.GetPlayerUIComponent(playerFromSerialID4.arrayIndex);
					playerUI2.Show3CushionEffect(scoreDiff, true, false);
				}
			}
			LordeTec.Cushion3Match.Instant.SetTableAndTakeMoney(rs_pvp_match_score.userSerial, score, rs_pvp_match_score.tableMoney, rs_pvp_match_score.takeMoney, rs_pvp_match_score.takenMoney, rs_pvp_match_score.changeMoney);
			LordeTec.Cushion3Match.Instant.SetScore (rs_pvp_match_score.userSerial, score);
			break;
		}
		case -9171:
		{
			break;
		}
		case -9124:
		{
			rs_cue_change rs_cue_change = (rs_cue_change)((object)headUnit.xp);
			LordeTec.Player player = LordeTec.MatchHelper.GetPlayer(0);
			// Only player 0's serial is compared, so any other serial updates player 2's cue.
			if (player.serialID == rs_cue_change.userSerial) {
				LordeTec.CueModel.SetPlayer1Cue(rs_cue_change.cueIndex, rs_cue_change.cueGrade, rs_cue_change.cueLevel, rs_cue_change.cueAdvStat);
			} else {
				LordeTec.CueModel.SetPlayer2Cue(rs_cue_change.cueIndex, rs_cue_change.cueGrade, rs_cue_change.cueLevel, rs_cue_change.cueAdvStat);
			}
			LordeTec.CueController.Instant.ChangeCueOnPlay();
			CueMasseUI.Instant.ChangeCue();
			break;
		}
		case -8637:
		{
			rs_clubtm_pre_score rs_clubtm_pre_score = (rs_clubtm_pre_score)((object)headUnit.xp);
			if (LordeTec.MatchHelper.isClubTournamentPreMatch()) {
				InGameClubTourneyPrematchUI.Instant.Setting_RankingList (rs_clubtm_pre_score);
			}
			break;
		}
		case -8594:
		{
			rs_clubmtr_remain_time rs_clubmtr_remain_time = (rs_clubmtr_remain_time)((object)headUnit.xp);
			LordeTec.GameMode gameMode = LordeTec.GlobalGameData.Instant.gameMode;
			// Applied only in Mode4Ball or Mode3Cushion, and only when a Cushion3Match instance
			// exists.
			if (gameMode == LordeTec.GameMode.Mode4Ball || gameMode == LordeTec.GameMode.Mode3Cushion) {
				if (LordeTec.Cushion3Match.Instant != null) {
					LordeTec.Cushion3Match.Instant.ClubTournamentRemainTime (rs_clubmtr_remain_time.matchLimitTime, rs_clubmtr_remain_time.remainTime);
				}
			}
			break;
		}
		default:
			{
				break;
			}
		}
		GameRecordManager.Instant.RemoveHeadUnit ();
		return headUnit;
	}

	/// <summary>
	/// Keeps the match reference. If the record has a JSON root, each entry of its players array
	/// goes to the match player at the same index, and indexes with no match player are skipped.
	/// Cues are set only when both recorded cue indexes are above 0. With no root node the method
	/// returns before any cue is set.
	/// </summary>
	public void OnEnter(LordeTec.Cushion3Match match)
	{
		this.cushio3Match = match;
		JSONNode rootNode = GameRecordManager.Instant.GetRootNode ();
		if (rootNode == null) {
			return;
		}
		int playerCount = rootNode ["players"].Count;
		for (int i = 0; i < playerCount; i++) {
			LordeTec.Player player = match.GetPlayer (i);
			if (player == null) {
				continue;
			}
			JSONNode node = rootNode ["players"] [i];
			player.ParseJsonRecord (node);
		}
		GameRecordMatchInfo matchInfo = GameRecordManager.Instant.GetMatchInfo ();
		if (matchInfo.player1CueIndex > 0 && matchInfo.player2CueIndex > 0) {
			LordeTec.CueModel.SetPlayer1Cue (matchInfo.player1CueIndex, matchInfo.player1CueGrade, matchInfo.player1CueLevel, matchInfo.player1CueAdvStat);
			LordeTec.CueModel.SetPlayer2Cue (matchInfo.player2CueIndex, matchInfo.player2CueGrade, matchInfo.player2CueLevel, matchInfo.player2CueAdvStat);
		}
	}

	/// <summary>
	/// Runs the handler for the current state. Then, in every state, it changes to the lobby scene
	/// once the result UI exists and reports that it is ready to exit.
	/// </summary>
	public void UpdateFrame (float fElapsed)
	{
		switch (this.state) {
		case GameReplay.ReplayState.Init:
			this.UpdateInitState (fElapsed);
			break;
		case GameReplay.ReplayState.Start:
			this.UpdateStartState (fElapsed);
			break;
		case GameReplay.ReplayState.Run:
			this.UpdateRunState (fElapsed);
			break;
		}
		if (InGameResultUI.Instant != null && InGameResultUI.Instant.isGameOutReady ()) {
			ScriptSingleton<AGSceneManager>.Instant.ChangeScene (AGSceneManager.SceneType.LobbyScene);
		}
	}

	/// <summary>
	/// Receives the IDs the match would send during replay. Only -6649 has an effect: it sets
	/// runReady, and switches to Run at once if CheckRunReady passes. All other IDs, listed or not,
	/// are ignored.
	/// </summary>
	public void SendPacket(short protocolID)
	{
		switch (protocolID) {
		case -6649:
			{
				this.runReady = true;
				if (this.CheckRunReady ()) {
					this.ChangeState (GameReplay.ReplayState.Run);
				}
				break;
			}
		case -6609:
		case -6607:
		case -6602:
			{
				break;
			}
		case -6556:
		case -6554:
		case -6552:
		case -6550:
		case -6546:
			{
				break;
			}
		case -6536:
		case -6530:
		case -6528:
			{
				break;
			}
		}
	}
}
