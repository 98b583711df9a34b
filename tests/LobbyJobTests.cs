using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using LordeTec;
using UnityEngine;
using Xunit;

// Lobby jobs: options, back key and exit, currency bar, the after-match/after-login popup queue, the tutorial, achievements.
public class LobbyJobTests : IDisposable
{
	/// <summary>
	/// Kept so Dispose can stop it after a test that called Connect.
	/// </summary>
	TcpListener listener;

	public void Dispose()
	{
		if (listener != null)
			listener.Stop();
		// Cleared so a later test does not connect to the stopped listener's port.
		Environment.SetEnvironmentVariable("BILLIARDS_SERVER_PORT", null);
		UnityHost.Realtime = false;
	}

	// The lobby scene as the program builds it (start/LobbyScene.view through Start.Scenes, popups and menus hidden); the
	// player logged in, coming from the given scene (the lobby's start differs after login and after a match); beforeScene:
	// what happened before that.
	internal static UIControllerManager EnterLobby(AGSceneManager.SceneType from = AGSceneManager.SceneType.GameScene, Action beforeScene = null)
	{
		return TestWorld.EnterLobby(beforeScene, from);
	}

	// The session connected to a plain listener: what the client sends is read back frame by frame.
	BinaryReader Connect()
	{
		// Port 0 lets the system pick a free port, read back from LocalEndpoint below.
		listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		Environment.SetEnvironmentVariable("BILLIARDS_SERVER_IP", "127.0.0.1");
		Environment.SetEnvironmentVariable("BILLIARDS_SERVER_PORT", ((IPEndPoint)listener.LocalEndpoint).Port.ToString());
		NetworkSession session = MonoSingleton<NetworkSession>.Instant;
		session.Connect();
		UnityHost.Realtime = true;                                          // the socket connects on its own thread
		Assert.True(UnityHost.RunUntil(session.isConnected, 150));
		// Switched off again right away so the frames that follow are stepped as before.
		UnityHost.Realtime = false;
		// The client is already connected, so the pending connection is accepted at once.
		NetworkStream stream = listener.AcceptTcpClient().GetStream();
		// A request that never comes fails the test after five seconds instead of hanging it.
		stream.ReadTimeout = 5000;
		return new BinaryReader(stream);
	}

	// The login's attendance answer: today's reward already taken (the lobby's queue goes on without the attendance page).
	static void TodaysAttendanceTaken()
	{
		// One attendance entry, with each list holding one value.
		NetworkSession.Instant.On_rs_check_attendance(UiKitTests.Packet(new rs_check_attendance
		{
			type = new List<int> { 1 }, count = new List<int> { 1 }, received = new List<int> { 1 },
			beginDate = new List<long> { 0 }, endDate = new List<long> { 0 }
		}));
	}

	// The next request of type T the client sent (others are skipped).
	static T Sent<T>(BinaryReader reader) where T : XProtocol, new()
	{
		T rq = new T();
		while (true)
		{
			// Each frame is an Int32 length followed by that many bytes.
			byte[] frame = reader.ReadBytes(reader.ReadInt32());
			// Frames of other commands are dropped for good, so a later call cannot find a request
			// skipped here.
			if (new MDProtocol(frame).Cmd == rq.ProtocolID)
			{
				rq.ProcessPacket(new MDPacket(frame));
				return rq;
			}
		}
	}

