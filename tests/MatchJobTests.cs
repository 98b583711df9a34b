using System;
using System.Collections.Generic;
using System.Linq;
using LordeTec;
using UnityEngine;
using Xunit;

// Matchmaking jobs: from the lobby the program builds (start/LobbyScene.view through Start.Scenes), the player
// taps a mode, a room card, the matching screen's and the notifications' buttons; the server stand-in answers.
public class MatchJobTests : IDisposable
{
	/// <summary>
	/// Set inside EnterLobby's callback. Every test here calls EnterLobby first, so Dispose always
	/// has a server to stop.
	/// </summary>
	GameServerStandIn.GameServer server;

	public void Dispose()
	{
		server.Stop();
		// The port is cleared so a later session does not aim at this test's stopped server.
		Environment.SetEnvironmentVariable("BILLIARDS_SERVER_PORT", null);
		TestWorld.Reset();
	}

	// The lobby entered by the logged-in player, its session connected to the server stand-in answering from the script.
	UIControllerManager EnterLobby(string script, long coins, long[] cue = null)
	{
		UIControllerManager ui = TestWorld.EnterLobby(() =>
		{
			server = new GameServerStandIn.GameServer(script, System.IO.Path.Combine(UiKitTests.Src(), "Assets", "[Main]"), null);
			server.Start(0, 0);
			Environment.SetEnvironmentVariable("BILLIARDS_SERVER_IP", "127.0.0.1");
			// Read back from the started server rather than fixed. The variables must be set
			// before Connect, which takes the address from them.
			Environment.SetEnvironmentVariable("BILLIARDS_SERVER_PORT", server.Port.ToString());
			NetworkSession.Instant.Connect();
			// The gold and cues are written only once the session is up. The connection is waited
			// for first.
			Assert.True(EventJobTests.Wait(() => NetworkSession.Instant.isConnected()));
			NetData.Instant.AccountProfile.money.Coin = coins;
			NetData.Instant.AccountProfile.account.equippedCueSerial = 5001;   // the login's cue list and the equipped cue
			// The default list begins with the equipped serial 5001. A test passes its own list to
			// hold another cue; the card-mode test uses this for its legend cue.
			ItemJobTests.LoadCues(cue ?? new long[] { 5001, 1001, 1, 1 });
			EventJobTests.CheckAttendance(0, 0);
		});
		// The lobby gets frames to build. Errors raised while entering fail here, not inside a
		// later test step.
		UnityHost.RunFrames(30);
		Assert.True(UnityHost.Errors.Count == 0, string.Join("\n", UnityHost.Errors));
		return ui;
	}

	// The room card the room list made for that room of the table.
	static RoomMenuNormalVP Room(RSScrollMenuVP list, int index)
	{
		// Cards are named after their room index. Transform.Find gives null for a missing index,
		// so GetComponent then throws.
		return list.UIGridTransform.Find(index.ToString()).GetComponent<RoomMenuNormalVP>();
	}

	bool Got(string request)
	{
		// Every read of Received here takes the lock on the list itself.
		lock (server.Received)
			return server.Received.Contains(request);
	}

	/// <summary>
	/// stageIndex and userCount pair by position. For example, 2102 (fifth) counts 22 players and
	/// 2192 (tenth) counts 27.
	/// </summary>
	internal const string RoomsScript = @"
		""rq_stage_list"": [ { ""rs_stage_list"": { ""stageIndex"": [ 1101, 1102, 1103, 1201, 2101, 2102, 2103, 2120, 2191, 2192, 2201 ],
			""userCount"": [ 11, 12, 14, 13, 21, 22, 23, 26, 24, 27, 25 ] } } ]";

