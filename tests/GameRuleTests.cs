using System;
using System.Collections.Generic;
using System.Reflection;
using GameServerStandIn;
using LordeTec;
using UnityEngine;
using Xunit;
using Path = System.IO.Path;

// The ball simulation judged by the first commit's rules: shots set up on the table, played by GameManager,
// and decided by Cushion3Match (3-cushion) and BallPoolMatch (8-ball); a recorded shot replayed.
public class GameRuleTests : IDisposable
{
	public GameRuleTests()
	{
		TestWorld.Reset();
		UnityHost.DataRoot = Path.Combine(Path.GetTempPath(), "gamerule-" + Guid.NewGuid().ToString("N"));
		UnityHost.Log = null;
		GlobalGameData.Instant.videoReplay = false;
		GlobalGameData.Instant.gameReplay = false;
		if (GlobalGameData.Instant.CurrentRoomIndex != 0)
			GlobalGameData.Instant.CurrentRoomIndex = 0;	// a practice match has no room (another test may have entered one)
	}

	GameServer server;

	public void Dispose()
	{
		InGameJobTests.Leave(server);
	}

	// white at (0.30,-1.00) cuts yellow at (0.30,-0.75) thin on its right side (contact offset 0.95 of a diameter):
	// the white runs right, far, left cushion and back down the left half; red lies where the caller puts it
	static void Shoot3Cushion(GameManager gm, Vect red)
	{
		BallPhysic.ResetBall(gm.GetBall(0), new Vect(0.30, -1.00, 0));
		BallPhysic.ResetBall(gm.GetBall(1), new Vect(0.30, -0.75, 0));
		BallPhysic.ResetBall(gm.GetBall(2), red);
		Vect d = gm.GetBall(1).r - gm.GetBall(0).r;
		gm.SetCueBallIndex(0);
		gm.CueAngle((Math.Atan2(d.x, d.y) + Math.Asin(0.95 * gm.GetBall(0).d / Vect.vec_abs(d))) * 180 / Math.PI);
		gm.SetCuePower(1.0);
		gm.QueueShot3Cushion(4.0);
	}

	// a point in the middle of the white's run after its n-th cushion, from the shot played with red off the table
	static Vect WhitePathAfterCushions(int n)
	{
		var gm = new GameManager();
		gm.OnEnter(PhysicGameType.GAME_3CUSHION, 7, false);
		Shoot3Cushion(gm, new Vect(0, 0, 0));
		gm.GetBall(2).in_game = false;
		var run = new List<Vect>();
		while (!gm.isShotFinish())
		{
			gm.UpdateFrame(0.02f);
			if (gm.GetBall(0).wallcnt == n)
				run.Add(gm.GetBall(0).r);
		}
		return run[run.Count / 2];
	}

