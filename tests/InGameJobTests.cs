using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using GameServerStandIn;
using LordeTec;
using UnityEngine;
using Xunit;

// The in-game jobs: the game scene as a match loads it (table, HUD, cue input), driven by the server's answers
// through the session and by the player's input through the cue controls.
public class InGameJobTests : IDisposable
{
	GameServer server;
	const string Alive = "\"rq_alive\": [ { \"rs_alive\": { } } ]";
	string script = "{ " + Alive + " }";	// what the server stand-in answers

	public void Dispose()
	{
		Leave(server);
	}

	// The test's world closed: the scene's objects first, newest first, as a scene unloads before the singletons that
	// outlive it (the game scene's OnDestroy asks for NetData, which would be made anew past the reset), then the server.
	internal static void Leave(GameServer server)
	{
		foreach (GameObject root in UnityHost.RootObjects.Reverse())
			UnityEngine.Object.DestroyImmediate(root);
		TestWorld.Reset();
		if (server != null)
			server.Stop();
		Environment.SetEnvironmentVariable("BILLIARDS_SERVER_PORT", null);
	}

	void Connect()
	{
		server = ConnectedServer(script);
	}

	// The session connected to a server stand-in answering by the given script: what the client sends lands in server.Received.
	internal static GameServer ConnectedServer(string script)
	{
		var server = new GameServer(script, UiKitTests.Src(), null);
		server.Start(0, 0);
		Environment.SetEnvironmentVariable("BILLIARDS_SERVER_IP", "127.0.0.1");
		Environment.SetEnvironmentVariable("BILLIARDS_SERVER_PORT", server.Port.ToString());
		NetworkSession.Instant.Connect();
		UnityHost.Realtime = true;
		try { Assert.True(UnityHost.RunUntil(() => NetworkSession.Instant.isConnected(), 150)); }
		finally { UnityHost.Realtime = false; }
		Thread.Sleep(100);
		lock (server.Received)
			server.Received.Clear();	// the handshake sent on connecting; what follows is the test's
		return server;
	}

	// the requests the server has read (but the keep-alive), once the last one named has arrived
	List<string> Received(string last)
	{
		SpinWait.SpinUntil(() => { lock (server.Received) return server.Received.Contains(last); }, 3000);
		lock (server.Received)
			return server.Received.Where(r => r != "rq_alive").ToList();
	}

	// The game scene as a match enters it (AGSceneManager), built by the start's builder from start/GameScene.view:
	// notify texts, HUD and player panels, pause, cue controls, the table, GameScene.
	void LoadGameScene(GameMode mode, LordeTec.MatchType type)
	{
		ClearReceived();
		GlobalGameData.Instant.gameMode = mode;
		GlobalGameData.Instant.matchType = type;
		ScriptSingleton<AGSceneManager>.Instant.ChangeScene(AGSceneManager.SceneType.GameScene);
		UnityHost.RunFrames(1);
		Assert.Empty(UnityHost.Errors);
	}

	// The player opens the lobby's single-mission menu and taps one of its practice buttons: the game scene loads for it.
	internal static void TapPractice(UIControllerManager ui, Func<CushionStageMenuVP, UIButtonX> button)
	{
		ui.MainLobbyVP.CenterLobbyVP.SingleMissionButton.Tap();
		UnityHost.RunFrames(30);
		Assert.True(ui.SingleMissionMenuVP.CushionStageMenuVP.gameObject.activeInHierarchy);
		button(ui.SingleMissionMenuVP.CushionStageMenuVP).Tap();
		UnityHost.RunFrames(1);
		Assert.Equal(AGSceneManager.SceneType.GameScene, ScriptSingleton<AGSceneManager>.Instant.CurrScene);
		Assert.Equal(LordeTec.MatchType.Exercise, GlobalGameData.Instant.matchType);
	}

	// what the lobby asked for has arrived; what follows is the game's
	void ClearReceived()
	{
		for (int n = -1; n != server.Received.Count; Thread.Sleep(100))
			n = server.Received.Count;
		lock (server.Received)
			server.Received.Clear();
	}

	// In the lobby as the start builds it, connected to the server stand-in, with a cue.
	UIControllerManager InLobby()
	{
		UIControllerManager ui = TestWorld.EnterLobby(() =>
		{
			BallMathConverter.Initialize();	// the rest of GlobalInstance's start
			Connect();
			MyCue();
			GlobalGameData.Instant.CurrentRoomIndex = 0;	// no room (another test may have entered one)
		});
		UnityEngine.Random.InitState(7);	// the same random table and AI choices each run
		return ui;
	}

	// A 1:1 3-cushion match between me (1001) and Rival (2002), as the matching screen leaves it in NetData; the server
	// answers the start, and the aim count that the client sends on it with the first turn (to serial turn) and then more;
	// other: more requests the server answers.
	void MatchedPlayers(long turn = 0, string more = "", string other = "")
	{
		if (turn != 0)
			script = "{ " + Alive + ", \"rq_pvp_start\": [ { \"rs_pvp_start\": { } } ], \"rq_pvp_aim_count\": [ { \"rs_pvp_turn_start\": { \"userSerial\": "
				+ turn + ", \"turnTime\": 30000, \"remainTime\": 600000 } }" + more + " ]" + other + " }";
		InLobby();
		GlobalGameData.Instant.CurrentRoomIndex = 2101;	// the 3-cushion 1:1 room
		NetData net = NetData.Instant;
		net.AccountProfile.account.serialID = 1001;
		net.AccountProfile.account.nickName = "Me";
		net.MatchPlayer1.serialID = 1001;
		net.MatchPlayer1.nickName = "Me";
		net.MatchPlayer2.serialID = 2002;
		net.MatchPlayer2.nickName = "Rival";
		net.MatchPlayer2.charIndexList = new List<int> { 3100 };	// the rival's mate, the default character: the HUD preloads its animation
		net.MatchPlayer2.charGradeList = new List<int> { 1 };
		net.MatchPlayer2.charLevelList = new List<int> { 1 };
	}

	// the player's cue, as the lobby has it (the basic cue, or the one given)
	internal static void MyCue(int cueIndex = 1001, int grade = 1)
	{
		NetworkSession.Instant.On_rs_cue_create(UiKitTests.Packet(new rs_cue_create { cueSerial = 5001, cueIndex = cueIndex, grade = grade, level = 1, cueAdvStat = new List<int> { 1, 1, 1, 1 } }));
		CueModel.SetMyCue(5001);
	}

	// the match started by the server and turned over to player serial
	Cushion3Match StartedMatch(long serial)
	{
		Cushion3Match match = Cushion3Match.Instant;
		StartAsked();
		Assert.True(ServerAnswers(() => match.GetCurrTurnSerialID() == serial));
		UnityHost.RunFrames(60, 0.02f);
		return match;
	}

	// the balls have rolled out at random and the match has asked the server to start
	void StartAsked()
	{
		Assert.True(UnityHost.RunUntil(() => { lock (server.Received) return server.Received.Contains("rq_pvp_start"); }, 3000, 0.02f));
	}

	// frames run in real time until the server's answers have done what is waited for
	internal static bool ServerAnswers(Func<bool> done)
	{
		UnityHost.Realtime = true;
		try { return UnityHost.RunUntil(done, 300, 0.02f); }
		finally { UnityHost.Realtime = false; }
	}

	// the player pulls the power bar's cue down by pull and lets go
	internal static void PullPowerBar(float pull)
	{
		UIEventListener power = CuePowerUI.Instant.GetComponent<UIEventListener>();
		Transform grip = CuePowerUI.Instant.objPowerCueInput.transform;
		UICamera.lastEventPosition = BPUIHelper.GetUICamera().WorldToScreenPoint(grip.TransformPoint(Vector3.zero));
		UICamera.Notify(power.gameObject, "OnDragStart", null);
		UICamera.lastEventPosition = BPUIHelper.GetUICamera().WorldToScreenPoint(grip.TransformPoint(new Vector3(0, -pull, 0)));
		UICamera.Notify(power.gameObject, "OnDrag", new Vector2(0, -pull));
		UICamera.Notify(power.gameObject, "OnDragEnd", null);
	}

