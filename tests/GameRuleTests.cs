using System;
using System.Collections.Generic;
using System.Linq;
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
		// The angle is in degrees, measured from +y toward +x (Atan2(x, y)). Here d = (0, 0.25),
		// so the base term is 0 and the Asin term sets the thin cut. Asin needs 0.95 * diameter /
		// 0.25 <= 1.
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
		// Red is taken out of play so only the white and yellow shape the path.
		gm.GetBall(2).in_game = false;
		var run = new List<Vect>();
		while (!gm.isShotFinish())
		{
			gm.UpdateFrame(0.02f);
			// Samples every frame while the white has exactly n cushions. If it never does, run
			// stays empty and run[Count / 2] throws.
			if (gm.GetBall(0).wallcnt == n)
				run.Add(gm.GetBall(0).r);
		}
		return run[run.Count / 2];
	}

	// the shot judged by the scene's frames (AGGameManager.FixedUpdate runs the simulation and the match) until the
	// next shot is awaited; what the narration showed for it (the 3-cushion message, empty when nothing scored)
	static string PlayShot(Cushion3Match match)
	{
		// Labels are snapshotted, inactive ones included, so only a label created by this shot
		// counts.
		var before = NotifyDisplayUI.Instant.GetComponentsInChildren<UILabel>(true).ToList();
		match.ChangeMatchState(MatchState.Shot);
		Assert.True(UnityHost.RunUntil(() => match.GetMatchState() == MatchState.ShotWait, 3000, 0.02f));
		UILabel said = NotifyDisplayUI.Instant.GetComponentsInChildren<UILabel>(true).FirstOrDefault(l => l.name == "InGame_3cushion_1_fx" && !before.Contains(l));
		return said == null ? "" : said.text;
	}

	// The game scene as the start builds it (start/GameScene.view), entered for a practice match by the lobby's practice
	// button (3-cushion: room 2301, 8-ball: room 1301): its AGGameManager makes the simulation (GameManager) and the match
	// (Cushion3Match or BallPoolMatch).
	void EnterPractice(GameMode mode)
	{
		UIControllerManager ui = TestWorld.EnterLobby(() =>
		{
			server = InGameJobTests.ConnectedServer("{ \"rq_alive\": [ { \"rs_alive\": { } } ], "
				+ "\"rq_shot_clip_info\": [ { \"rs_shot_clip_info\": { \"hashTag\": \"#clip\", \"bannerURL\": [] } } ] }");
			InGameJobTests.MyCue();
		});
		InGameJobTests.TapPractice(ui, menu => mode == GameMode.Mode8Pool ? menu._8BallButton : menu._3CushionButton);
		Assert.Equal(mode, GlobalGameData.Instant.gameMode);
		Assert.Empty(UnityHost.Errors);
	}

	static List<string> WhiteEvents()
	{
		var list = new List<string>();
		foreach (Event3Cushion e in BallPhysic.get_3Cushion_events())
		{
			// Event type 2 is a ball hit involving the white, named by the other ball's id. Event
			// type 1 is a cushion hit by the white. All other events are ignored.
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
		// Both positions come from a separate GameManager before the scene exists. Red on the
		// white's run after three cushions scores, and red on the run after two does not.
		Vect redAfter3 = WhitePathAfterCushions(3);
		Vect redAfter2 = WhitePathAfterCushions(2);
		EnterPractice(GameMode.Mode3Cushion);
		GameManager gm = GameManager.Instant;
		Cushion3Match match = Cushion3Match.Instant;
		Player player = match.GetPlayer(0);
		Assert.True(UnityHost.RunUntil(() => match.GetMatchState() == MatchState.ShotWait, 3000, 0.02f));

		Shoot3Cushion(gm, redAfter3);
		Assert.StartsWith(string.Format(Localization.Get("11100058"), 1), PlayShot(match));
		Assert.Equal(new[] { "ball1", "wall1", "wall3", "wall2", "ball2" }, WhiteEvents().GetRange(0, 5));
		Assert.Equal(1, player.CushionScore);
		// A scoring shot keeps the turn.
		Assert.Equal(player.serialID, match.GetCurrTurnSerialID());

		Shoot3Cushion(gm, redAfter2);
		Assert.Equal("", PlayShot(match));
		Assert.Equal(new[] { "ball1", "wall1", "wall3", "ball2" }, WhiteEvents().GetRange(0, 4));
		Assert.Equal(1, player.CushionScore);
		// A miss passes the turn to the other player.
		Assert.NotEqual(player.serialID, match.GetCurrTurnSerialID());
	}

	// the white from at on the centre line, driven straight at the right side pocket; the scene's frames play the shot
	static void ShootRight(BallPoolMatch match, double at)
	{
		GameManager gm = GameManager.Instant;
		BallPhysic.ResetBall(gm.GetBall(0), new Vect(at, 0, 0));
		// With the angle convention above, 90 degrees points along +x, toward the right side
		// pocket.
		gm.CueAngle(90);
		gm.SetCuePower(0.5);
		gm.QueueShot8Ball(false, 3.0);
		match.ChangeMatchState(MatchState.Shot);
		// This waits only for the state to leave Shot, so the caller can see ShotResultWait before
		// the match moves on.
		Assert.True(UnityHost.RunUntil(() => match.GetMatchState() != MatchState.Shot, 3000, 0.02f));
	}

	// An 8-ball practice match as the game scene makes it (AGGameManager creates the simulation and BallPoolMatch):
	// the break, the group the first pocketed ball decides, and the fouls (a weak break, a scratch) that give the other
	// player the ball in hand.
	[Fact]
	public void PocketedSolidDecidesTheGroupAndFoulsGiveTheBallInHand()
	{
		EnterPractice(GameMode.Mode8Pool);
		BallPoolMatch match = BallPoolMatch.Instant;
		GameManager gm = GameManager.Instant;
		Assert.NotNull(match);
		Player first = match.GetPlayer(0), second = match.GetPlayer(1);

		// the first player's turn runs out on its timer; the second is to play the break
		Assert.True(UnityHost.RunUntil(() => match.GetCurrTurnSerialID() == second.serialID, 3000, 0.02f));
		Assert.True(match.isBreakingStep);
		Assert.True(match.isFreeCueBall);

		// solid 3 lies on the centre line before the right side pocket; the white drives it straight in
		Assert.True(UnityHost.RunUntil(() => match.GetMatchState() == MatchState.ShotWait, 3000, 0.02f));
		// Ball 3 is 0.30 ahead of the white (0.15) on the centre line, so the first contact is
		// ball 3.
		BallPhysic.ResetBall(gm.GetBall(3), new Vect(0.45, 0, 0));
		ShootRight(match, 0.15);
		Assert.Equal(MatchState.ShotResultWait, match.GetMatchState());
		Assert.True(gm.isBallInHole(3));
		Assert.Equal(3, BallPhysic.first_collision_ball_id());
		Assert.False(match.isBreakingStep);
		Assert.Equal(PlayBallType.SolidBall, second.CurrPlayBallType);
		Assert.Equal(PlayBallType.StripeBall, first.CurrPlayBallType);

		// a break that sends fewer than four balls to a cushion is a foul: the first player has the ball in hand
		Assert.True(UnityHost.RunUntil(() => match.GetMatchState() == MatchState.ShotWait, 3000, 0.02f));
		Assert.Equal(first.serialID, match.GetCurrTurnSerialID());
		Assert.True(match.isFreeCueBall);

		// the first player's white alone runs into the pocket: a foul again, the second has the ball in hand
		ShootRight(match, 0.35);
		Assert.True(gm.isBallInHole(0));
		Assert.True(UnityHost.RunUntil(() => match.GetMatchState() == MatchState.ShotWait, 3000, 0.02f));
		Assert.Equal(second.serialID, match.GetCurrTurnSerialID());
		Assert.True(match.isFreeCueBall);
		Assert.Empty(UnityHost.Errors);
	}

	// A practice shot saved as a shot record (ShotRecordManager, through the in-game record button), listed in the lobby's
	// clip list, and played again by VideoReplay from the record read back from PlayerPrefs, in the game scene loaded again.
	[Fact]
	public void SavedShotReplaysToTheSameEndPositions()
	{
		Vect red = WhitePathAfterCushions(3);
		EnterPractice(GameMode.Mode3Cushion);
		GameManager gm = GameManager.Instant;
		Cushion3Match match = Cushion3Match.Instant;
		long serial = match.GetPlayer(0).serialID;
		// Hands the turn to player 0 so the shot is taken as that player's turn.
		match.NextTurn(serial, 60, 600, 0, 0);

		// the shot as CuePowerUI makes it: strike, keep the table, the shot state, keep the cue input
		Shoot3Cushion(gm, red);
		// The order matters: the table is saved before the shot state, and the shot data after it.
		// The replay starts from this saved table.
		ShotRecordManager.Instant.SaveGameStatusData();
		match.ChangeMatchState(MatchState.Shot);
		Vect cueBall = gm.GetCueBallPos();
		ShotRecordManager.Instant.SaveShotData(0, cueBall.x, cueBall.y, 0, 0, gm.GetCurrentCueAngle(), gm.GetCurrentCuePower(), 4.0, gm.GetCurrentWhiteBallFCV(), gm.GetCurrentCutShotValue(), gm.GetCurrentCueMasseAngle(), 0, 0);
		while (!gm.isShotFinish())
			gm.UpdateFrame(0.02f);
		// These end positions from the direct run are what the replay must reproduce.
		Vect[] end = { gm.GetBall(0).r, gm.GetBall(1).r, gm.GetBall(2).r };
		match.NextTurn(serial, 60, 600, 0, 0);
		// The count is read before the tap, so the new record's index is before.
		int before = ShotRecordManager.Instant.GetShotRecordCurrentCount();
		UnityEngine.Object.FindObjectOfType<PauseButtonUI>().transform.Find("Button_Movie").GetComponent<UIButton>().Tap();
		Assert.Equal(before + 1, ShotRecordManager.Instant.GetShotRecordCurrentCount());

		// back in the lobby, the clip button opens the clip list with the saved clip, which a tap selects; its play button
		// needs the device's video service (Everyplay), which this device lacks: the code's message says so
		ScriptSingleton<AGSceneManager>.Instant.ChangeScene(AGSceneManager.SceneType.LobbyScene);
		UnityHost.RunFrames(30);
		UIControllerManager ui = UIControllerManager.Instant;
		ui.MainLobbyVP.CenterLobbyVP.AchievementMenuButton.Tap();
		MyShotClipMenuVP clips = ui.ShotClipMenePopupVP;
		Assert.True(InGameJobTests.ServerAnswers(() => clips.gridTransform.childCount == before + 1));
		ShotClipTemplateVP clip = clips.shotClipVP[before];
		Assert.True(clip.gameObject.activeSelf);
		Assert.Equal(ShotRecordManager.Instant.GetRecordName(ShotRecordManager.Instant.GetShotRecordRootNode(before)), clip.ClipName.value);
		clip.button.Tap();
		Assert.True(clip.isSelected);
		clips.playClipButton.Tap();
		Assert.Equal(Localization.Get("22010122"), GlobalUIRoot.Instant.objCenterAnchor.GetComponentInChildren<GenericPopup>(true).PopupText.text);
		Assert.Empty(UnityHost.Errors);

		// the replay: the record from PlayerPrefs, the game scene loaded again in video replay
		ShotRecordManager.Instant.LoadJsonRecord();
		ShotRecordManager.Instant.SetReplyRootNode(ShotRecordManager.Instant.GetShotRecordRootNode(before));
		GeneralUtils.GameStart(true, false);
		gm = GameManager.Instant;
		match = Cushion3Match.Instant;
		Assert.True(UnityHost.RunUntil(() => match.GetMatchState() == MatchState.Shot, 1000, 0.02f));
		while (!gm.isShotFinish())
			gm.UpdateFrame(0.02f);
		// Replay must land every ball within 0.001 table units of the direct run.
		for (int i = 0; i < 3; i++)
			Assert.True(Vect.Distance(end[i], gm.GetBall(i).r) < 0.001, "ball " + i + " ends at " + gm.GetBall(i).r.x + "," + gm.GetBall(i).r.y + " not " + end[i].x + "," + end[i].y);
	}
}