	// The server's answer to a 1:1 registration: the fee taken, a match found with "Rival" in the given room.
	static string Registered(string request, int room)
	{
		// The answers go out in this order: registration accepted, fee taken, match found, then
		// the rival's info. The rival's grade 102 shows as the "level_2" sprite.
		return @"""" + request + @""": [ { ""rs_pvp_register"": { ""result"": 1 } }, { ""rs_pvp_entry_fee"": { ""havingMoney"": 10000, ""entryFee"": 500 } },
			{ ""rs_pvp_matched"": { } }, { ""rs_pvp_match_info"": { ""stageIndex"": " + room + @", ""userSerial"": 2002, ""nickname"": ""Rival"", ""grade"": 102,
				""lv"": 3, ""cueIndex"": 1001, ""cueGrade"": 1, ""cueLevel"": 1, ""cueAdvStat"": [ 1, 1, 1, 1 ] } } ]";
	}

	// Taps a mode button of the main lobby and waits for its room list.
	RSScrollMenuVP OpenRooms(UIControllerManager ui, UIButtonX mode, RSScrollMenuVP list)
	{
		mode.Tap();
		// Waits for the stage event list as well, so race events are known before a test taps a
		// room.
		Assert.True(EventJobTests.Wait(() => list.gameObject.activeInHierarchy && Got("rq_stage_event_list")));
		return list;
	}

	// With the UI kit's matching screen: the 3-cushion button opens the room list with the players the server
	// counts (2101 shows locked: more than three rooms below the dearest one the gold pays); tapping room 2102 registers
	// for it and opens the matching screen with my card; the server's match brings the opponent's card, the client says
	// it is ready, and once the entry and found-match clips have played (their animation events) the game scene loads.
	[Fact]
	public void ThreeCushionRoomIsRegisteredMatchedAndLeadsIntoTheGame()
	{
		UIControllerManager ui = EnterLobby("{" + RoomsScript + ", " + Registered("rq_pvp_register", 2102) + " }", 2500);
		RSScrollMenuVP rooms = OpenRooms(ui, ui.MainLobbyVP.CenterLobbyVP.Match3Cushion1V1Button, ui.RoomSelectionMenuVP.Select3Cushion1V1VP);
		RoomMenuNormalVP room = Room(rooms, 2102);
		Assert.True(EventJobTests.Wait(() => room.OnlinePlayersLabel.text == "22"));
		Assert.True(Room(rooms, 2101).LockRoomGO.activeSelf);

		room.FrontFaceButton.Tap();
		Assert.True(EventJobTests.Wait(() => Got("rq_pvp_register")));
		Assert.Equal(LordeTec.MatchType.OneVSOne, GlobalGameData.Instant.matchType);
		Assert.Equal(GameMode.Mode3Cushion, GlobalGameData.Instant.gameMode);
		Assert.True(ui.Matching1V1VP.gameObject.activeSelf);
		Assert.Equal("Me", ui.MyMatchCardVP.NameLabel.text);
		Assert.Equal("level_1", ui.MyMatchCardVP.GradeSprite.spriteName);
		Assert.True(EventJobTests.Wait(() => Got("rq_pvp_ready")));
		Assert.Equal("3,800", NetData.Instant.MatchPrizeMoney);   // room 2102's prize
		// Only the registration has happened at this point. The scene waits for the clips'
		// animation events.
		Assert.Equal(AGSceneManager.SceneType.LobbyScene, ScriptSingleton<AGSceneManager>.Instant.CurrScene);   // the entry clip still plays

		Assert.True(EventJobTests.Wait(() => ui.OpponentMatchCardVP.IsMoveIn));
		Assert.Equal("Rival", ui.OpponentMatchCardVP.NameLabel.text);
		Assert.Equal("level_2", ui.OpponentMatchCardVP.GradeSprite.spriteName);
		// Once the opponent's card has moved in, the match timer is hidden.
		Assert.False(ui.Matching1V1VP.MatchTimerLabel.gameObject.activeSelf);
		Assert.Empty(UnityHost.Errors);
		Assert.True(EventJobTests.Wait(() => ScriptSingleton<AGSceneManager>.Instant.CurrScene == AGSceneManager.SceneType.GameScene));
	}