	// The back key closes the top popup first; at the lobby's root it opens the exit popup, whose button quits.
	[Fact]
	public void BackKeyClosesTheTopPopupThenOffersToQuitAtTheLobbyRoot()
	{
		UIControllerManager ui = EnterLobby();
		ui.MainLobbyVP.LeftTopLobbyVP.OptionButton.Tap();
		// Frames to let the options popup open before the checks.
		UnityHost.RunFrames(15);
		Assert.True(ui.GameOptionVP.gameObject.activeSelf);

		UnityHost.PressKey(KeyCode.Escape);
		UnityHost.RunFrames(20);
		Assert.False(ui.GameOptionVP.gameObject.activeSelf);
		Assert.False(ui.ExitPopupVP.gameObject.activeSelf);

		// Only with no popup left does the back key open the exit popup.
		UnityHost.PressKey(KeyCode.Escape);
		UnityHost.RunFrames(20);
		Assert.True(ui.ExitPopupVP.gameObject.activeSelf);
		Assert.False(UnityHost.QuitRequested);
		ui.ExitPopupVP.ExitGameButton.Tap();
		Assert.True(UnityHost.QuitRequested);
		Assert.Empty(UnityHost.Errors);
	}

	// The option switches show the kept options; a tapped switch flips its option, keeps it and tells the server
	// (invite option -> rq_option), and the switches are held for half a second; CS mail opens a mailto, withdrawal asks and
	// sends.
	[Fact]
	public void OptionSwitchesKeepTheChoiceTellTheServerAndWithdrawalAsksFirst()
	{
		UIControllerManager ui = EnterLobby();
		BinaryReader sent = Connect();
		Application.OpenedUrls.Clear();
		ui.MainLobbyVP.LeftTopLobbyVP.OptionButton.Tap();
		GameOptionVP vp = ui.GameOptionVP;
		// The switch's state shows only in its child sprite's name.
		Func<Transform, string> sprite = t => t.Find("switch").GetComponent<UISprite>().spriteName;
		Action<Transform> tap = t => t.GetComponent<UIButton>().Tap();
		Assert.Equal("btn_switch_on", sprite(vp.BasicOptions[0]));       // first run: music on, auto-rotation off
		Assert.Equal("btn_switch_off", sprite(vp.BasicOptions[3]));

		tap(vp.CommunityOptions[2]);                                      // invite option off
		Assert.Equal("btn_switch_off", sprite(vp.CommunityOptions[2]));
		// The stored community options in order; only the third, the invite option, is now off.
		Assert.Equal(new[] { true, true, false, true }, PlayerPrefsX.GetBoolArray("CommunityOption"));
		// Turning the invite option off sends inviteFriendDeny as 0.
		Assert.Equal(0, Sent<rq_option>(sent).inviteFriendDeny);
		tap(vp.BasicOptions[0]);                                          // within half a second: ignored
		Assert.True(NetData.Instant.BasicOptionState[0]);
		// Sixteen frames take the switches past their half-second hold.
		UnityHost.RunFrames(16);
		tap(vp.BasicOptions[0]);
		Assert.Equal("btn_switch_off", sprite(vp.BasicOptions[0]));
		// Music is off now, and the other basic options keep their first-run values.
		Assert.Equal(new[] { false, true, true, false }, PlayerPrefsX.GetBoolArray("BasicGameOption"));

		// Each tap below waits out the hold first, or it would be ignored.
		UnityHost.RunFrames(16);
		tap(vp.CoService);
		Assert.StartsWith("mailto:support@mail.example?subject=", Application.OpenedUrls.Single());
		UnityHost.RunFrames(16);
		tap(vp.LeaveGame);
		// Searched with inactive children included.
		GenericPopup box = GlobalUIRoot.Instant.objCenterAnchor.GetComponentInChildren<GenericPopup>(true);
		Assert.Equal(Localization.Get("22000387"), box.PopupText.text);
		// The withdrawal request goes out only once the question is accepted.
		box.AcceptButton.Tap();
		Assert.NotNull(Sent<rq_unregist_account>(sent));
		Assert.Empty(UnityHost.Errors);
	}