	// the player taps the scene's button at path under root
	// A drag on the table a quarter turn round the cue ball, then the finger lifted.
	internal static void DragRoundTheCueBall()
	{
		UIEventListener table = UnityEngine.Object.FindObjectOfType<CueInputUI>().GetComponent<UIEventListener>();
		Vector2 ball = BPUIHelper.BallToScreenPosition(GameManager.Instant.GetCueBallIndex());
		UICamera.lastEventPosition = UICamera.lastTouchPosition = ball + new Vector2(200, 0);
		UICamera.Notify(table.gameObject, "OnPress", true);
		UICamera.Notify(table.gameObject, "OnDragStart", null);
		for (int i = 1; i <= 9; i++)
		{
			UICamera.lastEventPosition = UICamera.lastTouchPosition = ball + 200 * new Vector2(Mathf.Cos(i * 10 * Mathf.Deg2Rad), Mathf.Sin(i * 10 * Mathf.Deg2Rad));
			UICamera.Notify(table.gameObject, "OnDrag", Vector2.zero);
			UnityHost.RunFrames(1, 0.02f);
		}
		UICamera.Notify(table.gameObject, "OnPress", false);
	}

	// the aim circles drawn on the cue ball's path while aiming
	static int AimCircles()
	{
		Mesh m = CueController.Instant.objNextCircleLine.GetComponentInChildren<MeshFilter>().mesh;
		return m == null ? 0 : m.vertexCount / 4;
	}

	static void Tap(Transform root, string path)
	{
		root.Find(path).GetComponent<UIButton>().Tap();
	}

	static List<byte> D(double d) { return BallMathConverter.ConvertDoubleToByteList(d); }

	// A 1:1 match as the game scene plays it: start asked of the server, the turn given to the rival, the rival's drop-out
	// and return with a shot (rs_pvp_shot_b) that plays on the table; the client reports the shot's result.
	[Fact]
	public void OpponentsShotFromTheServerPlaysOnTheTable()
	{
		MatchedPlayers(2002, ", { \"rs_pvp_disconnect\": { \"userSerial\": 2002, \"watingTime\": 30000 } }");
		LoadGameScene(GameMode.Mode3Cushion, LordeTec.MatchType.OneVSOne);
		Cushion3Match match = Cushion3Match.Instant;
		// the balls roll out at random, then the match asks the server to start; the server's start sets the players
		StartAsked();
		Assert.True(ServerAnswers(() => match.GetMatchState() >= MatchState.Start));
		Assert.Equal("Rival", match.GetPlayer(1).nickName);
		Assert.Equal(new[] { "rq_guild_chat_list", "rq_pvp_start", "rq_pvp_aim_count" }, Received("rq_pvp_aim_count"));	// the in-game chat's club list first

		// the server gives the rival the turn, and the rival drops out (the server waits 30 s for them)
		Player rival = match.GetPlayer(1);
		Assert.True(ServerAnswers(() => rival.NetStatus.netDisconnect));
		Assert.Equal(2002, match.GetCurrTurnSerialID());
		Assert.InRange(rival.NetStatus.RemainWaitingTime(), 29f, 30f);

		// then comes back with a shot: aimed straight up the table
		NetworkSession session = NetworkSession.Instant;
		GameManager gm = GameManager.Instant;
		int cue = gm.GetCueBallIndex();
		Vect start = gm.GetBall(cue).r;
		session.On_rs_pvp_shot_b(UiKitTests.Packet(new rs_pvp_shot_b
		{
			userSerial = 2002, hitPointX = D(0), hitPointY = D(0), cueBallPosX = D(start.x), cueBallPosY = D(start.y), cueDir = D(0),
			cuePower = D(0.5), shotParam = D(3.0), lineParam = BallMathConverter.ConvertVectToByteList(new Vect(0, 0, 0)),
			additionalParam1 = D(0.5), additionalParam2 = D(-83.0)
		}));
		Assert.False(rival.NetStatus.netDisconnect);
		Assert.Equal(MatchState.Shot, match.GetMatchState());
		UnityHost.RunFrames(10, 0.02f);
		Vect now = gm.GetBall(cue).r;
		Assert.True(now.y - start.y > 0.05 && Math.Abs(now.x - start.x) < 0.01, "cue ball at " + now.x + "," + now.y);
		// the ball on the table shows where the simulation has it
		Assert.Equal(BPCoordinateConverter.FooToUnityPosition(gm.GetBall(cue)), AGGameManager.Instant.ballControllers[cue].transform.localPosition);
		Assert.True(UnityHost.RunUntil(() => gm.isShotFinish(), 3000, 0.02f));
		Assert.Contains("rq_pvp_shot_result_b", Received("rq_pvp_shot_result_b"));
		Assert.Empty(UnityHost.Errors);
	}

	// The player's own turn: aim by dragging round the cue ball (CueInputUI -> CueController), spin on the spin ball,
	// shoot by pulling the power bar (CuePowerUI); each is sent to the server.
	[Fact]
	public void PlayerAimsSpinsAndPullsThePowerBarToShoot()
	{
		MatchedPlayers(1001);
		LoadGameScene(GameMode.Mode3Cushion, LordeTec.MatchType.OneVSOne);
		Cushion3Match match = StartedMatch(1001);
		Assert.Equal(MatchState.ShotWait, match.GetMatchState());
		lock (server.Received)
			server.Received.Clear();
		GameManager gm = GameManager.Instant;
		double angle = gm.GetCurrentCueAngle();

		// aim: drag on the table a quarter turn round the cue ball, then let go
		DragRoundTheCueBall();
		UnityHost.RunFrames(30, 0.02f);
		double aimed = gm.GetCurrentCueAngle();
		Assert.True(Math.Abs(aimed - angle) > 10, "cue angle " + angle + " -> " + aimed);

		// spin: the cue button opens the spin ball (turned with the cue); a touch on its top puts the tip above centre
		InGameUI.Instant.objCueButton.GetComponent<UIButton>().Tap();
		Assert.True(BallSpinUI.Instant.isActive());
		GameObject spinBall = BallSpinUI.Instant.objBallImage;
		UICamera.lastEventPosition = BPUIHelper.GetUICamera().WorldToScreenPoint(spinBall.transform.TransformPoint(new Vector3(0, 60, 0)));
		UICamera.Notify(spinBall, "OnPress", false);
		Assert.True(gm.GetCurrentCueSpinY() < 0 && Math.Abs(gm.GetCurrentCueSpinX()) < 1e-3 * -gm.GetCurrentCueSpinY(), "spin " + gm.GetCurrentCueSpinX() + "," + gm.GetCurrentCueSpinY());
		Assert.False(BallSpinUI.Instant.isActive());

		// power: pull the power cue down 150 and let go
		PullPowerBar(150);
		Assert.Equal(MatchState.Shot, match.GetMatchState());
		Assert.Equal(aimed, gm.GetCurrentCueAngle());
		Assert.True(gm.GetCurrentCuePower() > 0.3 && gm.GetCurrentCuePower() < 0.9, "power " + gm.GetCurrentCuePower());
		Assert.Equal(new[] { "rq_pvp_cue_move_b", "rq_pvp_cue_spin_b", "rq_pvp_shot_b" }, Received("rq_pvp_shot_b").Where(r => r != "rq_pvp_shot_move_b").Distinct());
		// the balls stop and the client reports the shot's result
		Assert.True(UnityHost.RunUntil(() => gm.isShotFinish(), 3000, 0.02f));
		Assert.Contains("rq_pvp_shot_result_b", Received("rq_pvp_shot_result_b"));
		Assert.Empty(UnityHost.Errors);
	}