	// A room whose fee the player can't pay shows the code's "not enough gold" box and registers nothing; the 4-ball
	// room of the 3-cushion list registers as a 4-ball match; leaving the matching screen cancels the registration.
	[Fact]
	public void RoomBeyondTheGoldIsRefusedAndAFourBallRoomRegistersUntilLeft()
	{
		UIControllerManager ui = EnterLobby("{" + RoomsScript + @", ""rq_pvp_register"": [ { ""rs_pvp_register"": { ""result"": 1 } } ] }", 2500);
		RSScrollMenuVP rooms = OpenRooms(ui, ui.MainLobbyVP.CenterLobbyVP.Match3Cushion1V1Button, ui.RoomSelectionMenuVP.Select3Cushion1V1VP);
		// The list was opened with 2500 gold. The gold is lowered only now, so the tap itself
		// meets the fee check with 1500.
		NetData.Instant.AccountProfile.money.Coin = 1500;
		Room(rooms, 2102).FrontFaceButton.Tap();
		// With true, inactive children are searched too, so the box is found whatever its own
		// active state.
		GenericPopup box = GlobalUIRoot.Instant.objCenterAnchor.GetComponentInChildren<GenericPopup>(true);
		Assert.Equal(Localization.Get("22000160"), box.PopupText.text);
		box.DeclineButton.Tap();
		UnityHost.RunFrames(15);
		Assert.False(ui.Matching1V1VP.gameObject.activeSelf);

		// Gold goes back to 2500 so room 2103's fee can be paid.
		NetData.Instant.AccountProfile.money.Coin = 2500;
		Room(rooms, 2103).FrontFaceButton.Tap();
		Assert.True(EventJobTests.Wait(() => Got("rq_pvp_register")));
		Assert.Equal(GameMode.Mode4Ball, GlobalGameData.Instant.gameMode);
		Assert.True(ui.Matching1V1VP.gameObject.activeSelf);
		UnityHost.RunFrames(15);
		ui.Matching1V1VP.ExitButton.Tap();
		Assert.True(EventJobTests.Wait(() => Got("rq_pvp_unregister")));
		Assert.True(EventJobTests.Wait(() => !ui.Matching1V1VP.gameObject.activeSelf));
		Assert.Empty(UnityHost.Errors);
	}

	// The 8-ball button's list registers room 1101 as an 8-ball match, which the server's match leads into the game.
	[Fact]
	public void EightBallRoomIsRegisteredAndMatchedIntoTheGame()
	{
		// 1500 gold is enough for room 1101.
		UIControllerManager ui = EnterLobby("{" + RoomsScript + ", " + Registered("rq_pvp_register", 1101) + " }", 1500);
		RSScrollMenuVP rooms = OpenRooms(ui, ui.MainLobbyVP.CenterLobbyVP.Match8Ball1V1Button, ui.RoomSelectionMenuVP.Select8Ball1V1VP);
		Assert.All(rooms.GetComponentsInChildren<RoomMenuNormalVP>(), r => Assert.Matches("^11[0-9][0-9]$", r.name));   // rooms only, no template card
		Room(rooms, 1101).FrontFaceButton.Tap();
		Assert.True(EventJobTests.Wait(() => Got("rq_pvp_register")));
		Assert.Equal(GameMode.Mode8Ball, GlobalGameData.Instant.gameMode);
		Assert.True(EventJobTests.Wait(() => Got("rq_pvp_ready")));
		Assert.True(EventJobTests.Wait(() => ScriptSingleton<AGSceneManager>.Instant.CurrScene == AGSceneManager.SceneType.GameScene));
		Assert.Equal(1101, GlobalGameData.Instant.CurrentRoomIndex);
	}