	// The 3-cushion button opens its room list (the server's stage list asked for) with a tip at its bottom, and its back
	// button leads back to the main lobby.
	[Fact]
	public void RoomListOpensFromTheLobbyAndItsBackButtonLeavesIt()
	{
		UIControllerManager ui = EnterLobby();
		BinaryReader sent = Connect();
		// A fixed seed draws the same tip on every run.
		UnityEngine.Random.InitState(2);   // the tip drawn is one of 10300410-10300419
		ui.MainLobbyVP.CenterLobbyVP.Match3Cushion1V1Button.Tap();
		UnityHost.RunFrames(30);
		Assert.True(ui.RoomSelectionMenuVP.gameObject.activeSelf);
		Assert.NotNull(Sent<rq_stage_list>(sent));
		Assert.True(ui.RoomSelectionMenuVP.Select3Cushion1V1VP.gameObject.activeSelf);
		Assert.All(ui.RoomSelectionMenuVP.Select3Cushion1V1VP.GetComponentsInChildren<RoomMenuNormalVP>(), r => Assert.Matches("^21[0-9][0-9]$", r.name));   // rooms only, no template card
		Assert.StartsWith("팁: ", ui.RoomSelectionMenuVP.BottomRSVP.TipLabel.text);   // the tip's text, not its bare key

		ui.RoomSelectionMenuVP.LeftTopRSVP.BackButton.Tap();
		UnityHost.RunFrames(30);
		Assert.False(ui.RoomSelectionMenuVP.gameObject.activeSelf);
		Assert.True(ui.MainLobbyVP.gameObject.activeSelf);
		Assert.Empty(UnityHost.Errors);
	}

	// The money the server sends (rs_user_update) shows on every bar; the bar's + buttons open the coin and gem pages
	// of the purchase popup and the crystal shop.
	[Fact]
	public void CurrencyBarShowsTheServersMoneyAndItsPlusButtonsOpenTheShops()
	{
		UIControllerManager ui = EnterLobby();
		// The handler is called directly, so no socket is needed.
		NetworkSession.Instant.On_rs_user_update(UiKitTests.Packet(new rs_user_update { coin = 123456, cash = 78, crystal = 9, grade = 101, lv = 2 }));
		GlobalProfileInfo bar = GlobalProfileInfo.Instant;
		Assert.Equal("123456", bar.mainCoinLabel.text);
		Assert.Equal("123456", bar.RoomSelectionCoinLabel.text);
		Assert.Equal("78", bar.storeCashLabel.text);
		Assert.Equal("9", bar.MainCrystalLabel.text);
		Assert.Equal("Lv. 2", bar.MainlvlLabel.text);

		var gold = new[] { 101, 102 };                                          // the coin packs on sale, as sent after login
		NetworkSession.Instant.On_rs_item_sale_data_list(UiKitTests.Packet(new rs_item_sale_data_list
		{
			shopSerial = gold.Select(i => (long)i).ToList(), shopIndex = gold.ToList(), shopGroupType = gold.Select(i => 1).ToList(),
			remainUpdateTime = gold.Select(i => 0L).ToList(), remainPeriodTime = gold.Select(i => 0L).ToList(),
			remainBuyCount = gold.Select(i => 0).ToList(), hotSale = gold.Select(i => (sbyte)0).ToList()
		}));
		// The end packet closes the sale list before the bar's buttons are tapped.
		NetworkSession.Instant.On_rs_item_sale_data_list_end(UiKitTests.Packet(new rs_item_sale_data_list_end()));
		MoneyLobbyVP money = ui.MainLobbyVP.MoneyLobbyVP;
		money.CoinButton.Tap();
		Assert.True(ui.PurchaseGroupVP.gameObject.activeSelf);
		Assert.Equal(Localization.Get("22105002"), ui.PurchaseGroupVP.TitleLabel.text);
		// The same purchase popup is reused; only its title tells the coin page from the gem page.
		money.CashButton.Tap();
		Assert.Equal(Localization.Get("22105001"), ui.PurchaseGroupVP.TitleLabel.text);
		money.CrystalButton.Tap();
		Assert.True(ui.CrystalPurchasePopupVP.gameObject.activeSelf);
		Assert.Empty(UnityHost.Errors);
	}