	static Rule3CushionType JudgeShot(Cushion3Match match, GameManager gm)
	{
		MethodInfo judge = typeof(Cushion3Match).GetMethod("Update3CushionScoreCheck", BindingFlags.NonPublic | BindingFlags.Instance);
		match.ChangeMatchState(MatchState.Shot);
		while (!gm.isShotFinish())
		{
			gm.UpdateFrame(0.02f);
			judge.Invoke(match, new object[] { 0.02f });
		}
		return (Rule3CushionType)typeof(Cushion3Match).GetField("shotRuleResult", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(match);
	}

	// The game scene as the start builds it (start/GameScene.view), entered for a practice match of the given game: its
	// AGGameManager makes the simulation (GameManager) and the match (Cushion3Match or BallPoolMatch); no frame runs
	// until the test runs them.
	void EnterPractice(GameMode mode)
	{
		TestWorld.EnterLobby(() => server = InGameJobTests.ConnectedServer("{ \"rq_alive\": [ { \"rs_alive\": { } } ] }"));
		GlobalGameData.Instant.gameMode = mode;
		GlobalGameData.Instant.matchType = MatchType.Exercise;
		ScriptSingleton<AGSceneManager>.Instant.ChangeScene(AGSceneManager.SceneType.GameScene);
		Assert.Empty(UnityHost.Errors);
	}

	// what AGGameManager.FixedUpdate does each physics frame
	static void Frame(GameManager gm, BallPoolMatch match)
	{
		gm.UpdateFrame(0.02f);
		match.UpdateFrame(0.02f);
	}

	static List<string> WhiteEvents()
	{
		var list = new List<string>();
		foreach (Event3Cushion e in BallPhysic.get_3Cushion_events())
		{
			if (e.eventType == 2 && (e.sourceBallId == 0 || e.colliBallId == 0))
				list.Add("ball" + (e.sourceBallId == 0 ? e.colliBallId : e.sourceBallId));
			else if (e.eventType == 1 && e.sourceBallId == 0)
				list.Add("wall" + e.colliWallId);
		}
		return list;
	}

	// A practice match (Cushion3Match in MatchType.Exercise) in the game scene, judging two shots.
	[Fact]
	public void ThreeCushionShotScoresAndTwoCushionShotDoesNot()
	{
		Vect redAfter3 = WhitePathAfterCushions(3);
		Vect redAfter2 = WhitePathAfterCushions(2);
		EnterPractice(GameMode.Mode3Cushion);
		GameManager gm = GameManager.Instant;
		Cushion3Match match = Cushion3Match.Instant;
		Player player = match.GetPlayer(0);
		match.ChangeMatchState(MatchState.Start);

		match.NextTurn(player.serialID, 60, 600, 0, 0);
		Shoot3Cushion(gm, redAfter3);
		Assert.Equal(Rule3CushionType.Rule3Cushion, JudgeShot(match, gm));
		Assert.Equal(new[] { "ball1", "wall1", "wall3", "wall2", "ball2" }, WhiteEvents().GetRange(0, 5));
		Assert.Equal(1, player.CushionScore);

		match.NextTurn(player.serialID, 60, 600, 0, 0);
		Shoot3Cushion(gm, redAfter2);
		Rule3CushionType twoCushions = JudgeShot(match, gm);
		Assert.Equal(new[] { "ball1", "wall1", "wall3", "ball2" }, WhiteEvents().GetRange(0, 4));
		Assert.Equal(0, match.Get3CushionRuleToScore(twoCushions));
		Assert.Equal(1, player.CushionScore);
	}

	// An 8-ball practice match as the game scene makes it: AGGameManager creates the simulation and BallPoolMatch.
	[Fact]
	public void PocketedSolidDecidesTheShootersGroup()
	{
		EnterPractice(GameMode.Mode8Pool);
		BallPoolMatch match = BallPoolMatch.Instant;
		GameManager gm = GameManager.Instant;
		Assert.NotNull(match);
		Player first = match.GetPlayer(0), second = match.GetPlayer(1);

		// the first player's turn runs out on its timer; the second is to play
		for (int i = 0; i < 3000 && match.GetCurrTurnSerialID() != second.serialID; i++)
			Frame(gm, match);
		Assert.Equal(second.serialID, match.GetCurrTurnSerialID());
		Assert.True(match.isBreakingStep);

		// solid 3 lies on the centre line before the right side pocket; the white drives it straight in
		BallPhysic.ResetBall(gm.GetBall(3), new Vect(0.45, 0, 0));
		BallPhysic.ResetBall(gm.GetBall(0), new Vect(0.15, 0, 0));
		gm.CueAngle(90);
		gm.SetCuePower(0.5);
		gm.QueueShot8Ball(false, 3.0);
		match.ChangeMatchState(MatchState.Shot);
		for (int i = 0; i < 3000 && match.GetMatchState() == MatchState.Shot; i++)
			Frame(gm, match);
		Assert.Equal(MatchState.ShotResultWait, match.GetMatchState());
		Assert.True(gm.isBallInHole(3));
		Assert.Equal(3, BallPhysic.first_collision_ball_id());
		Assert.False(match.isBreakingStep);
		Assert.Equal(PlayBallType.SolidBall, second.CurrPlayBallType);
		Assert.Equal(PlayBallType.StripeBall, first.CurrPlayBallType);
	}

	// A practice shot saved as a shot record (ShotRecordManager, through the in-game record button) and played again
	// by VideoReplay from the record read back from PlayerPrefs, in the game scene loaded again.
	[Fact]
	public void SavedShotReplaysToTheSameEndPositions()
	{
		Vect red = WhitePathAfterCushions(3);
		EnterPractice(GameMode.Mode3Cushion);
		GameManager gm = GameManager.Instant;
		Cushion3Match match = Cushion3Match.Instant;
		long serial = match.GetPlayer(0).serialID;
		match.NextTurn(serial, 60, 600, 0, 0);

		// the shot as CuePowerUI makes it: strike, keep the table, the shot state, keep the cue input
		Shoot3Cushion(gm, red);
		ShotRecordManager.Instant.SaveGameStatusData();
		match.ChangeMatchState(MatchState.Shot);
		Vect cueBall = gm.GetCueBallPos();
		ShotRecordManager.Instant.SaveShotData(0, cueBall.x, cueBall.y, 0, 0, gm.GetCurrentCueAngle(), gm.GetCurrentCuePower(), 4.0, gm.GetCurrentWhiteBallFCV(), gm.GetCurrentCutShotValue(), gm.GetCurrentCueMasseAngle(), 0, 0);
		while (!gm.isShotFinish())
			gm.UpdateFrame(0.02f);
		Vect[] end = { gm.GetBall(0).r, gm.GetBall(1).r, gm.GetBall(2).r };
		match.NextTurn(serial, 60, 600, 0, 0);
		int before = ShotRecordManager.Instant.GetShotRecordCurrentCount();
		UnityEngine.Object.FindObjectOfType<PauseButtonUI>().transform.Find("Button_Movie").GetComponent<UIButton>().OnClick();
		Assert.Equal(before + 1, ShotRecordManager.Instant.GetShotRecordCurrentCount());

		// the replay: the record from PlayerPrefs, the game scene loaded again in video replay
		ShotRecordManager.Instant.LoadJsonRecord();
		ShotRecordManager.Instant.SetReplyRootNode(ShotRecordManager.Instant.GetShotRecordRootNode(before));
		ScriptSingleton<AGSceneManager>.Instant.ChangeScene(AGSceneManager.SceneType.LobbyScene);
		GeneralUtils.GameStart(true, false);
		gm = GameManager.Instant;
		match = Cushion3Match.Instant;
		Assert.True(UnityHost.RunUntil(() => match.GetMatchState() == MatchState.Shot, 1000, 0.02f));
		while (!gm.isShotFinish())
			gm.UpdateFrame(0.02f);
		for (int i = 0; i < 3; i++)
			Assert.True(Vect.Distance(end[i], gm.GetBall(i).r) < 0.001, "ball " + i + " ends at " + gm.GetBall(i).r.x + "," + gm.GetBall(i).r.y + " not " + end[i].x + "," + end[i].y);
	}
}