	// The room cards read their rules: the front the mode's rule, with "노 라인" and its mark only where no guide
	// line is shown; the info button turns a card to its back: the mode's rules title, how one wins and loses, and the
	// fouls under their title. The room info shows the match time in minutes (300 s).
	[Fact]
	public void RoomCardsReadTheirRulesFrontAndBackAndTheRoomInfoItsTime()
	{
		UIControllerManager ui = EnterLobby("{" + RoomsScript + " }", 2500);
		RSScrollMenuVP rooms = OpenRooms(ui, ui.MainLobbyVP.CenterLobbyVP.Match3Cushion1V1Button, ui.RoomSelectionMenuVP.Select3Cushion1V1VP);
		RoomMenuNormalVP beginner = Room(rooms, 2101), club = Room(rooms, 2102);
		Assert.Equal("3쿠션", beginner.InfoLabel.text);
		Assert.False(beginner.NoGuideLine.activeSelf);
		Assert.Equal("3쿠션/노 라인", club.InfoLabel.text);
		Assert.True(club.NoGuideLine.activeSelf);
		Assert.Equal("4구/노 라인", Room(rooms, 2103).InfoLabel.text);
		Assert.Equal("5 분", GameInfoUI.Instant.TimeLabel.text);

		Assert.False(club.RuleTitleLabel.gameObject.activeInHierarchy);
		club.InfoButton.Tap();
		// The card turns over within 60 frames. Front and back are never shown together.
		Assert.True(UnityHost.RunUntil(() => club.RuleTitleLabel.gameObject.activeInHierarchy && !club.InfoLabel.gameObject.activeInHierarchy, 60));
		Assert.Equal("3쿠션 룰", club.RuleTitleLabel.text);
		Assert.StartsWith("수구가 두 목적구를 모두 맞히기 전에 쿠션에 세 번 이상 닿으면 1점.", club.RuleWinInfo.text);
		Assert.StartsWith("상대가 먼저 목표 점수에 도달하거나", club.RuleLoseInfo.text);
		Assert.True(club.RuleFoulTitleLabel.activeInHierarchy);
		Assert.StartsWith("공이 테이블 밖으로 나가거나", club.RuleFoulInfo.text);
		Assert.Empty(UnityHost.Errors);
	}

	// Geo-match: room 2192 matches by area: tapping its card registers with rq_pvp_register_geomatch (not the plain
	// registration), whatever the gold, and opens the matching screen. With the 10000 gold the server's user info gives,
	// 2192 is the dearest room it pays: the two lowest rooms, more than three below it, show locked.
	[Fact]
	public void GeoMatchRoomRegistersByArea()
	{
		// The 0 coins set on entry are replaced by the 10000 that rs_user_update brings.
		UIControllerManager ui = EnterLobby("{" + RoomsScript + @", ""rq_user_info"": [ { ""rs_user_update"": { ""coin"": 10000, ""lv"": 1, ""grade"": 101 } } ] }", 0);
		RSScrollMenuVP rooms = OpenRooms(ui, ui.MainLobbyVP.CenterLobbyVP.Match3Cushion1V1Button, ui.RoomSelectionMenuVP.Select3Cushion1V1VP);
		RoomMenuNormalVP room = Room(rooms, 2192);
		Assert.True(EventJobTests.Wait(() => room.OnlinePlayersLabel.text == "27"));
		// In list order 2101, 2102, 2103, 2120, 2191, 2192, room 2101 is five below 2192 and room
		// 2102 is four below, so both are locked. Room 2103 is only three below, so it stays open.
		Assert.Equal(new[] { true, true, false }, new[] { 2101, 2102, 2103 }.Select(i => Room(rooms, i).LockRoomGO.activeSelf));
		room.FrontFaceButton.Tap();
		Assert.True(EventJobTests.Wait(() => Got("rq_pvp_register_geomatch")));
		Assert.False(Got("rq_pvp_register"));
		Assert.True(GlobalGameData.Instant.isGeoMatch);
		Assert.True(ui.Matching1V1VP.gameObject.activeSelf);
		Assert.Empty(UnityHost.Errors);
	}