	// A level-up won in a 1:1 match waits in the queue; back in the lobby it shows first (new level, prize, new title),
	// and closing it lets the queue go on to the matching screen's result.
	[Fact]
	public void AfterAMatchTheQueuedLevelUpShowsFirstThenTheMatchResult()
	{
		// These packets arrive before the lobby starts, so the level-up is already queued when it
		// does.
		UIControllerManager ui = EnterLobby(AGSceneManager.SceneType.GameScene, () =>
		{
			GlobalGameData.Instant.matchType = LordeTec.MatchType.OneVSOne;
			GlobalGameData.Instant.CurrentRoomIndex = 2101;
			NetworkSession.Instant.On_rs_level_up(UiKitTests.Packet(new rs_level_up { level = 11 }));
		});
		LevelUpPopupVP levelUp = ui.LevelUpPopupVP;
		Assert.True(levelUp.gameObject.activeSelf);
		// Level 11 is shown as one digit sprite per digit.
		Assert.Equal("1", levelUp.Level1.spriteName);
		Assert.Equal("1", levelUp.Level2.spriteName);
		Assert.False(levelUp.Level3.gameObject.activeSelf);   // a two-digit level: the third digit stays off as saved
		Assert.Equal("X 5500", levelUp.PrizeLabel.text);
		Assert.True(levelUp.TitleChange.activeSelf);
		Assert.False(ui.Matching1V1VP.gameObject.activeSelf);

		// Frames let the popup finish opening before its exit is tapped.
		UnityHost.RunFrames(15);
		levelUp.ExitButton.Tap();
		UnityHost.RunFrames(15);
		Assert.False(levelUp.gameObject.activeSelf);
		// Once the level-up is closed, the queue moves on and the matching screen replays the
		// result.
		Assert.Equal(Matching1v1Model.MatchState.Replay, UIModelManager.Matching1v1.CurrMatchState);
		Assert.Empty(UnityHost.Errors);
	}

	// After login the lobby's queue shows the daily rank reward, then last season's end (its league and the other rank
	// lists), then the new season (its rank prizes from RankPrize), each when the one before is closed.
	[Fact]
	public void AfterLoginTheDailyRewardSeasonEndAndNewSeasonPopupsShowInTurn()
	{
		UIControllerManager ui = EnterLobby(AGSceneManager.SceneType.TitleScene, () =>
		{
			TodaysAttendanceTaken();
			NetworkSession.Instant.On_rs_confirm_daily_rank_reward(UiKitTests.Packet(new rs_confirm_daily_rank_reward
			{ result = 0, grade = 101, rank = 5, oldRank = 8, amount = 1500 }));
			NetworkSession.Instant.On_rs_rb_confirm_weekresult(UiKitTests.Packet(new rs_rb_confirm_weekresult
			{
				result = 0, rewardGroup = new List<int> { 2, 5 }, rewardType = new List<int> { 1, 1 },
				rewardValue = new List<int> { 3000, 7000 }, rewardInfo = new List<int> { 14, 3, 22, 0 }
			}));
		});
		UnityHost.RunFrames(20);                                             // the attendance check waits half a second
		DailyRewardPopupVP daily = ui.DailyRewardPopupVP;
		Assert.True(daily.gameObject.activeSelf);
		Assert.Equal("1500", daily.RankingPrize1Amount.text);
		Assert.Equal("5" + Localization.Get("11100025"), daily.CurrentRankLabel.text);
		Assert.False(ui.SeasonEndPopupVP.gameObject.activeSelf);

		daily.ExitButton.Tap();
		UnityHost.RunFrames(20);
		SeasonEndPopupVP end = ui.SeasonEndPopupVP;
		// A section's label is a named child of that section.
		Func<GameObject, string, string> text = (part, child) => part.transform.Find(child).GetComponent<UILabel>().text;
		Assert.True(end.gameObject.activeSelf);
		Assert.Equal("3" + Localization.Get("11100025"), text(end.LastWeekRank, "RankingLabel"));
		Assert.Equal("X 3000", text(end.LastWeekRankPrize, "PrizeAmount"));
		Assert.Equal("X 7000", text(end.FirstNewLeaguePrize, "PrizeAmount"));
		Assert.Equal(Localization.Get("11100026"), end.NewLeagueInfoLabel.text);   // promoted
		end.FriendButton.Tap();                                          // no friend rank last week
		Assert.True(end.OtherLeague.activeSelf);
		Assert.True(end.NoRecordLabel.activeSelf);
		Assert.False(ui.SeasonNewPopupVP.gameObject.activeSelf);

		end.ExitButton.Tap();
		UnityHost.RunFrames(20);
		SeasonNewPopupVP season = ui.SeasonNewPopupVP;
		Assert.False(end.gameObject.activeSelf);
		Assert.True(season.gameObject.activeSelf);
		// The new season's first rank prize is 10000 gold.
		Assert.Equal("10000", season.RankingPrize1.text);
		Assert.Equal("gold", season.RankingPrize1Type.spriteName);
		season.ExitButton.Tap();
		UnityHost.RunFrames(20);
		Assert.False(season.gameObject.activeSelf);
		Assert.Empty(UnityHost.Errors);
	}