	// In my turn the fine control's buttons (on once the power bar is in) turn the cue by a small step each press; the
	// masse button opens the slider, a touch on it tilts the cue (sent to the rival); the cut shot button turns the slider
	// to the cut; the shot carries both.
	[Fact]
	public void FineControlTurnsTheCueAndTheMasseChosenGoesWithTheShot()
	{
		MatchedPlayers(1001);
		MyCue(1122, 8);	// masse needs a cue above rare (PConfig: rare at level 50)
		LoadGameScene(GameMode.Mode3Cushion, LordeTec.MatchType.OneVSOne);
		StartedMatch(1001);
		GameManager gm = GameManager.Instant;
		GameObject left = InGameFineControlUI.Instant.objLeftBtn;
		Assert.True(left.GetComponent<BoxCollider2D>().enabled);
		double angle = gm.GetCurrentCueAngle();
		UICamera.Notify(left, "OnPress", true);
		UICamera.Notify(left, "OnPress", false);
		UnityHost.RunFrames(30, 0.02f);
		Assert.InRange(Math.Abs(gm.GetCurrentCueAngle() - angle), 0.04, 0.06);

		CueMasseUI masse = CueMasseUI.Instant;
		masse.transform.Find("MasseButton").GetComponent<UIButton>().Tap();
		Assert.True(masse.objCutShotControl.activeSelf);
		GameObject slider = masse.transform.Find("objCutShotSliderBack").gameObject;
		UICamera.lastEventPosition = BPUIHelper.GetUICamera().WorldToScreenPoint(slider.transform.TransformPoint(new Vector3(0, 88, 0)));
		UICamera.Notify(slider, "OnPress", true);
		UICamera.Notify(slider, "OnPress", false);
		double tilt = gm.GetCurrentCueMasseAngle();
		Assert.InRange(tilt, -12, -11);
		Assert.Contains("rq_pvp_cue_move3_b", Received("rq_pvp_cue_move3_b"));	// the masse tilt, for the rival
		// the cut shot button turns the same slider to the cut: a touch at its upper part cuts thin
		masse.transform.Find("CutShotButton").GetComponent<UIButton>().Tap();
		Assert.True(masse.objCutShotControl.activeSelf);
		UICamera.Notify(slider, "OnPress", true);
		UICamera.Notify(slider, "OnPress", false);
		double cut = gm.GetCurrentCutShotValue();
		Assert.InRange(cut, 0.8, 0.9);

		PullPowerBar(150);
		Received("rq_pvp_shot_b");
		lock (server.Received)
		{
			rq_pvp_shot_b shot = server.Requests.OfType<rq_pvp_shot_b>().Last();
			Assert.Equal(D(cut), shot.additionalParam1);
			Assert.Equal(D(tilt), shot.additionalParam2);
		}
		Assert.Empty(UnityHost.Errors);
	}

	// A 1:1 3-cushion match started on the rival's turn, and the pause button tapped; other: more requests the server answers.
	void PauseOnTheRivalsTurn(string other = "")
	{
		MatchedPlayers(2002, "", other);
		LoadGameScene(GameMode.Mode3Cushion, LordeTec.MatchType.OneVSOne);
		StartedMatch(2002);
		Tap(UnityEngine.Object.FindObjectOfType<PauseButtonUI>().transform, "Button_Pause");
	}

	// The pause menu's option button opens the game options in game; a tap on my picture opens the profile popup with my
	// data (the server's answer), which closes by its exit and opens again; a tap on the rival's picture opens the popup,
	// which asks the server for that player.
	[Fact]
	public void PauseMenusOptionAndTheRivalsPictureOpenTheirPopupsInGame()
	{
		PauseOnTheRivalsTurn(", \"rq_user_info\": [ { \"rs_user_info\": { \"userSerial\": 1001, \"grade\": 101, \"lv\": 1, \"nickname\": \"Me\", \"winCnt\": [ 4, 0, 4 ], \"playCnt\": [ 9, 0, 9 ] } } ]");
		Tap(PauseUI.Instant.transform, "OptionButton");
		InGameUIControllerManager popups = InGameUIControllerManager.Instant;
		Assert.True(UnityHost.RunUntil(() => popups.GameOptionVP.gameObject.activeSelf, 30));

		ProfilePopupVP profile = popups.ProfilePopupVP;
		Transform pictures = UnityEngine.Object.FindObjectOfType<InGameProfilePopup>().transform;
		for (int i = 0; i < 2; i++)
		{
			Tap(pictures, "1001");
			Assert.True(ServerAnswers(() => profile.gameObject.activeSelf && profile.ProfileInfo.activeSelf));
			Assert.Equal("Me", profile.UserNameLabel.text);
			Assert.True(UnityHost.RunUntil(() => !profile.PositionAnimation.enabled, 60, 0.02f));	// moved in
			profile.ExitButton.Tap();
			Assert.True(UnityHost.RunUntil(() => !profile.gameObject.activeSelf, 60, 0.02f));
		}
		ClearReceived();
		Tap(pictures, "2002");
		Assert.True(UnityHost.RunUntil(() => popups.ProfilePopupVP.gameObject.activeSelf, 30));
		Received("rq_user_info");
		lock (server.Received)
			Assert.Equal(2002, server.Requests.OfType<rq_user_info>().Last().userSerial);
		Assert.Empty(UnityHost.Errors);
	}

	// The practice options (their button shows in practice): the aim check hides the aim line and the aim circles (the
	// cue ball's path, shown while aiming, also with the cue turned to a cushion, where the aim circle then stands); free
	// ball puts the marks on the balls, and a ball pressed on the table follows the drag to where it is let go; the shot
	// back undoes a shot.
	[Fact]
	public void PracticeOptionsHideTheAimPlaceABallByHandAndTakeAShotBack()
	{
		UIControllerManager ui = InLobby();
		ClearReceived();
		TapPractice(ui, menu => menu._3CushionButton);
		Cushion3Match match = Cushion3Match.Instant;
		Assert.True(UnityHost.RunUntil(() => match.GetMatchState() == MatchState.ShotWait, 3000, 0.02f));
		UnityHost.RunFrames(60, 0.02f);
		// the cue aims at a ball: the aim circles mark the cue ball's path after it
		Assert.True(AimCircles() > 0);
		// drags round the cue ball turn the cue to a cushion: the aim circle moves to where the cue ball meets it
		GameManager gm = GameManager.Instant;
		GameObject circle = CueController.Instant.objCollisionELine;
		Vector3 onBall = circle.transform.position;
		Func<bool> atCushion = () =>
		{
			Vect at = BPCoordinateConverter.UnityToFooPosition(BPUIHelper.UIToWorldPosition(circle.transform.position));
			return circle.activeSelf && Math.Abs(Math.Max(Math.Abs(at.x) - BallPhysic.tableX, Math.Abs(at.y) - BallPhysic.tableY) + gm.GetCueBall().d / 2) < 0.002;
		};
		for (int i = 0; i < 4 && !atCushion(); i++)
		{
			DragRoundTheCueBall();
			UnityHost.RunUntil(atCushion, 10, 0.02f);
		}
		Assert.True(atCushion());
		Assert.NotEqual(onBall, circle.transform.position);
		Assert.True(AimCircles() > 0);
		Transform masse = CueMasseUI.Instant.transform;
		Tap(masse, "objExerModeBtn");
		Tap(masse, "objExerModeControl/ExerAimButton");	// the aim line hidden
		Assert.False(masse.Find("objExerModeControl/ExerCheck1").gameObject.activeSelf);
		Assert.True(UnityHost.RunUntil(() => AimCircles() == 0, 60, 0.02f));
		Tap(masse, "objExerModeControl/ExerFreeballButton");
		Assert.True(masse.Find("objExerModeControl/ExerCheck2").gameObject.activeSelf);
		Assert.True(InGameUI.Instant.objExerModeFreeball.activeSelf);

		int other = (gm.GetCueBallIndex() + 1) % 3;
		Vect before = gm.GetBall(other).r;
		UIEventListener table = UnityEngine.Object.FindObjectOfType<CueInputUI>().GetComponent<UIEventListener>();
		Vector2 at = BPUIHelper.BallToScreenPosition(other);
		UICamera.lastEventPosition = UICamera.lastTouchPosition = at;
		UICamera.Notify(table.gameObject, "OnPress", true);
		UICamera.Notify(table.gameObject, "OnDragStart", null);
		for (int i = 1; i <= 5; i++)
		{
			UICamera.lastEventPosition = UICamera.lastTouchPosition = at + new Vector2(0, 10 * i);
			UICamera.Notify(table.gameObject, "OnDrag", Vector2.zero);
			UnityHost.RunFrames(2, 0.02f);
		}
		UICamera.Notify(table.gameObject, "OnPress", false);
		UnityHost.RunFrames(5, 0.02f);
		Assert.True(Vect.vec_abs(Vect.vec_diff(gm.GetBall(other).r, before)) > 0.01, "ball moved " + Vect.vec_abs(Vect.vec_diff(gm.GetBall(other).r, before)));

		// the shot back puts the balls where they lay before the shot
		int cue = gm.GetCueBallIndex();
		Vect lay = gm.GetBall(cue).r;
		PullPowerBar(60);
		Assert.True(UnityHost.RunUntil(() => match.GetMatchState() == MatchState.ShotWait, 3000, 0.02f));
		UnityHost.RunFrames(60, 0.02f);
		Assert.True(Vect.vec_abs(Vect.vec_diff(gm.GetBall(cue).r, lay)) > 0.01);
		Tap(masse, "objExerModeBtn");
		Tap(masse, "objExerModeControl/ExerShotBackButton");
		Assert.True(Vect.vec_abs(Vect.vec_diff(gm.GetBall(cue).r, lay)) < 1e-6, "cue ball " + Vect.vec_abs(Vect.vec_diff(gm.GetBall(cue).r, lay)) + " from where it lay");
		Assert.Empty(UnityHost.Errors);
	}