	// In the lobby: with a legend cue whose owner's-mark slot is empty, room 2191's card opens the card-mode preparation
	// instead of registering; its closed second option slot asks for the price of opening it, and the characters button
	// leaves the room list for the character menu.
	[Fact]
	public void CardModeRoomWithALegendCueOpensItsPreparation()
	{
		// 100000 gold keeps the fee out of the way, so the tap goes on to the cue check.
		UIControllerManager ui = EnterLobby("{" + RoomsScript + " }", 100000, new long[] { 5001, 1122, 6, 1, 2, 1, 0 });
		RSScrollMenuVP rooms = OpenRooms(ui, ui.MainLobbyVP.CenterLobbyVP.Match3Cushion1V1Button, ui.RoomSelectionMenuVP.Select3Cushion1V1VP);
		Room(rooms, 2191).FrontFaceButton.Tap();
		PrepareCardmodePopupVP prepare = ui.PrepareCardmodeVP;
		Assert.True(EventJobTests.Wait(() => prepare.gameObject.activeInHierarchy));
		Assert.False(Got("rq_pvp_register"));
		Assert.Equal("골드 획득량 10% 증가", prepare.SetEffectNotice.text);   // the legend cue's set effect (SetEffect 1)
		Transform slot = prepare.OptionGrid.transform.Find("Option_2");
		Assert.True(slot.Find("NeedPurchase").gameObject.activeSelf);

		slot.GetComponent<UIButton>().Tap();
		GenericPopup box = GlobalUIRoot.Instant.objCenterAnchor.GetComponentInChildren<GenericPopup>(true);
		// The message is text 22090017 with shop row 112001's payment cost put into it.
		Assert.Equal(string.Format(Localization.Get("22090017"), TableUtil.shopTable(112001).shop_PaymentCost), box.PopupText.text);
		box.DeclineButton.Tap();
		UnityHost.RunFrames(15);
		prepare.transform.Find("CharButton").GetComponent<UIButton>().Tap();
		Assert.True(EventJobTests.Wait(() => ui.MyCharacterVP.gameObject.activeInHierarchy));
		Assert.Empty(UnityHost.Errors);
	}

	// In the lobby: room 2191's info button opens the card-mode info: the mission cards (BPConfig's list) with their
	// combos on the first tab; the second tab shows its page in place of the cards; the close button closes it.
	[Fact]
	public void CardModeRoomInfoShowsTheMissionCardsAndSwitchesTabs()
	{
		UIControllerManager ui = EnterLobby("{" + RoomsScript + " }", 2500);
		RSScrollMenuVP rooms = OpenRooms(ui, ui.MainLobbyVP.CenterLobbyVP.Match3Cushion1V1Button, ui.RoomSelectionMenuVP.Select3Cushion1V1VP);
		Room(rooms, 2191).InfoButton.Tap();
		CardModeInfoPopupVP info = ui.CardModeInfoVP;
		Assert.True(EventJobTests.Wait(() => info.gameObject.activeInHierarchy));
		// The order follows the grid's children.
		Assert.Equal(new[] { "card_clover_1", "card_clover_2", "card_heart_3" },
			info.MissionCardGrid.GetComponentsInChildren<UISprite>().Select(s => s.spriteName));
		Assert.Equal(new[] { "1 콤보", "1 콤보", "1 콤보" }, info.MissionCardGrid.GetComponentsInChildren<UILabel>().Select(l => l.text));
		Assert.False(info.Content[1].gameObject.activeSelf);

		// Frames pass before the tab is tapped.
		UnityHost.RunFrames(15);
		info.ToggleTap[1].GetComponent<UIToggle>().Tap();
		Assert.True(info.Content[1].gameObject.activeSelf);
		Assert.False(info.MissionCardGrid.gameObject.activeInHierarchy);
		info.ExitButton.Tap();
		// Closing takes frames. Up to 300 are allowed.
		Assert.True(UnityHost.RunUntil(() => !info.gameObject.activeSelf, 300));
		Assert.Empty(UnityHost.Errors);
	}