	// A new player with the tutorial's materials comes from the title: after the login queue's attendance check the
	// lobby guide starts (Tutorial_Table): the NPC's lines, then an arrow on the single mission button, lifted onto the
	// tutorial layer; tapping it puts it back, and the next step (0.3 s on) enters the first mission stage (the
	// game scene loads it); the guide goes on into the match (the table's last step, Custom), whose lessons run in
	// turn: turn the cue, hold a fine control button, the cue button, a touch on the spin ball, the power bar's pull;
	// the shot ends them, and the guide's end goes to the server (rq_set_event tutorial_complete).
	[Fact]
	public void FirstLoginRunsTheLobbyGuideAndReportsItsEnd()
	{
		GameServerStandIn.GameServer server = null;                    // it answers the keep-alive and the mission's steps
		// The flag is static and set below, so the finally block restores it for the tests that
		// follow.
		bool cleared = TutorialManager.IsTutorialClear;                 // process-wide: given back at the end
		try
		{
			UIControllerManager ui = EnterLobby(AGSceneManager.SceneType.TitleScene, () =>
			{
				BallMathConverter.Initialize();                            // the rest of GlobalInstance's start
				// The scripted server answers each keep-alive and the mission step request.
				server = InGameJobTests.ConnectedServer("{ \"rq_alive\": [ { \"rs_alive\": { } } ], \"rq_step_mission_stage\": [ { \"rs_step_mission_stage\": "
					+ "{ \"groupid\": 1, \"stageid\": 1, \"stepid\": 1, \"tryremains\": 3, \"result\": 1 } } ] }");
				// Set before the lobby starts, since that start decides whether the guide runs.
				TutorialManager.IsTutorialClear = false;
				InGameJobTests.MyCue();                                    // the basic cue the login gives
				TodaysAttendanceTaken();
				NetworkSession.Instant.On_rs_material_load(UiKitTests.Packet(new rs_material_load
				{
					materialSerial = new List<long> { 1, 2 }, materialIndex = new List<int> { 2000, 2006 },
					materialAmount = new List<int> { 1, 1 }, createDate = new List<long> { 0, 0 }
				}));
			});
			// The guide waits for the login queue, so it is not running yet.
			Assert.False(TutorialManager.IsTutorialMode);
			UnityHost.RunFrames(20);                                           // the attendance check waits half a second
			Assert.True(TutorialManager.IsTutorialMode);
			Transform center = GameObject.Find("UI Root Tutorial(Clone)/GUICamera/CenterAnchor").transform;
			Transform npc = center.Find("MessageBoxNPC/Tweener");
			Assert.True(npc.gameObject.activeSelf);
			Assert.Equal(Localization.Get("23000002"), npc.Find("MessageLabel").GetComponent<UILabel>().text);

			npc.Find("AcceptButton").GetComponent<UIButtonX>().Tap();
			Assert.False(npc.gameObject.activeSelf);
			UnityHost.RunFrames(10);
			UIButtonX target = ui.MainLobbyVP.CenterLobbyVP.SingleMissionButton;
			// While it is the guide's target, the button sits under MovePoint on the tutorial
			// layer.
			Assert.Same(center.Find("MovePoint"), target.transform.parent);
			Assert.True(center.Find("Arrow").gameObject.activeSelf);
			Assert.Equal(Localization.Get("23000020"), center.Find("Arrow/TouchMeBox/Label").GetComponent<UILabel>().text);

			target.Tap();
			// Tapping it puts the button back under its lobby parent.
			Assert.Same(ui.MainLobbyVP.CenterLobbyVP.transform, target.transform.parent);
			Assert.True(UnityHost.RunUntil(() => ScriptSingleton<AGSceneManager>.Instant.CurrScene == AGSceneManager.SceneType.GameScene, 30, 0.02f));
			Assert.Equal(LordeTec.MatchType.MissionStage, GlobalGameData.Instant.matchType);
			Assert.Same(TableUtil.missionStageTable(CushionStageMenuModel.CAROM, 1), GlobalGameData.Instant.missionStageInfo);
			Assert.True(TutorialManager.IsTutorialMode);
			Cushion3Match match = Cushion3Match.Instant;
			Assert.True(UnityHost.RunUntil(() => match.GetMatchState() == MatchState.ShotWait, 3000, 0.02f));
			// Frames let the first lesson come up before the drag.
			UnityHost.RunFrames(60, 0.02f);
			Assert.Equal(MatchTutorialStep.CueRotate, MatchHelper.GetTutorialStep());

			// turn the cue: a drag round the cue ball
			InGameJobTests.DragRoundTheCueBall();
			Assert.Equal(MatchTutorialStep.CueFineControl, MatchHelper.GetTutorialStep());

			// hold a fine control button a while
			UnityHost.RunFrames(30, 0.02f);
			GameObject right = InGameFineControlUI.Instant.objRightBtn;
			UICamera.Notify(right, "OnPress", true);
			UnityHost.RunFrames(80, 0.02f);
			UICamera.Notify(right, "OnPress", false);
			Assert.Equal(MatchTutorialStep.Spin, MatchHelper.GetTutorialStep());

			// the cue button opens the spin ball; a touch on it sets the spin
			InGameUI.Instant.objCueButton.GetComponent<UIButton>().Tap();
			Assert.Equal(MatchTutorialStep.SpinControl, MatchHelper.GetTutorialStep());
			GameObject spinBall = BallSpinUI.Instant.objBallImage;
			// The touch point is 60 units above the spin ball's centre, turned into screen space
			// by the UI camera; it is set before the release because the handler reads it from
			// there.
			UICamera.lastEventPosition = BPUIHelper.GetUICamera().WorldToScreenPoint(spinBall.transform.TransformPoint(new Vector3(0, 60, 0)));
			UICamera.Notify(spinBall, "OnPress", false);
			Assert.Equal(MatchTutorialStep.Power, MatchHelper.GetTutorialStep());

			// the power bar's pull shoots; the lessons end with the shot, and so does the guide
			UnityHost.RunFrames(30, 0.02f);
			InGameJobTests.PullPowerBar(150);
			Assert.Equal(MatchTutorialStep.EndPopup, MatchHelper.GetTutorialStep());
			Assert.True(UnityHost.RunUntil(() => TutorialManager.IsTutorialClear, 3000, 0.02f));
			// The server records requests on its own thread, so Received is read under its lock
			// and waited on in real time.
			Assert.True(SpinWait.SpinUntil(() => { lock (server.Received) return server.Received.Contains("rq_set_event"); }, 3000));
			lock (server.Received)
				Assert.Equal((int)On_rq_set_event_code.tutorial_complete, server.Requests.OfType<rq_set_event>().Last().eventId);
			Assert.True(TutorialManager.IsTutorialClear);
			Assert.False(TutorialManager.IsTutorialMode);
			// One more frame, since a destroyed object is only gone after the frame ends.
			UnityHost.RunFrames(1);
			Assert.Null(GameObject.Find("UI Root Tutorial(Clone)"));
			Assert.Empty(UnityHost.Errors);
		}
		finally
		{
			TutorialManager.IsTutorialClear = cleared;
			InGameJobTests.Leave(server);                                     // the game scene unloads before the singletons
		}
	}