	// An 8-ball 1:1 match: the server starts it and gives me the break; the power bar breaks the rack, the client reports
	// what the balls did (rq_pvp_shot_result_b), and the server's judgement follows: my group, and the rival's turn with
	// the ball in hand.
	[Fact]
	public void EightBallBreakIsReportedAndTheServersGroupAndBallInHandFollow()
	{
		MatchedPlayers(1001, "", ", \"rq_pvp_shot_result_b\": [ { \"rs_pvp_my_ball_group\": { \"groupType\": 1 } }, "
			+ "{ \"rs_pvp_turn_start\": { \"userSerial\": 2002, \"ballInHand\": 1, \"turnTime\": 30000, \"remainTime\": 600000 } }, { \"rs_pvp_call_pocket\": { \"userSerial\": 2002, \"callInfo\": 3 } } ]");
		GlobalGameData.Instant.CurrentRoomIndex = 1101;	// the 8-ball 1:1 room
		LoadGameScene(GameMode.Mode8Ball, LordeTec.MatchType.OneVSOne);
		BallPoolMatch match = BallPoolMatch.Instant;
		StartAsked();
		Assert.True(ServerAnswers(() => match.GetCurrTurnSerialID() == 1001));
		Assert.True(match.isBreakingStep);
		Assert.True(UnityHost.RunUntil(() => match.GetMatchState() == MatchState.ShotWait, 3000, 0.02f));
		UnityHost.RunFrames(60, 0.02f);	// the power bar slides in

		PullPowerBar(300);
		Assert.Equal(MatchState.Shot, match.GetMatchState());
		Assert.True(UnityHost.RunUntil(() => match.GetMatchState() != MatchState.Shot, 3000, 0.02f));
		Assert.InRange(BallPhysic.first_collision_ball_id(), 1, 15);
		Assert.Equal(new[] { "rq_pvp_shot_b", "rq_pvp_shot_result_b" }, Received("rq_pvp_shot_result_b").Where(r => r.StartsWith("rq_pvp_shot_") && r != "rq_pvp_shot_move_b"));

		Player me = match.GetPlayer(0), rival = match.GetPlayer(1);
		Assert.True(ServerAnswers(() => match.GetCurrTurnSerialID() == 2002));
		Assert.Equal(PlayBallType.StripeBall, me.CurrPlayBallType);
		Assert.Equal(PlayBallType.SolidBall, rival.CurrPlayBallType);
		Assert.True(match.isFreeCueBall);
		// the rival calls a pocket: its mark shows on that pocket
		Assert.True(ServerAnswers(() => RuleCallMarkUI.Instant.objOtherTurnCallMark[3].activeSelf));
		Assert.Empty(UnityHost.Errors);
	}

	// 8-ball call: room 1103 (all call), entered by its card in the 8-ball button's room list. My break, from the kitchen
	// as the server's first turn says, calls nothing; when the server gives me the turn again, my shot asks for a pocket:
	// the six call marks show, and a press on one calls it (rq_pvp_call_pocket) and shows my mark on it.
	[Fact]
	public void EightBallCallRoomAsksMyShotForAPocketAndShowsTheCalledMark()
	{
		script = RoomMatchScript("", @", ""rq_pvp_shot_result_b"": [ { ""rs_pvp_turn_start"": { ""userSerial"": 1001, ""ballInHand"": 0, ""turnTime"": 30000, ""remainTime"": 600000 } } ]", 1103)
			.Replace(@"""userSerial"": 1001, ""turnTime""", @"""userSerial"": 1001, ""ballInHand"": 2, ""turnTime""");
		EnterRoomMatch(InLobby(), 1103);
		BallPoolMatch match = BallPoolMatch.Instant;
		RuleCallMarkUI marks = RuleCallMarkUI.Instant;
		Assert.True(ServerAnswers(() => match.GetCurrTurnSerialID() == 1001 && match.GetMatchState() == MatchState.ShotWait));
		UnityHost.RunFrames(60, 0.02f);	// the power bar slides in
		Assert.DoesNotContain(marks.objCallMark, m => m.activeSelf);
		PullPowerBar(300);
		Assert.Contains("rq_pvp_shot_b", Received("rq_pvp_shot_b"));

		Assert.True(ServerAnswers(() => marks.objCallMark.All(m => m.activeSelf)));
		Assert.True(match.isMyTurn());
		UICamera.Notify(marks.objCallMark[2], "OnPress", true);
		UICamera.Notify(marks.objCallMark[2], "OnPress", false);
		Assert.True(marks.objMyTurnCallMark[2].activeSelf);
		Assert.DoesNotContain(marks.objCallMark, m => m.activeSelf);
		Received("rq_pvp_call_pocket");
		lock (server.Received)
			Assert.Equal(2, server.Requests.OfType<rq_pvp_call_pocket>().Single().callInfo);
		Assert.Empty(UnityHost.Errors);
	}

	// The server gives an AI opponent: on its turn the client plays it (PlayerAI) and sends its shot for it.
	[Fact]
	public void AIOpponentAimsAtABallAndShoots()
	{
		MatchedPlayers(2002);
		NetData.Instant.MatchPlayer2.aiPlayer = true;
		LoadGameScene(GameMode.Mode3Cushion, LordeTec.MatchType.OneVSOne);
		Cushion3Match match = StartedMatch(2002);
		Assert.True(match.isCurrTurnAIPlayer());
		Assert.True(UnityHost.RunUntil(() => match.GetMatchState() == MatchState.Shot, 3000, 0.02f));
		GameManager gm = GameManager.Instant;
		Assert.InRange(gm.GetCurrentCuePower(), 0.4, 0.8);
		Assert.True(UnityHost.RunUntil(() => BallPhysic.first_collision_ball_id() >= 0 || gm.isShotFinish(), 1000, 0.02f));
		Assert.NotEqual(gm.GetCueBallIndex(), BallPhysic.first_collision_ball_id());
		Assert.InRange(BallPhysic.first_collision_ball_id(), 0, 2);
		Assert.Empty(UnityHost.Errors);
	}

	// Practice: the lobby's single-mission menu, its 3-cushion practice button (room 2301): two local players on one
	// table (MatchType.Exercise); a shot that scores nothing passes the turn.
	[Fact]
	public void PracticeShotThatMissesPassesTheTurnAndLeavingTellsTheServer()
	{
		UIControllerManager ui = InLobby();
		ClearReceived();
		TapPractice(ui, menu => menu._3CushionButton);
		Assert.Equal(GameMode.Mode3Cushion, GlobalGameData.Instant.gameMode);
		Assert.Contains("rq_enter_single_game", Received("rq_enter_single_game"));
		Cushion3Match match = Cushion3Match.Instant;
		Player first = match.GetPlayer(0), second = match.GetPlayer(1);
		Assert.True(UnityHost.RunUntil(() => match.GetMatchState() == MatchState.ShotWait, 3000, 0.02f));
		Assert.Equal(first.serialID, match.GetCurrTurnSerialID());
		UnityHost.RunFrames(60, 0.02f);

		// the other balls lie behind the cue ball: a soft shot along the cue touches none
		GameManager gm = GameManager.Instant;
		int cue = gm.GetCueBallIndex();
		double a = gm.GetCurrentCueAngle() * Math.PI / 180;
		Vect back = new Vect(-Math.Sin(a), -Math.Cos(a), 0), side = new Vect(Math.Cos(a), -Math.Sin(a), 0);
		BallPhysic.ResetBall(gm.GetBall(cue), new Vect(0, 0, 0));
		BallPhysic.ResetBall(gm.GetBall((cue + 1) % 3), back * 0.3 + side * 0.2);
		BallPhysic.ResetBall(gm.GetBall((cue + 2) % 3), back * 0.3 - side * 0.2);
		PullPowerBar(40);
		Assert.Equal(MatchState.Shot, match.GetMatchState());
		Assert.True(UnityHost.RunUntil(() => match.GetMatchState() == MatchState.ShotWait, 3000, 0.02f));
		Assert.Equal(-1, BallPhysic.first_collision_ball_id());
		Assert.Equal(second.serialID, match.GetCurrTurnSerialID());
		Assert.Equal(0, first.CushionScore);

		ScriptSingleton<AGSceneManager>.Instant.ChangeScene(AGSceneManager.SceneType.LobbyScene);
		UnityHost.RunFrames(2);
		Assert.Contains("rq_leave_single_game", Received("rq_leave_single_game"));
		Assert.Empty(UnityHost.Errors);
	}