	// Two friends' invitations pop up with their rooms' prizes; declining one answers that friend, accepting the other
	// answers it and opens the matching screen for its room.
	[Fact]
	public void FriendInvitationIsDeclinedOrAcceptedByItsNotificationButtons()
	{
		// No script answers here. The invitation is fed straight to the session's handler.
		UIControllerManager ui = EnterLobby("{ }", 1500);
		// The three lists pair by position: Rival invites to 2101 and Pal invites to 1101. Each
		// pair makes one notification, in that order.
		NetworkSession.Instant.On_rs_pvp_invited(UiKitTests.Packet(new rs_pvp_invited
			{ userSerial = new List<long> { 2002, 2003 }, nickname = new List<string> { "Rival", "Pal" }, battleStage = new List<int> { 2101, 1101 } }));
		List<GameObject> notes = FriendPopupMenu.Instant.ActivePopups.ToList();
		Assert.Equal(2, notes.Count);
		// Nickname, a space, then text 12000300.
		Assert.Equal("Rival " + Localization.Get("12000300"), notes[0].transform.Find("UsernameLabel").GetComponent<UILabel>().text);
		Assert.Equal(Localization.Get("10300007") + " " + GeneralUtils.MoneyLimitParse(TableUtil.gameTable(2101).game_RoomPrizeGold),
			notes[0].transform.Find("PrizeMoneyLabel").GetComponent<UILabel>().text);

		notes[0].transform.Find("DeclineButton").GetComponent<UIButton>().Tap();
		// Declining answers the friend with rq_pvp_accept too, and the matching screen stays
		// closed.
		Assert.True(EventJobTests.Wait(() => Got("rq_pvp_accept")));
		Assert.False(ui.Matching1V1VP.gameObject.activeSelf);

		notes[1].transform.Find("AcceptButton").GetComponent<UIButton>().Tap();
		// Both answers go out as rq_pvp_accept, so the accept is the second one received.
		Assert.True(EventJobTests.Wait(() => server.Received.Count(r => r == "rq_pvp_accept") == 2));
		// Pal's room 1101 is an 8-ball room.
		Assert.Equal(1101, GlobalGameData.Instant.CurrentRoomIndex);
		Assert.Equal(GameMode.Mode8Ball, GlobalGameData.Instant.gameMode);
		Assert.True(ui.Matching1V1VP.gameObject.activeSelf);
		Assert.Empty(UnityHost.Errors);
	}