	// My profile's nickname change opens the nickname popup showing my name; the typed name goes to the server after the
	// price box; a taken name gets the code's message and the popup stays, an accepted one shows on my profile and closes it.
	// The picture change leaves the profile for the trophy shop's avatar tab.
	[Fact]
	public void ProfileChangesTheNicknameAsTypedAndThePictureChangeOpensTheAvatarShop()
	{
		UIControllerManager ui = EnterLobby(AGSceneManager.SceneType.GameScene, () =>
		{
			// The profile reads one win and play count per list entry, so three entries each are
			// given.
			NetData.Instant.AccountProfile.account.winCnt = new List<int> { 0, 0, 0 };   // the login's records
			NetData.Instant.AccountProfile.account.playCnt = new List<int> { 0, 0, 0 };
		});
		BinaryReader sent = Connect();
		MyProfileVP mine = ui.MyProfileVP;
		ui.MainLobbyVP.CenterLobbyVP.ProfileButton.Tap();
		Assert.True(UnityHost.RunUntil(() => mine.gameObject.activeSelf, 60));
		NicknameRegisterPopupVP popup = ui.NicknameRegisterPopupVP;
		mine.transform.Find("NicknameChangeButton").GetComponent<UIButtonX>().Tap();
		Assert.True(UnityHost.RunUntil(() => popup.gameObject.activeSelf, 60));
		Assert.Equal("Me", popup.NicknameLabel.text);
		// Typing waits until the popup has finished moving in.
		Assert.True(UnityHost.RunUntil(() => !popup.PositionAnimation.enabled, 30));   // the popup has moved in

		Func<string, rq_create_nickname> change = name =>
		{
			popup.NicknameInput.value = name;
			popup.NicknameRegisterButton.Tap();
			// The newest box is the last one found.
			GenericPopup box = GlobalUIRoot.Instant.objCenterAnchor.GetComponentsInChildren<GenericPopup>().Last();
			Assert.Equal(string.Format(Localization.Get("22044100"), 10), box.PopupText.text);   // Shop 110003's price
			box.AcceptButton.Tap();
			return Sent<rq_create_nickname>(sent);
		};
		// The name goes to the server with its surrounding spaces trimmed.
		Assert.Equal("Taken", change(" Taken ").nickName);
		// Result 3 shows its message, leaves the popup open and keeps the old name.
		NetworkSession.Instant.On_rs_create_nickname(UiKitTests.Packet(new rs_create_nickname { result = 3 }));
		Assert.Equal(Localization.Get("22000126"), EventJobTests.Toast());
		Assert.True(popup.gameObject.activeSelf);
		Assert.Equal("Me", mine.MyName.text);

		Assert.Equal("Cue Master", change("Cue Master").nickName);
		// Result 1 puts the new name on the profile, and the popup closes afterwards.
		NetworkSession.Instant.On_rs_create_nickname(UiKitTests.Packet(new rs_create_nickname { result = 1, nickName = "Cue Master" }));
		Assert.Equal(Localization.Get("22000125"), EventJobTests.Toast());
		Assert.Equal("Cue Master", mine.MyName.text);
		Assert.True(UnityHost.RunUntil(() => !popup.gameObject.activeSelf, 60));

		mine.transform.Find("PictureChangeButton").GetComponent<UIButtonX>().Tap();
		Assert.True(UnityHost.RunUntil(() => ui.PvPShopMenuVP.gameObject.activeSelf, 60));
		Assert.False(mine.gameObject.activeSelf);
		Assert.True(ui.PvPShopMenuVP.Tap_Avatar.value);
		Assert.Empty(UnityHost.Errors);
	}