	// Single missions: the lobby's single-mission menu lists the stages (stage 1 open, stage 2 locked until stage 1 is
	// cleared); a locked card can't be picked; the start button enters the picked stage (rq_enter_single_game) and the
	// game loads the stage's file (src/Resources/Missions, the patch's mission stages) and steps in (rq_step_mission_stage),
	// showing the tries the server gives and no match time; the player's shot is reported as the wave's step. A failed try
	// with none left offers the retry (its accept sends rq_retry_mission_stage; the answer gives the tries); a cleared stage
	// shows its clear, returns to the lobby, and its card there shows the stars won with the next stage open.
	[Fact]
	public void SingleMissionMenuEntersTheOpenStageAndKeepsTheLockedOneShut()
	{
		script = "{ " + Alive + ", \"rq_step_mission_stage\": [ { \"rs_step_mission_stage\": { \"groupid\": 1, \"stageid\": 1, \"stepid\": 1, \"tryremains\": 3, \"result\": 1 } } ],"
			+ " \"rq_retry_mission_stage\": [ { \"rs_step_mission_stage\": { \"groupid\": 1, \"stageid\": 1, \"stepid\": 1, \"tryremains\": 2, \"result\": 1 } } ] }";
		UIControllerManager ui = InLobby();
		ui.MainLobbyVP.CenterLobbyVP.SingleMissionButton.Tap();
		UnityHost.RunFrames(30);
		CushionStageMenuVP menu = ui.SingleMissionMenuVP.CushionStageMenuVP;
		MissionStageCardVP open = menu.StageVPs()[0], locked = menu.StageVPs()[1];
		Assert.False(open.StageLock.activeSelf);
		Assert.True(locked.StageLock.activeSelf);
		string title = TableUtil.missionStageTable(1, 1).stageNote;
		Assert.Equal(title, menu.MissionTitleLabel.text);
		locked.StageButton.Tap();
		Assert.Equal(title, menu.MissionTitleLabel.text);

		ClearReceived();
		menu.StartMissionButton.Tap();
		UnityHost.RunFrames(1);
		Assert.Equal(AGSceneManager.SceneType.GameScene, ScriptSingleton<AGSceneManager>.Instant.CurrScene);
		Assert.Equal(LordeTec.MatchType.MissionStage, GlobalGameData.Instant.matchType);
		Assert.Equal(new[] { "rq_enter_single_game", "rq_guild_chat_list", "rq_step_mission_stage" }, Received("rq_step_mission_stage"));
		UnityHost.RunFrames(30, 0.02f);
		Assert.Equal(title, InGameSingleMissionUI.Instant.uiMissionTitle.text);
		Assert.True(ServerAnswers(() => InGameSingleMissionUI.Instant.uiRemainTryCount.spriteName == "InGame_Combo_3"));

		Cushion3Match match = Cushion3Match.Instant;
		Assert.True(UnityHost.RunUntil(() => match.GetMatchState() == MatchState.ShotWait, 3000, 0.02f));
		UnityHost.RunFrames(60, 0.02f);
		Assert.False(InGameWinPrize.Instant.uiTimeLabel.gameObject.activeInHierarchy);	// a stage without a time limit shows no match time
		Assert.True(AimCircles() > 0);	// the aim circles show while aiming (the missions' room 2301 has the guide line)
		// the hint button opens the stage's hint; its exit closes it
		InGameSingleMissionUI.Instant.uiHIntButton.Tap();
		HintPopupVP hint = InGameUIControllerManager.Instant.HintPopupVP;
		Assert.True(UnityHost.RunUntil(() => hint.gameObject.activeSelf, 30));
		UnityHost.RunFrames(30, 0.02f);	// it moves in
		hint.ExitButton.Tap();
		Assert.True(UnityHost.RunUntil(() => !hint.gameObject.activeSelf, 60));
		PullPowerBar(40);
		Assert.True(UnityHost.RunUntil(() => { lock (server.Received) return server.Received.Count(r => r == "rq_step_mission_stage") == 2; }, 3000, 0.02f));
		// the server's step answer offers the next try: the balls are set again and the cue waits for the shot
		Assert.True(ServerAnswers(() => match.GetMatchState() == MatchState.ShotWait));
		UnityHost.RunFrames(10, 0.02f);

		// the wave failed with no tries left (the stand-in answers each request of a name alike, so this answer comes by
		// the session): the retry box offers the stage again for gems; its accept asks the server, whose answer gives the tries
		StepAnswer(1, 0, 20);
		GenericPopup box = GlobalUIRoot.Instant.objCenterAnchor.GetComponentInChildren<GenericPopup>(true);
		Assert.Equal(string.Format(Localization.Get("22000319"), MonoSingleton<Document>.Instant.Table.FindData<BS_SHOPTABLE>(111000).shop_PaymentCost), box.PopupText.text);
		box.AcceptButton.Tap();
		UnityHost.RunFrames(60, 0.02f);	// the box's closing tween, then its callback
		Assert.Contains("rq_retry_mission_stage", Received("rq_retry_mission_stage"));
		Assert.True(ServerAnswers(() => InGameSingleMissionUI.Instant.uiRemainTryCount.spriteName == "InGame_Combo_2"));

		// the stage cleared: the clear shows, the game goes back to the lobby, and the stage's card there shows the stars won
		StepAnswer(1, 2, 10);
		NetworkSession.Instant.On_rs_mission_stage_complete(UiKitTests.Packet(new rs_mission_stage_complete { groupid = 1, stageid = 1, stars = 3, goldamount = 100, items = new List<int>() }));
		Assert.Equal(string.Format("{0}!", Localization.Get("11100039")), NotifyDisplayUI.Instant.winText.GetComponent<UILabel>().text);
		Assert.True(UnityHost.RunUntil(() => ScriptSingleton<AGSceneManager>.Instant.CurrScene == AGSceneManager.SceneType.LobbyScene, 3000, 0.02f));
		UnityHost.RunFrames(30);
		ui = UnityEngine.Object.FindObjectOfType<UIControllerManager>();
		// back from a mission the lobby opens on the single-mission menu itself (LobbyFlowManager.StartContextUI)
		Assert.True(ui.SingleMissionMenuVP.gameObject.activeInHierarchy);
		menu = ui.SingleMissionMenuVP.CushionStageMenuVP;
		Assert.All(menu.StageVPs()[0].StageCompletionSprites(), star => Assert.Equal(Color.white, star.color));
		Assert.False(menu.StageVPs()[1].StageLock.activeSelf);	// the next stage is open now
		Assert.Empty(UnityHost.Errors);
	}

	void StepAnswer(int step, int tries, int result)
	{
		NetworkSession.Instant.On_rs_step_mission_stage(UiKitTests.Packet(new rs_step_mission_stage { groupid = 1, stageid = 1, stepid = (sbyte)step, tryremains = (byte)tries, result = (sbyte)result }));
	}