	// From the game friends' list the challenge button opens the friend room choice; tapping room 2101 invites the
	// friend (rq_pvp_invite), and the server's answer that the friend declined shows as a result notification.
	[Fact]
	public void FriendIsChallengedToARoomAndTheAnswerIsShown()
	{
		// The friend list arrays pair by position: one friend, 2002 "Kim". rs_friend_list_end ends
		// the list.
		UIControllerManager ui = EnterLobby(@"{
			""rq_friend_list"": [ { ""rs_friend_list"": { ""userSerial"": [ 2002 ], ""nickName"": [ ""Kim"" ], ""profile"": [ """" ], ""location"": [ 0 ],
				""grade"": [ 101 ], ""lv"": [ 1 ], ""score"": [ 300 ], ""lastBattleTime"": [ 0 ], ""profileBorder"": [ 0 ], ""avatar"": [ 0 ] } },
				{ ""rs_friend_list_end"": { } } ],
			""rq_pvp_invite"": [ { ""rs_pvp_invite"": { ""partnerSerial"": 2002, ""result"": 2 } } ] }", 1500);
		ui.MainLobbyVP.CenterLobbyVP.FriendMenuButton.Tap();
		Assert.True(EventJobTests.Wait(() => ui.FriendMenuVP.gameObject.activeSelf));
		ui.FriendMenuVP.GameFriendButton.Tap();
		Assert.True(EventJobTests.Wait(() => NetData.Instant.GameFriends.nickName.Count == 1));
		// The cards get frames to fill. The grid holds inactive cards too, so the first active one
		// is Kim's.
		UnityHost.RunFrames(2);
		ui.FriendMenuVP.GameFriendMenuVP.FriendCards().First(c => c.gameObject.activeSelf).ChallengeButton.Tap();
		Assert.True(EventJobTests.Wait(() => ui.FriendAreaSelectPopupVP.gameObject.activeSelf));

		ui.FriendAreaSelectPopupVP.Select3Cushion1V1FriendVP.UIGridTransform.Find("2101").GetComponent<RoomMenuFriendVP>().FrontFaceButton.Tap();
		Assert.True(EventJobTests.Wait(() => Got("rq_pvp_invite")));
		Assert.True(EventJobTests.Wait(() => FriendPopupMenu.Instant.ActivePopups.Count == 1));
		// Unlike the invitation note, the nickname is joined to text 22000416 with no space.
		Assert.Equal("Kim" + Localization.Get("22000416"), FriendPopupMenu.Instant.ActivePopups[0].transform.Find("UsernameLabel").GetComponent<UILabel>().text);
		Assert.Empty(UnityHost.Errors);
	}

	// During the server's race event the 3-cushion room 2102 holds the race 2201: tapping it registers for the race
	// (rq_pvp_register_b) and opens the race's waiting screen, which counts the players the server reports; leaving it
	// cancels the registration and goes back to the room list.
	[Fact]
	public void RaceRoomRegistersForTheRaceAndShowsItsWaitingScreenUntilLeft()
	{
		// The event puts race 2201 on stage 2102 under group 1. rq_pvp_register_b answers that 3
		// players are waiting.
		UIControllerManager ui = EnterLobby("{" + RoomsScript + @",
			""rq_stage_event_list"": [ { ""rs_stage_event_data"": { ""stageIndex"": [ 2102 ], ""eventIndex"": [ 2201 ], ""groupID"": [ 1 ], ""beginTime"": [ 0 ], ""endTime"": [ 0 ] } },
				{ ""rs_stage_event_group_data"": { ""id"": [ 1 ], ""eventType"": [ 1 ], ""maxCount"": [ 10 ], ""count"": [ 2 ], ""beginDate"": [ 0 ], ""endDate"": [ 0 ] } } ],
			""rq_pvp_register_b"": [ { ""rs_group_match_user_count"": { ""userCount"": 3 } } ] }", 1500);
		RSScrollMenuVP rooms = OpenRooms(ui, ui.MainLobbyVP.CenterLobbyVP.Match3Cushion1V1Button, ui.RoomSelectionMenuVP.Select3Cushion1V1VP);
		RoomMenuNormalVP room = Room(rooms, 2102);
		Assert.True(EventJobTests.Wait(() => room.RaceMode.activeSelf));

		room.FrontFaceButton.Tap();
		Assert.True(EventJobTests.Wait(() => Got("rq_pvp_register_b")));
		Assert.False(Got("rq_pvp_register"));
		Assert.Equal(LordeTec.MatchType.Race, GlobalGameData.Instant.matchType);
		MatchingRaceUI race = MatchingRaceUI.Instant;
		Assert.True(race.isActive);
		Assert.True(race.LoadingScreen.activeSelf);
		// With a count of 3, balls up to Ball3 show and Ball4 does not.
		Assert.True(EventJobTests.Wait(() => race.LoadingBalls.transform.Find("Ball3").gameObject.activeSelf));
		Assert.False(race.LoadingBalls.transform.Find("Ball4").gameObject.activeSelf);

		UnityHost.RunFrames(15);
		race.LoadingBackButton.Tap();
		Assert.True(EventJobTests.Wait(() => Got("rq_pvp_unregister")));
		UnityHost.RunFrames(15);
		Assert.False(race.isActive);
		Assert.False(race.LoadingScreen.activeSelf);
		Assert.True(rooms.gameObject.activeSelf);
		Assert.Empty(UnityHost.Errors);
	}
}