	// With the arena closed (the server's arena info has no open round), the arena shows its closed page with the
	// arena room's entry fee and prize (GameTable room 4000).
	[Fact]
	public void ClosedArenaShowsItsRoomsFeeAndPrize()
	{
		UIControllerManager ui = EnterLobby();
		ArenaBattleMenuVP arena = ui.ArenaMenuVP;
		ui.MainLobbyVP.CenterLobbyVP.ArenaButton.Tap();
		Assert.True(UnityHost.RunUntil(() => arena.gameObject.activeSelf, 60));
		// The arena info arrives after the arena page is open, as it would from the server.
		NetworkSession.Instant.On_rs_arena_info(UiKitTests.Packet(new rs_arena_info
		{
			arenaWinCount = new List<int> { 0, 0, 0 }, arenaPlayCount = new List<int> { 0, 0, 0 }, arenaPoint = new List<int> { 0, 0, 0 },
			arenaIndex = 1, stageIndex = 4000
		}));
		Assert.Equal(ArenaStatus.Closed, arena.currStatus);
		Assert.True(arena.objBattleInfoRoot.activeSelf);
		// The arena room's entry fee.
		Assert.Equal("1000", arena.uiEntryFee.text);
		Assert.Equal(TableUtil.gameTable(4000).game_RoomPrizeGold.ToString(), arena.uiPrize.text);
		Assert.Empty(UnityHost.Errors);
	}