	// In a match entered by room 2101's card, the server's pushes after my turn's start: its lucky gauge fills my
	// panel's gauge; its drop of three shows the materials in their slots with icon, kind and count (a non-material shows
	// none); my character's active skill shows its lucky effect: the character, the skill's icon and its count; the gauge
	// shows 40 of the login's maximum 100 filled 40%.
	[Fact]
	public void LuckyGaugeDropOfThreeAndActiveSkillShow()
	{
		script = RoomMatchScript(@"{ ""rs_pvp_lucky_gauge"": { ""userSerial"": 1001, ""luckyGauge"": 40000 } }, { ""rs_pvp_lucky_item"": { ""itemType"": [ 7, 9, 7 ],
			""itemIndex"": [ 1, 5, 2 ], ""itemAmount"": [ 3, 1, 2 ], ""param1"": [ 0, 0, 0 ], ""param2"": [ 0, 0, 0 ] } },
			{ ""rs_pvp_active_skill"": { ""userSerial"": 1001, ""actCharIndex"": [ 3100 ], ""actCharGrade"": [ 1 ], ""actCharLevel"": [ 10 ] } }");
		EnterRoomMatch(InLobby(), 2101);
		GameObject lucky = InGameUI.Instant.objLuckyEffController;
		GameObject skillEffect = lucky.GetComponent<InGameLuckyEffectController>().objLuckyEff[1];
		Assert.True(ServerAnswers(() => skillEffect.activeSelf && MatchHelper.GetPlayerFromSerialID(1001).luckyGauge == 40));	// the last push has come
		Assert.True(lucky.activeSelf);
		GameObject[] slots = lucky.GetComponent<InGameLuckyEffectController>().objMaterialItem.GetComponent<InGameLuckyMaterialItem>().objArrayItem;
		UnityHost.RunFrames(10);
		Assert.False(slots[0].activeSelf);	// shown after a moment
		UnityHost.RunFrames(60);
		Assert.Equal(new[] { true, false, true }, slots.Select(slot => slot.activeSelf));
		Assert.Equal(TableUtil.materialTable(1).Icon_Name, slots[0].transform.Find("ItemIcon").GetComponent<UISprite>().spriteName);
		Assert.Equal("icon_pure", slots[0].transform.Find("ItemType").GetComponent<UISprite>().spriteName);
		Assert.Equal("x2", slots[2].transform.Find("ItemCount").GetComponent<UILabel>().text);

		InGameLuckyEffect skill = skillEffect.GetComponent<InGameLuckyEffect>();
		Assert.StartsWith("Char_Luna_Anim", skill.objChar.transform.GetChild(0).GetChild(0).name);	// the character (3100's Char_Anim)
		Assert.Equal("gold", skill.spriteIcon.spriteName);	// its skill (gold) and count: 1% (level 10) of the fee 500
		Assert.Equal("5", skill.labelCount.text);
		UISprite gauge = InGameUI.Instant.objPlayer1.transform.Find("Profile/LuckyGauge1").GetComponent<UISprite>();
		Assert.True(UnityHost.RunUntil(() => Math.Abs(gauge.fillAmount - 0.4f) < 0.001f, 150));	// 40 of the login's maximum 100
		Assert.Empty(UnityHost.Errors);
	}

	// In a match entered by room 2101's card: the rival's quick message (rs_pvp_send_message, pushed after the turn's
	// start) shows in the balloon of their panel, which hides again when its tween ends.
	[Fact]
	public void RivalsQuickMessageShowsInTheirBalloon()
	{
		script = RoomMatchScript(@"{ ""rs_pvp_send_message"": { ""userSerial"": 2002, ""messageIndex"": 90060002 } }");
		EnterRoomMatch(InLobby(), 2101);
		GameObject balloon = InGameUI.Instant.objPlayer2.GetComponent<PlayerUI>().objChatMsg;
		Assert.True(ServerAnswers(() => balloon.activeSelf));
		Assert.Equal(Localization.Get("90060002"), balloon.transform.Find("MsgText").GetComponent<UILabel>().text);
		Assert.True(UnityHost.RunUntil(() => !balloon.activeSelf, 600, 0.02f));
		Assert.Empty(UnityHost.Errors);
	}

	// In a match entered by room 2101's card: my panel's chat button shows the quick messages of my message pack; a
	// tapped one goes to the server (rq_pvp_send_message) and the list closes. The intro showed the room's match time
	// in minutes, and the aim circles show while I aim (the room has the guide line). With the 600 gold the server's
	// user info gives, the beginner room is open once the stage list has set the rooms' locks.
	[Fact]
	public void ChatButtonShowsTheQuickMessagesAndSendsTheTappedOne()
	{
		script = RoomMatchScript("", ", " + MatchJobTests.RoomsScript, 2101, "", @", { ""rs_user_update"": { ""coin"": 600, ""lv"": 1, ""grade"": 101 } }");
		UIControllerManager ui = InLobby();
		NetworkSession.Instant.On_rs_message_pack_load(UiKitTests.Packet(new rs_message_pack_load
			{ packSerial = new List<long> { 9001 }, packIndex = new List<int> { 90060001 }, createDate = new List<long> { 0 } }));
		EnterRoomMatch(ui, 2101, "21");
		Assert.True(ServerAnswers(() => Cushion3Match.Instant.GetCurrTurnSerialID() == 1001));
		UnityHost.RunFrames(60, 0.02f);
		Assert.Equal("5분", InGameUI.Instant.objIntroUI.GetComponent<InGameIntroUI>().uiTimeDescText.text);	// 300 s
		Assert.True(AimCircles() > 0);
		InGameUI.Instant.objPlayer1.transform.Find("ChatButton").GetComponent<UIButton>().Tap();
		InGameChatUI chat = InGameChatUI.Instant;
		Assert.True(chat.gameObject.activeSelf);
		UIButton nice = chat.MessageGrid.transform.Find("90060003").GetComponent<UIButton>();
		Assert.Equal(Localization.Get("90060003"), nice.GetComponentInChildren<UILabel>().text);
		nice.Tap();
		Assert.Contains("rq_pvp_send_message", Received("rq_pvp_send_message"));
		Assert.False(chat.gameObject.activeSelf);
		Assert.Empty(UnityHost.Errors);
	}

	// The pause menu's quit: only on one's own turn, after a confirmation; then the server is told and the lobby loads.
	[Fact]
	public void QuittingFromThePauseMenuWaitsForOwnTurnAndConfirmation()
	{
		PauseOnTheRivalsTurn();
		Assert.True(PauseUI.Instant.isShow);
		Tap(PauseUI.Instant.transform, "QuitButton");
		Assert.False(PauseUI.Instant.isShow);
		Assert.Equal(Localization.Get("11110015"), UnityEngine.Object.FindObjectOfType<GenericToast>().PopupText.text);
		Assert.Null(GlobalUIRoot.Instant.objCenterAnchor.GetComponentInChildren<GenericPopup>(true));

		NetworkSession.Instant.On_rs_pvp_turn_start(UiKitTests.Packet(new rs_pvp_turn_start { userSerial = 1001, turnTime = 30000, remainTime = 600000 }));
		UnityHost.RunFrames(5, 0.02f);
		UnityHost.PressKey(KeyCode.Escape);	// the back key opens the pause menu too
		UnityHost.RunFrames(1);
		Assert.True(PauseUI.Instant.isShow);
		Tap(PauseUI.Instant.transform, "QuitButton");
		GenericPopup box = GlobalUIRoot.Instant.objCenterAnchor.GetComponentInChildren<GenericPopup>(true);
		Assert.Equal(Localization.Get("11110004"), box.PopupText.text);
		Assert.NotEqual(box.AcceptLabel.text, box.DeclineLabel.text);	// leave, or stay
		box.AcceptButton.Tap();
		UnityHost.RunFrames(2);
		Assert.Contains("rq_pvp_leave", Received("rq_pvp_leave"));
		Assert.Equal(AGSceneManager.SceneType.LobbyScene, ScriptSingleton<AGSceneManager>.Instant.CurrScene);
		Assert.Equal(LordeTec.MatchType.Lobby, GlobalGameData.Instant.matchType);
		Assert.Empty(UnityHost.Errors);
	}

	// Card mode, entered by room 2191's card in the room list: the cards the server deals with the match go to each
	// side before the match starts (the rival's face down); a tapped card of mine shows its mini info with its name, and the
	// card-mode info button opens the card-mode popup, which lists the cards by name and closes by its exit button.
	[Fact]
	public void CardModeRoomDealsTheServersCardsAndACardsInfoOpens()
	{
		script = RoomMatchScript("", "", 2191, @", { ""rs_pvp_card_list"": { ""serial"": [ 11, 12, 21, 22 ], ""index"": [ 1, 3, 2, 2 ], ""turn"": [ 0, 0, 0, 0 ],
			""type"": [ 1, 1, 0, 0 ], ""owner"": [ 0, 0, 1, 1 ] } }");
		UIControllerManager ui = InLobby();
		EnterRoomMatch(ui, 2191);
		Assert.True(MatchHelper.isCardMode());
		CardModeManager manager = CardModeManager.Instant;
		Assert.True(ServerAnswers(() => manager.isEndCardProc() && Cushion3Match.Instant.GetMatchState() >= MatchState.StartWait));
		Assert.Equal(new[] { "card_clover_1", "card_heart_3" }, manager.Player1_Cards.Select(c => c.FrontImg.spriteName));
		Assert.Equal(new short[] { 21, 22 }, manager.Player2_Cards.Select(c => c._Data.serial));
		Assert.All(manager.Player2_Cards, c => Assert.Equal(CardModeCardHandler.CardDetected.NotDetected, c.currDetected));
		Assert.Contains("rq_pvp_start", Received("rq_pvp_start"));

		Assert.True(UnityHost.RunUntil(() => manager.Player1_Cards[1].currAniType == CardModeCardHandler.AnimationType.NONE, 300));
		manager.Player1_Cards[1].Tap();
		Assert.True(manager.P1_Mini_Info.gameObject.activeSelf);
		Assert.Equal("card_heart_3", manager.P1_Mini_Info.Find("tween/ItemImage").GetComponent<UISprite>().spriteName);
		Assert.Equal("하트 3", manager.P1_Mini_Info.Find("tween/ItemName").GetComponent<UILabel>().text);
		manager.CardModeInfoButton.Tap();
		Transform popup = manager.transform.Find("CardInfoPopup");
		Assert.True(popup.gameObject.activeSelf);
		UnityHost.RunFrames(2);	// the popup's Start lists the cards
		Assert.Equal(new[] { "클로버 1", "클로버 2", "하트 3" }, popup.GetComponentsInChildren<UILabel>().Where(l => l.name == "Title" && l.gameObject.activeInHierarchy).Select(l => l.text).OrderBy(t => t));
		popup.Find("Popup/Background/ExitButton").GetComponent<UIButtonX>().Tap();
		Assert.True(UnityHost.RunUntil(() => !popup.gameObject.activeSelf, 300));
		Assert.Empty(UnityHost.Errors);
	}

	// The player taps the lobby's 3-cushion button (the 8-ball one for an 8-ball room) and the room's card in its list; the
	// server's match and the matching screen's clips take them into the game scene; players: the room's count in the
	// server's stage list, waited for (the list sets the rooms' locks).
	internal static void EnterRoomMatch(UIControllerManager ui, int room, string players = null)
	{
		bool pool = room < 2000;
		(pool ? ui.MainLobbyVP.CenterLobbyVP.Match8Ball1V1Button : ui.MainLobbyVP.CenterLobbyVP.Match3Cushion1V1Button).Tap();
		RSScrollMenuVP rooms = pool ? (RSScrollMenuVP)ui.RoomSelectionMenuVP.Select8Ball1V1VP : ui.RoomSelectionMenuVP.Select3Cushion1V1VP;
		RoomMenuNormalVP card = rooms.UIGridTransform.Find(room.ToString()).GetComponent<RoomMenuNormalVP>();
		Assert.True(ServerAnswers(() => rooms.gameObject.activeInHierarchy && (players == null || card.OnlinePlayersLabel.text == players)));
		card.FrontFaceButton.Tap();
		Assert.True(ServerAnswers(() => ScriptSingleton<AGSceneManager>.Instant.CurrScene == AGSceneManager.SceneType.GameScene));
	}

	// The server's answers to a 1:1 room's registration: the fee taken, a match found with Rival (2002) in room 2101; then
	// the match started and the first turn mine (my records, asked by the lobby, say 4 wins in 9 matches); end: what the server sends after the turn start (the match's end); me: more in the user info's answer.
	static string RoomMatchScript(string end, string other = "", int room = 2101, string dealt = "", string me = "")
	{
		return "{ " + Alive + @", ""rq_pvp_register"": [ { ""rs_pvp_register"": { ""result"": 1 } }, { ""rs_pvp_entry_fee"": { ""havingMoney"": 10000, ""entryFee"": 500 } },
			{ ""rs_pvp_matched"": { } }, { ""rs_pvp_match_info"": { ""stageIndex"": " + room + @", ""userSerial"": 2002, ""nickname"": ""Rival"", ""grade"": 102,
				""lv"": 3, ""cueIndex"": 1001, ""cueGrade"": 1, ""cueLevel"": 1, ""cueAdvStat"": [ 1, 1, 1, 1 ] } }" + dealt + @" ],
			""rq_user_info"": [ { ""rs_user_info"": { ""userSerial"": 1001, ""grade"": 101, ""lv"": 1, ""nickname"": ""Me"", ""winCnt"": [ 4, 0, 4 ], ""playCnt"": [ 9, 0, 9 ] } }" + me + @" ],
			""rq_pvp_start"": [ { ""rs_pvp_start"": { } } ],
			""rq_pvp_aim_count"": [ { ""rs_pvp_turn_start"": { ""userSerial"": 1001, ""turnTime"": 30000, ""remainTime"": 600000 } }" + (end == "" ? "" : ", " + end) + " ]" + other + " }";
	}

	// The player taps the lobby's 3-cushion button and room 2101 in its list; the server's match and the matching screen's
	// clips take them into the game scene, where the match runs to the end the server gives and shows its result; then the
	// lobby loads again, with the match's screen: its new UIControllerManager.
	internal static UIControllerManager PlayRoomMatch(UIControllerManager ui)
	{
		EnterRoomMatch(ui, 2101);
		Assert.True(ServerAnswers(() => InGameResultUI.Instant != null && InGameResultUI.Instant.objResultNotify.activeSelf));
		Transform notify = InGameResultUI.Instant.objResultNotify.transform;
		Assert.NotEqual(notify.Find("WinMsg").gameObject.activeSelf, notify.Find("LoseMsg").gameObject.activeSelf);	// the win's message or the loss's, not both
		Assert.Empty(UnityHost.Errors);
		Assert.True(UnityHost.RunUntil(() => ScriptSingleton<AGSceneManager>.Instant.CurrScene == AGSceneManager.SceneType.LobbyScene, 600));
		return UIControllerManager.Instant;
	}

	// A won 1:1 match: the result screen shows the win, the lobby's match screen the prize on my card; its rematch
	// button asks the server again (rq_pvp_reentry), and its exit leaves the room (rq_pvp_leave) for the room list.
	[Fact]
	public void WonMatchShowsThePrizeOffersTheRematchAndReturnsToTheRoomList()
	{
		script = RoomMatchScript(@"{ ""rs_pvp_result"": { ""winnerSerial"": 1001, ""result"": 1 } }", @", ""rq_pvp_reentry"": [ { ""rs_pvp_reentry"": { ""userSerial"": 1001 } } ]");
		UIControllerManager ui = PlayRoomMatch(InLobby());
		Assert.True(UnityHost.RunUntil(() => ui.MyMatchCardVP.PrizeMoney.text != "", 600), string.Join("\n", UnityHost.Errors));
		Assert.Equal("+950", ui.MyMatchCardVP.PrizeMoney.text);
		Assert.Equal("-500", ui.OpponentMatchCardVP.PrizeMoney.text);
		Assert.True(UnityHost.RunUntil(() => ui.Matching1V1VP.ReplayButton.gameObject.activeSelf, 600), string.Join("\n", UnityHost.Errors));

		ui.Matching1V1VP.ReplayButton.Tap();
		Assert.True(ServerAnswers(() => ui.MyMatchCardVP.ReplayTextLabel.text == Localization.Get("10700006")));
		Assert.Contains("rq_pvp_reentry", Received("rq_pvp_reentry"));
		ui.Matching1V1VP.ExitButton.Tap();
		Assert.Contains("rq_pvp_leave", Received("rq_pvp_leave"));
		Assert.True(UnityHost.RunUntil(() => ui.RoomSelectionMenuVP.Select3Cushion1V1VP.gameObject.activeInHierarchy, 100));
		Assert.False(ui.Matching1V1VP.gameObject.activeSelf);
		Assert.Empty(UnityHost.Errors);
	}

	// A race entered from the room list (during the server's race event room 2102 holds the race 2201), three
	// racers playing at once: another racer's score moves their mark on the race board, its balloon showing the score;
	// after my shot the second chance asks its price, and its OK sends rq_pvp_second_chance; the server's winner ends the race.
	[Fact]
	public void RaceShowsEachRacersScoreAndOffersTheSecondChance()
	{
		script = "{ " + Alive + @", ""rq_stage_event_list"": [ { ""rs_stage_event_data"": { ""stageIndex"": [ 2102 ], ""eventIndex"": [ 2201 ], ""groupID"": [ 1 ], ""beginTime"": [ 0 ], ""endTime"": [ 0 ] } },
				{ ""rs_stage_event_group_data"": { ""id"": [ 1 ], ""eventType"": [ 1 ], ""maxCount"": [ 10 ], ""count"": [ 2 ], ""beginDate"": [ 0 ], ""endDate"": [ 0 ] } } ],
			""rq_pvp_register_b"": [ { ""rs_group_match_user_count"": { ""userCount"": 3 } }, { ""rs_group_match_user_info"": { ""userSerial"": [ 1001, 2002, 2003 ],
				""nickname"": [ ""Me"", ""Rival"", ""Pal"" ], ""profile"": [ """", """", """" ], ""grade"": [ 101, 102, 101 ], ""lv"": [ 1, 3, 2 ], ""profileBorder"": [ 0, 0, 0 ], ""avatar"": [ 0, 0, 0 ] } } ],
			""rq_pvp_start"": [ { ""rs_pvp_start"": { } }, { ""rs_pvp_turn_start"": { ""userSerial"": 1001, ""turnTime"": 30000, ""remainTime"": 600000 } },
				{ ""rs_pvp_match_score"": { ""userSerial"": 2002, ""score"": 3 } } ],
			""rq_pvp_shot_result_b"": [ { ""rs_pvp_turn_start"": { ""userSerial"": 1001, ""turnTime"": 30000, ""remainTime"": 590000 } } ],
			""rq_pvp_second_chance"": [ { ""rs_race_match_sub_info"": { ""infoType"": " + (int)RaceMatchSubInfoType.WinnerPlayerAndResultRace + @", ""param"": 10000, ""param2"": 2002 } },
				{ ""rs_race_result"": { ""winnerSerial"": 2002, ""secondSerial"": 1001 } } ] }";
		UIControllerManager ui = InLobby();
		ui.MainLobbyVP.CenterLobbyVP.Match3Cushion1V1Button.Tap();
		RoomMenuNormalVP room = ui.RoomSelectionMenuVP.Select3Cushion1V1VP.UIGridTransform.Find("2102").GetComponent<RoomMenuNormalVP>();
		Assert.True(ServerAnswers(() => room.RaceMode.activeInHierarchy));
		room.FrontFaceButton.Tap();
		Assert.True(ServerAnswers(() => MatchingRaceUI.Instant.StartLayout.activeInHierarchy && MatchingRaceUI.Instant.CountdownLabel.text != ""));	// the racers came: the countdown runs
		Assert.True(UnityHost.RunUntil(() => MatchingRaceUI.Instant.CountdownLabel.text == "4" + Localization.Get("10800002"), 100, 0.02f));	// "4초 후 시작"
		Assert.True(UnityHost.RunUntil(() => ScriptSingleton<AGSceneManager>.Instant.CurrScene == AGSceneManager.SceneType.GameScene, 600, 0.02f));
		Assert.Equal(LordeTec.MatchType.Race, GlobalGameData.Instant.matchType);
		Cushion3Match match = StartedMatch(1001);

		Assert.True(ServerAnswers(() => InGameRaceUI.Instant.objRankMark.Any(r => r.transform.Find("RankGroup/RankBalloon").gameObject.activeSelf
			&& r.transform.Find("RankGroup/RankBalloon/RankScore").GetComponent<UILabel>().text == "3")));

		for (int shot = 0; shot < 2; shot++)	// two shots: the second can be taken back to where the first left the balls
		{
			UnityHost.RunFrames(60, 0.02f);	// the power bar slides in
			PullPowerBar(150);
			Assert.Equal(MatchState.Shot, match.GetMatchState());
			Assert.True(UnityHost.RunUntil(() => match.GetMatchState() == MatchState.ShotWait, 3000, 0.02f));
		}
		CueMasseUI.Instant.objShotBackBtn.GetComponent<UIButton>().Tap();
		GenericPopup box = GlobalUIRoot.Instant.objCenterAnchor.GetComponentInChildren<GenericPopup>(true);
		Assert.Equal(string.Format(Localization.Get("22000399"), PAM.Instant.GetRaceShotBackDiaCount()), box.PopupText.text);
		box.AcceptButton.Tap();
		Assert.Contains("rq_pvp_second_chance", Received("rq_pvp_second_chance"));

		Assert.True(ServerAnswers(() => InGameRaceUI.Instant.objWinnerMark.activeSelf));	// the server's winner
		Assert.Equal("Rival", InGameRaceUI.Instant.objWinnerMark.transform.Find("Name").GetComponent<UILabel>().text);
		Assert.True(UnityHost.RunUntil(() => InGameResultUI.Instant.objResultNotify.activeSelf, 3000, 0.02f));
		Assert.Empty(UnityHost.Errors);
	}

	// The myth cue at grade 8 (CueEvolution row 18) carries an effect: on my turn the game's cue shows the equipped
	// cue with its effect (FX/Cue_FX/FX_Cue_Myth.prefab) attached under the cue's texture and tinted with the row's colour.
	[Fact]
	public void EquippedCuesEffectIsAttachedToTheCueInGame()
	{
		MatchedPlayers(1001);
		MyCue(1122, 8);
		LoadGameScene(GameMode.Mode3Cushion, LordeTec.MatchType.OneVSOne);
		StartedMatch(1001);
		Transform cue = CueController.Instant.objCue.transform;
		Transform fx = cue.GetChild(0);
		Assert.Equal("FX_Cue_Myth", fx.name.Replace("(Clone)", ""));
		Assert.True(fx.gameObject.activeSelf);
		Assert.NotNull(cue.GetComponent<CueEffectMananger>());
		Assert.Equal(new Color(1f, 200 / 255f, 80 / 255f), fx.Find("FX/BG").GetComponent<UITexture>().color);
		Assert.Empty(UnityHost.Errors);
	}

	// The server ends the match (rs_pvp_result, after the turn's start): the result screen tells the loser why, then the lobby loads.
	[Fact]
	public void MatchResultShowsTheLossByTimeOutThenReturnsToTheLobby()
	{
		MatchedPlayers(1001, ", { \"rs_pvp_result\": { \"winnerSerial\": 2002, \"result\": 3 } }");
		LoadGameScene(GameMode.Mode3Cushion, LordeTec.MatchType.OneVSOne);
		StartAsked();
		Assert.True(ServerAnswers(() => GlobalGameData.Instant.winSerialID == 2002));
		Transform notify = InGameResultUI.Instant.objResultNotify.transform;
		UnityHost.RunFrames(20);
		Assert.True(notify.gameObject.activeSelf);
		Assert.True(notify.Find("LoseMsg").gameObject.activeSelf);
		Assert.False(notify.Find("WinMsg").gameObject.activeSelf);
		Assert.Equal(Localization.Get("11110001"), notify.Find("ResultMsg").GetComponent<UILabel>().text);
		Assert.Equal(AGSceneManager.SceneType.GameScene, ScriptSingleton<AGSceneManager>.Instant.CurrScene);
		UnityHost.RunFrames(120);
		Assert.Equal(AGSceneManager.SceneType.LobbyScene, ScriptSingleton<AGSceneManager>.Instant.CurrScene);
		Assert.Empty(UnityHost.Errors);
	}

	// Single missions: the server's step answer that the wave's try failed (result 2, tries left) shows the fail, not the next wave.
	[Fact]
	public void SingleMissionFailedTryShowsTheFail()
	{
		script = "{ " + Alive + ", \"rq_step_mission_stage\": [ { \"rs_step_mission_stage\": { \"groupid\": 1, \"stageid\": 1, \"stepid\": 1, \"tryremains\": 3, \"result\": 1 } } ] }";
		UIControllerManager ui = InLobby();
		ui.MainLobbyVP.CenterLobbyVP.SingleMissionButton.Tap();
		UnityHost.RunFrames(30);
		ui.SingleMissionMenuVP.CushionStageMenuVP.StartMissionButton.Tap();
		UnityHost.RunFrames(30, 0.02f);
		Cushion3Match match = Cushion3Match.Instant;
		Assert.True(UnityHost.RunUntil(() => match.GetMatchState() == MatchState.ShotWait, 3000, 0.02f));

		Assert.False(NotifyDisplayUI.Instant.failText.activeSelf);
		StepAnswer(1, 2, 2);
		Assert.True(NotifyDisplayUI.Instant.failText.activeSelf);
		Assert.Empty(UnityHost.Errors);
	}
}