	// The lobby's Google Play button signs in first: the stand-in never signs in, so the tap reaches its Login and the
	// inner menu (achievements, leaderboards) stays closed.
	[Fact]
	public void GoogleButtonAsksForTheSignInAndTheInnerMenuStaysClosed()
	{
		UIControllerManager ui = EnterLobby();
		var log = new StringWriter();
		UnityHost.Log = log;
		Transform google = ui.MainLobbyVP.transform.Find("GuiGoogle");
		google.Find("Button_GoogleLogin").GetComponent<UIButton>().Tap();
		Assert.Contains("[GooglePlay] Google Play Games service is not available", log.ToString());
		// A zero x scale means the inner menu is hidden; it is checked again after ten frames so a
		// later opening would also fail.
		Assert.Equal(0f, google.Find("Object_InnerButton").localScale.x);
		UnityHost.RunFrames(10);
		Assert.Equal(0f, google.Find("Object_InnerButton").localScale.x);
		Assert.Empty(UnityHost.Errors);
	}

	// The Google Play stand-in never signs in: a registered achievement whose level is reached is marked done, but
	// nothing is reported to the service.
	[Fact]
	public void AchievementsAreNotReportedWithoutAGooglePlaySignIn()
	{
		// This test does not enter the lobby, so it resets the world and sets its own data folder.
		TestWorld.Reset();
		UnityHost.DataRoot = Path.Combine(Path.GetTempPath(), "billiards-tests-" + Guid.NewGuid().ToString("N"));
		UnityHost.Log = null;
		MonoSingleton<GooglePlay>.Instant.Initialize();
		AchievementManager achievements = ScriptSingleton<AchievementManager>.Instant;
		var level10 = new GooglePlayData(false, new AchievementStruct(1, 10, 0, 0, "achievement_level_10", 0));
		achievements.RegisterAchievement(level10);

		// Level 9 is below the achievement's level and leaves it open; level 10 completes it, yet
		// SendAchievement still returns false because nothing is reported.
		Assert.False(achievements.SendAchievement(AchievementData.DataTypes.LevelUp, 9));
		Assert.False(level10.IsCompleted);
		Assert.False(achievements.SendAchievement(AchievementData.DataTypes.LevelUp, 10));
		Assert.True(level10.IsCompleted);
	}
}
