using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GameServerStandIn;
using LordeTec;
using UnityEngine;
using Xunit;

// Social and mail jobs in the lobby the program builds (start/LobbyScene.view), done by the player's
// taps and typing: requests go to the game server stand-in and its answers come back through the session to the screens.
// No tap reaches the gift menu (ReferenceManager.ShowSendPostMenu): it opens through its public call, then acts by taps.
public class SocialJobTests : IDisposable
{
	GameServer server;
	/// <summary>
	/// The variables are read once, when the test class is built, so Dispose can put back whatever
	/// the process had before this test pointed them at its own server.
	/// </summary>
	readonly string oldIp = Environment.GetEnvironmentVariable("BILLIARDS_SERVER_IP");
	readonly string oldPort = Environment.GetEnvironmentVariable("BILLIARDS_SERVER_PORT");

	public void Dispose()
	{
		// The server is null when the lobby failed before its setup lambda ran.
		if (server != null)
			server.Stop();
		// The server is stopped before the world is reset.
		TestWorld.Reset();
		UnityHost.Realtime = false;
		Environment.SetEnvironmentVariable("BILLIARDS_SERVER_IP", oldIp);
		Environment.SetEnvironmentVariable("BILLIARDS_SERVER_PORT", oldPort);
	}

	// The lobby as start/ builds it (its menus and popups hidden), connected first to a server stand-in that answers
	// from the script (the lobby's start already sends requests).
	UIControllerManager Lobby(string script, Action login = null)
	{
		UIControllerManager ui = TestWorld.EnterLobby(() =>
		{
			if (login != null)
				login();
			// Whatever login does runs before the server exists, so any state it sets is in place
			// before the lobby's first requests go out.
			server = new GameServer(script, null, null);
			server.Start(0, 0);
			Environment.SetEnvironmentVariable("BILLIARDS_SERVER_IP", "127.0.0.1");
			Environment.SetEnvironmentVariable("BILLIARDS_SERVER_PORT", server.Port.ToString());
			UnityHost.Realtime = true;
			NetworkSession.Instant.Connect();
			Assert.True(Wait(() => NetworkSession.Instant.isConnected()));
		});
		// This catches errors from the lobby's start, before any test step runs.
		Assert.Empty(UnityHost.Errors);
		return ui;
	}

	// Real-time frames (the server answers on its own thread) until the condition holds, at most ten seconds.
	static bool Wait(Func<bool> condition)
	{
		// At 300 frames for ten seconds, the RunUntil calls with 600 below allow about twenty
		// seconds, for the trip into the game scene and back.
		return UnityHost.RunUntil(condition, 300);
	}

	int Requests(string name)
	{
		// Received is filled on the server's thread, so reads take its lock.
		lock (server.Received)
			return server.Received.Count(r => r == name);
	}

	static string Toast()
	{
		// The lookup includes inactive objects, and the last toast is the newest one. The method
		// returns null when no toast was ever made, and tests use that to prove that nothing was
		// shown.
		GenericToast toast = GlobalUIRoot.Instant.objCenterAnchor.GetComponentsInChildren<GenericToast>(true).LastOrDefault();
		return toast == null ? null : toast.PopupText.text;
	}

	static string[] Active<T>(IEnumerable<T> cards, Func<T, string> text) where T : Component
	{
		// Card lists are pools that can hold more cards than entries, so only the active cards
		// count.
		return cards.Where(c => c.gameObject.activeSelf).Select(text).ToArray();
	}

	const string FriendAnswers = @"
		""rq_friend_list"": [
			{ ""rs_friend_list"": { ""userSerial"": [2002, 2003], ""nickName"": [""Kim"", ""Lee""], ""profile"": ["""", """"],
				""location"": [0, 0], ""grade"": [101, 102], ""lv"": [1, 2], ""score"": [300, 400], ""lastBattleTime"": [0, 0],
				""profileBorder"": [0, 0], ""avatar"": [0, 0] } },
			{ ""rs_friend_list_end"": {} } ]";

	// The lobby's friend button, then the game-friends tab, with the server's list shown on the cards.
	static GameFriendCardVP[] OpenGameFriends(UIControllerManager ui)
	{
		FriendMenuVP menu = ui.FriendMenuVP;
		ui.MainLobbyVP.CenterLobbyVP.FriendMenuButton.Tap();
		menu.GameFriendButton.Tap();
		Assert.True(Wait(() => NetData.Instant.GameFriends.nickName.Count == 2));
		// The list arrives before the cards are filled, so two frames let the menu draw it.
		UnityHost.RunFrames(2);
		return menu.GameFriendMenuVP.FriendCards();
	}

	// The server's answers to a 1:1 room's registration and match in room 2101 against Rival (2002), which I (1001) win at
	// my first turn (as InGameJobTests' room match).
	const string WonMatch = @"
		""rq_alive"": [ { ""rs_alive"": { } } ],
		""rq_pvp_register"": [ { ""rs_pvp_register"": { ""result"": 1 } }, { ""rs_pvp_entry_fee"": { ""havingMoney"": 10000, ""entryFee"": 500 } },
			{ ""rs_pvp_matched"": { } }, { ""rs_pvp_match_info"": { ""stageIndex"": 2101, ""userSerial"": 2002, ""nickname"": ""Rival"", ""grade"": 102,
				""lv"": 3, ""cueIndex"": 1001, ""cueGrade"": 1, ""cueLevel"": 1, ""cueAdvStat"": [ 1, 1, 1, 1 ] } } ],
		""rq_user_info"": [ { ""rs_user_info"": { ""userSerial"": 1001, ""grade"": 101, ""lv"": 1, ""nickname"": ""Me"", ""winCnt"": [ 4, 0, 4 ], ""playCnt"": [ 9, 0, 9 ] } } ],
		""rq_pvp_start"": [ { ""rs_pvp_start"": { } } ],
		""rq_pvp_aim_count"": [ { ""rs_pvp_turn_start"": { ""userSerial"": 1001, ""turnTime"": 30000, ""remainTime"": 600000 } },
			{ ""rs_pvp_result"": { ""winnerSerial"": 1001, ""result"": 1 } } ]";

	// the lobby as a player with a cue enters it, ready to play a match
	UIControllerManager MatchLobby(string script)
	{
		return Lobby(script, () => { BallMathConverter.Initialize(); InGameJobTests.MyCue(); });
	}

	// The player taps the lobby's 3-cushion button and room 2101 in its list: the server's match and the matching screen's
	// clips take them into the game scene, where the match runs to the server's result. The searching 1:1 screen has no
	// share button.
	static void PlayRoom2101(UIControllerManager ui)
	{
		ui.MainLobbyVP.CenterLobbyVP.Match3Cushion1V1Button.Tap();
		RSScrollMenuVP rooms = ui.RoomSelectionMenuVP.Select3Cushion1V1VP;
		Assert.True(Wait(() => rooms.gameObject.activeInHierarchy));
		rooms.UIGridTransform.Find("2101").GetComponent<RoomMenuNormalVP>().FrontFaceButton.Tap();
		Assert.True(Wait(() => ui.Matching1V1VP.gameObject.activeSelf));
		Assert.False(ui.Matching1V1VP.ShareButton.gameObject.activeSelf);
		Assert.True(Wait(() => InGameResultUI.Instant != null && InGameResultUI.Instant.objResultNotify.activeSelf));
	}

	// the server's answer to the friend ranking's request for my row (rq_rb_ranklist type 3): my score and rank
	static void MyFriendRank(long score, int rank)
	{
		// Rank type 3 is the friend ranking. Only my row is handed over; the other rows come from
		// the friend list's scores.
		NetworkSession.Instant.On_rs_rb_ranklist(UiKitTests.Packet(new rs_rb_ranklist { rankType = 3, userSerial = new List<long> { 1001 },
			nickname = new List<string> { "Me" }, profile = new List<string> { "" }, location = new List<int> { 0 }, grade = new List<int> { 101 },
			level = new List<int> { 1 }, battleScore = new List<long> { score }, rank = new List<int> { rank }, profileBorder = new List<int> { 0 },
			avatar = new List<int> { 0 } }));
	}

	[Fact]
	public void GameFriendsAreListedAddedByATypedNicknameRemovedAndChallenged()
	{
		UIControllerManager ui = Lobby("{" + FriendAnswers + @",
			""rq_invite_friend_nickname"": [ { ""rs_invite_friend_nickname"": { ""nickname"": ""Park"", ""userSerial"": 2004 } } ],
			""rq_remove_friend"": [ { ""rs_remove_friend"": { ""userSerial"": 2002 } } ] }");
		FriendMenuVP menu = ui.FriendMenuVP;
		GameFriendCardVP[] cards = OpenGameFriends(ui);
		Assert.Equal(new[] { "Kim", "Lee" }, Active(cards, c => c.FriendName.text));
		Assert.False(menu.GameFriendMenuVP.NoFriendLabel.activeSelf);

		// add by nickname: a name typed and wiped out is refused; the trimmed name is sent, the answer closes the popup
		menu.GameFriendMenuVP.FriendRegisterButton.Tap();
		FriendRegisterPopupVP register = ui.FriendRegisterPopupVP;
		Assert.True(register.gameObject.activeSelf);
		// Typing "P" and then clearing it, rather than never typing, checks the empty value left
		// after an edit, not the untouched prompt.
		UnityHost.RunFrames(15);   // the popup moves in while the name is typed
		register.FriendInput.value = "P";
		register.FriendInput.value = "";
		register.FriendRegisterButton.Tap();
		Assert.Equal(Localization.Get("22000124"), Toast());
		Assert.Equal(0, Requests("rq_invite_friend_nickname"));
		register.FriendInput.value = " Park ";
		register.FriendRegisterButton.Tap();
		// The label shows the trimmed name ("Park", not " Park ") before the request is sent.
		Assert.Equal("Park", register.FriendLabel.text);
		// The invite's answer makes the menu ask for the friend list again. The script answers
		// with the same two friends, so the count stays at 2 and the cards array is still valid.
		Assert.True(Wait(() => Requests("rq_friend_list") == 2 && NetData.Instant.GameFriends.nickName.Count == 2));
		Assert.Equal(Localization.Get("22000371"), Toast());
		Assert.Equal(1, Requests("rq_invite_friend_nickname"));
		Assert.True(Wait(() => !register.gameObject.activeSelf));

		// a friend's challenge button offers the rooms; a room sends him the invitation
		cards[1].ChallengeButton.Tap();
		Assert.True(Wait(() => ui.FriendAreaSelectPopupVP.gameObject.activeSelf));
		UnityHost.RunFrames(15);
		Assert.Equal(new[] { "2101", "2102" }, ui.FriendAreaSelectPopupVP.GetComponentsInChildren<RoomMenuFriendVP>().Select(r => r.name));
		RoomMenuFriendVP room = ui.FriendAreaSelectPopupVP.GetComponentsInChildren<RoomMenuFriendVP>().First();
		room.FrontFaceButton.Tap();
		Assert.True(Wait(() => Requests("rq_pvp_invite") == 1));
		// cards[1] is Lee, who is 2003 in FriendAnswers.
		Assert.Equal(2003, UIModelManager.FriendMenu.ChanllengeFriendUserSerial);

		// edit mode shows the delete buttons; a card's delete removes that friend from the list
		menu.GameFriendMenuVP.FriendEditButton.Tap();
		Assert.True(cards[0].DeleteButton.gameObject.activeSelf);
		// cards[0] is Kim (2002). After the removal the same card objects are refilled, so the old
		// array now shows only Lee.
		cards[0].DeleteButton.Tap();
		Assert.True(Wait(() => !NetData.Instant.GameFriends.userSerial.Contains(2002)));
		Assert.Equal(new[] { "Lee" }, NetData.Instant.GameFriends.nickName);
		Assert.Equal(new[] { "Lee" }, Active(cards, c => c.FriendName.text));
		Assert.Empty(UnityHost.Errors);
	}

	// Friend passed: the friend ranking knew me second (behind Lee), my row's picture opening my profile; after a won
	// 1:1 match my friend rank is first, so the lobby opens the friend-passed popup with my card and the passed friend's,
	// each with its name and medal. The server's answers for my row differ before and after the match, so the test hands
	// them to the session.
	[Fact]
	public void AfterAWonMatchThatPassesAFriendTheFriendPassedPopupShowsBothCards()
	{
		UIControllerManager ui = MatchLobby("{" + WonMatch + "," + FriendAnswers + @",
			""rq_facebook_friend_list_end"": [ { ""rs_facebook_friend_list_end"": { } } ] }");
		RankingMenuVP ranking = ui.RankingMenuAniVP.RankingMenuVP;
		ui.MainLobbyVP.CenterLobbyVP.RankingButton.Tap();
		ranking.FriendButton.Tap();
		Assert.True(Wait(() => Requests("rq_friend_list") == 1));
		// The score of 350 sits between Kim's 300 and Lee's 400, which makes me second.
		MyFriendRank(350, 2);
		Assert.True(Wait(() => ranking.RankCards()[1].PlayerNameLabel.text == "Me"));
		ProfilePopupVP profile = ui.ProfilePopupVP;
		// The second pass proves that the profile opens again after it has closed.
		for (int i = 0; i < 2; i++)   // my row's picture opens my profile (the server's answer is mine); it closes, and opens again
		{
			ranking.RankCards()[1].PlayerProfileButton.Tap();
			Assert.True(Wait(() => profile.gameObject.activeSelf && profile.ProfileInfo.activeSelf));
			Assert.Equal("Me", profile.UserNameLabel.text);
			// Exit is tapped only after the move-in animation has stopped.
			Assert.True(Wait(() => !profile.PositionAnimation.enabled));
			profile.ExitButton.Tap();
			Assert.True(Wait(() => !profile.gameObject.activeSelf));
		}
		ui.RankingMenuAniVP.ExitButton.Tap();
		Assert.True(Wait(() => ui.MainLobbyVP.CenterLobbyVP.gameObject.activeInHierarchy));

		PlayRoom2101(ui);   // the match's result asks for the friend ranking again, which now has me first
		Assert.True(Wait(() => Requests("rq_friend_list") == 2));
		// A score of 450 beats Lee's 400, so my rank becomes 1 and Lee is the friend passed.
		MyFriendRank(450, 1);
		Assert.True(UnityHost.RunUntil(() => ScriptSingleton<AGSceneManager>.Instant.CurrScene == AGSceneManager.SceneType.LobbyScene, 600));
		FriendReversePopupVP popup = UIControllerManager.Instant.FriendReversePopupVP;
		Assert.True(Wait(() => popup.gameObject.activeSelf));
		Func<Transform, string, string> text = (card, path) => card.Find(path).GetComponent<UILabel>().text;
		Assert.Equal(new[] { "Me", "Lee" }, new[] { text(popup.MyRankCard, "labels/playerName"), text(popup.FriendRankCard, "labels/playerName") });
		Assert.Equal("rank_1", popup.MyRankCard.Find("graphics/medal").GetComponent<UISprite>().spriteName);
		Assert.Equal("rank_2", popup.FriendRankCard.Find("graphics/medal").GetComponent<UISprite>().spriteName);
		// 400 is Lee's score from FriendAnswers.
		Assert.Equal("400", text(popup.FriendRankCard, "labels/playerScore"));
		Assert.Empty(UnityHost.Errors);
	}

	[Fact]
	public void FacebookTabOfALoggedOutPlayerOffersLoginAndACancelledLoginSendsNothing()
	{
		UIControllerManager ui = Lobby("{}");
		// The two counts are the format arguments (3 of 20) of the sendable-count label below.
		UIModelManager.SendPostMenu.sentPresentFBFriendCount = 3;
		UIModelManager.SendPostMenu.sentTotalFBFriendCount = 20;
		ui.MainLobbyVP.CenterLobbyVP.FriendMenuButton.Tap();   // opens on the Facebook tab
		FacebookFriendMenuVP facebook = ui.FriendMenuVP.FacebookFriendMenuVP;
		Assert.True(facebook.NotLoggedIn.activeSelf);
		Assert.False(facebook.LoggedIn.activeSelf);
		Assert.Equal(string.Format(Localization.Get("22000312"), 3, 20), facebook.SendableCountLabel.text);

		// the stand-in's login answers cancelled: no verify request, no error toast, the loading screen is gone
		facebook.FBLoginButton.Tap();
		// Both taps come before any frame runs, so the cancelled login and the cancelled invite
		// are both settled in the ten frames that follow.
		facebook.AddFriendButton.Tap();   // the invite dialog is cancelled as well
		UnityHost.RunFrames(10);
		Assert.False(FacebookPlatform.Instant.IsLoggedIn);
		Assert.False(PopupManager.Instant.InputBlocked);
		Assert.Null(Toast());
		lock (server.Received)
			Assert.DoesNotContain(server.Received, r => r.Contains("facebook"));
		Assert.Empty(UnityHost.Errors);
	}

	[Fact]
	public void ShareLinkPopupOpensWithTheFriendMenuShowsInviteRewardsCappedAtTheMaximumAndSharesThroughTheServerLink()
	{
		UIControllerManager ui = Lobby(@"{
			""rq_invite_info"": [ { ""rs_invite_info"": { ""inviteCount"": 7, ""maxInviteCount"": 5, ""inviteRewardType"": 2, ""inviteRewardAmount"": 100 } } ],
			""rq_invite_link"": [ { ""rs_invite_link"": { ""result"": 1, ""type"": 14, ""invitelink"": ""K3Y"", ""todaycount"": 1 } } ] }");
		ShareLinkPopupVP share = ui.ShareLinkPopupVP;
		Assert.True(ui.MainLobbyVP.CenterLobbyVP.FriendInviteAlarm.activeSelf);   // BPConfig's ENABLE_LINKFRIEND_NEW
		ui.MainLobbyVP.CenterLobbyVP.FriendMenuButton.Tap();   // the friend menu opens the share popup over it
		Assert.True(ui.FriendMenuVP.InviteFriendButton.gameObject.activeSelf);
		Assert.True(share.gameObject.activeSelf);
		Assert.True(share.LoadingAnimation.activeSelf);
		Assert.True(Wait(() => share.FinishedLoading.activeSelf));
		Assert.False(share.LoadingAnimation.activeSelf);
		// 7 invites against a maximum of 5 fill the bar completely, not past 1.
		Assert.Equal(1f, share.InviteRateSprite.fillAmount);
		Assert.Equal(string.Format(Localization.Get("22000297"), 100), share.PerPersonRewardLabel.text);
		// The capped count times the per-person reward gives 5 × 100 = 500, for both the current
		// total and the full total.
		Assert.Equal("500", share.CurrentRewardCountLabel.text);
		Assert.Equal("500", share.TotalRewardCountLabel.text);

		// Google share: the loading screen stays until the server's link arrives
		share.GoogleInviteButton.Tap();
		// Single() also asserts that the global root holds exactly one loading screen.
		GenericLoading loading = GlobalUIRoot.Instant.GetComponentsInChildren<GenericLoading>(true).Single();
		Assert.True(loading.gameObject.activeSelf);
		Assert.True(Wait(() => !loading.gameObject.activeSelf));
		Assert.Equal(1, Requests("rq_invite_link"));
		Assert.Empty(UnityHost.Errors);
	}

	[Fact]
	public void TheShareButtonAfterAWonMatchOpensTheWinnerBoastPopupAndAPublishRefusedByFacebookKeepsItOpen()
	{
		PlayRoom2101(MatchLobby("{" + WonMatch + "}"));
		// Once real time is off, server answers can arrive late, so after this line nothing may
		// wait for one.
		UnityHost.Realtime = false;   // the rest needs no answer: frames as fast as they run
		Assert.True(UnityHost.RunUntil(() => ScriptSingleton<AGSceneManager>.Instant.CurrScene == AGSceneManager.SceneType.LobbyScene, 600));
		UIControllerManager ui = UIControllerManager.Instant;   // the lobby's 1:1 screen shows the match's end
		Assert.True(UnityHost.RunUntil(() => ui.Matching1V1VP.ReplayButton.gameObject.activeSelf, 600));
		// This runs before the share tap, so the boast popup finds the platform ready.
		MonoSingleton<FacebookPlatform>.Instant.Initialize();   // as GlobalInstance does: it takes the Kakao Story posts
		BoastMenuVP boast = ui.SendPostMenuAniVP.transform.parent.GetComponentsInChildren<BoastMenuVP>(true).Single();
		Assert.False(boast.BackButton.gameObject.activeSelf);   // off in the prefab until the friends list is switched to
		ui.Matching1V1VP.ShareButton.Tap();   // the 1:1 screen's share button
		Assert.True(boast.gameObject.activeSelf);
		Assert.Equal(950, UIModelManager.ShareInfo.WonAmount);
		Assert.True(boast.BoastWinnerPopup.activeSelf);
		Assert.False(boast.transform.Find("Menu/SendToAllButton").gameObject.activeSelf);
		Assert.Equal(Localization.Get("12500031"), boast.transform.Find("Menu/BGObjects/L_SendPostLabel").GetComponent<UILabel>().text);
		Assert.False(boast.LoadingAnimation.activeSelf);
		UnityHost.RunFrames(15);

		// Kakao Story: the stand-in refuses the publish permission, so nothing is posted and the popup stays
		boast.BoastWinnerPopup.transform.Find("ButtonKakaoStory").GetComponent<UIButtonX>().Tap();
		UnityHost.RunFrames(15);
		Assert.True(boast.gameObject.activeSelf);
		Assert.Null(Toast());

		boast.MainBottomButton.Tap();
		Assert.True(Wait(() => !boast.gameObject.activeSelf));
		Assert.Empty(UnityHost.Errors);
	}

	// After a lost match the 1:1 screen offers the rematch but no share button; a player yet to win a 3-cushion match
	// (the server's counts: 1 played, none won) is sent to the single missions by a popup with its message.
	[Fact]
	public void AfterALostMatchTheShareButtonStaysHidden()
	{
		// Replace needs the exact spacing used in WonMatch. If WonMatch's text changes, the
		// replacement silently does nothing, and the match is won with the old counts.
		PlayRoom2101(MatchLobby("{" + WonMatch.Replace("\"winnerSerial\": 1001", "\"winnerSerial\": 2002")
			.Replace("[ 4, 0, 4 ], \"playCnt\": [ 9, 0, 9 ]", "[ 4, 0, 0 ], \"playCnt\": [ 9, 0, 1 ]") + "}"));
		UnityHost.Realtime = false;
		Assert.True(UnityHost.RunUntil(() => ScriptSingleton<AGSceneManager>.Instant.CurrScene == AGSceneManager.SceneType.LobbyScene, 600));
		UIControllerManager ui = UIControllerManager.Instant;
		Assert.True(UnityHost.RunUntil(() => ui.Matching1V1VP.ReplayButton.gameObject.activeSelf, 600));
		// The loss costs the entry fee of 500 from rs_pvp_entry_fee.
		Assert.Equal("-500", ui.MyMatchCardVP.PrizeMoney.text);
		Assert.False(ui.Matching1V1VP.ShareButton.gameObject.activeSelf);
		Assert.True(ui.SendToSingleMissionPopupVP.gameObject.activeSelf);
		Assert.Equal("아직 첫 승리가 없네요. 싱글 미션에서 샷을 연습해 보세요!", ui.SendToSingleMissionPopupVP.transform.Find("MessageLabel").GetComponent<UILabel>().text);
		Assert.Empty(UnityHost.Errors);
	}

	[Fact]
	public void MyProfileShowsStatsAndOwnedAvatarsAndAFriendsProfileOffersTheClubInvite()
	{
		UIControllerManager ui = Lobby("{" + FriendAnswers + @",
			""rq_avatar_load"": [ { ""rs_avatar_load"": { ""avatarSerial"": [9001], ""avatarIndex"": [4001], ""createDate"": [0] } } ],
			""rq_user_info"": [ { ""rs_user_info"": { ""userSerial"": 2002, ""grade"": 101, ""lv"": 2, ""profile"": """", ""nickname"": ""Kim"",
				""location"": 0, ""winCnt"": [3, 0, 1], ""playCnt"": [4, 0, 4], ""wonPrize"": 12000, ""consWinCnt"": 2, ""equippedCueIndex"": 1001,
				""equippedCueGrade"": 1, ""equippedCueLv"": 1, ""cueAdvStat"": [1, 1, 1, 1], ""myWinCount"": 1, ""myLoseCount"": 2 } } ],
			""rq_guild_invite"": [ { ""rs_guild_invite"": { ""result"": 0 } } ] }");
		ProfileAccount me = NetData.Instant.AccountProfile.account;
		// These counts are set before the profile opens, because it reads them as it opens: 3 wins
		// in 4 plays gives 75 percent and 1 loss. The pocket counts are all zero, so that rate
		// shows 0, 0 and 0.
		me.winCnt = new List<int> { 0, 0, 3 };
		me.playCnt = new List<int> { 0, 0, 4 };
		ui.MainLobbyVP.CenterLobbyVP.ProfileButton.Tap();   // the lobby moves out, then my profile opens
		MyProfileVP mine = ui.MyProfileVP;
		Assert.True(Wait(() => mine.gameObject.activeSelf));
		Assert.Equal("Me", mine.MyName.text);
		Assert.Equal(string.Format(Localization.Get("22200004"), 3, 1, 75), mine.CaromRate.text);
		Assert.Equal(string.Format(Localization.Get("22200006"), 0, 0, 0), mine.PocketRate.text);
		Assert.True(Wait(() => mine.AvatarGrid.transform.childCount == 2));   // every avatar of the table; the owned one unlocked
		Assert.False(mine.AvatarGrid.transform.Find("01/Disable").gameObject.activeSelf);
		Assert.True(mine.AvatarGrid.transform.Find("02/Disable").gameObject.activeSelf);

		// a friend's picture opens his profile; as my club's leader I may invite him, as he has no club
		UIModelManager.MyClub.MyClubData.LeaderSerial = 1001;
		UnityHost.RunFrames(15);   // my profile has moved in
		mine.ExitButton.Tap();
		Assert.True(Wait(() => !mine.gameObject.activeSelf && ui.MainLobbyVP.CenterLobbyVP.gameObject.activeInHierarchy));
		GameFriendCardVP[] cards = OpenGameFriends(ui);
		cards[0].ProfileImage.transform.GetChild(0).GetComponent<UIButton>().Tap();
		ProfilePopupVP profile = ui.ProfilePopupVP;
		Assert.True(Wait(() => profile.ProfileInfo.activeSelf));
		Assert.Equal("Kim", profile.UserNameLabel.text);
		// The 1 win and 2 losses come from myWinCount and myLoseCount in the rs_user_info answer
		// for Kim.
		Assert.Equal("1" + Localization.Get("22000195") + " / 2" + Localization.Get("22000196"), profile.OpponentScoreLabel.text);
		Assert.Equal(Localization.Get("22010093"), profile.ClubNameLabel.text);
		Assert.True(profile.InviteClubButton.gameObject.activeSelf);
		profile.InviteClubButton.Tap();
		Assert.True(Wait(() => Toast() == "Kim 님이 클럽에 초대되었습니다"));
		Assert.Empty(UnityHost.Errors);
	}

	[Fact]
	public void TheLobbysChatButtonOpensTheClubChatWithTheServersHistoryAndSendsWhatIsTypedAFilteredWordMasked()
	{
		UIControllerManager ui = Lobby(@"{
			""rq_guild_chat_list"": [
				{ ""rs_guild_chat_list"": { ""chatSerial"": [11], ""nickname"": [""Kim""], ""profile"": [""""], ""message"": [""hi all""], ""level"": [3],
					""elapseTime"": [60], ""profileBorder"": [0], ""avatar"": [0] } },
				{ ""rs_guild_chat_list_end"": { ""result"": 0 } } ],
			""rq_guild_chat"": [ { ""rs_send_chat"": { ""chatType"": 4, ""chatIndex"": 6, ""intArgs"": [1, 0, 0], ""strArgs"": ["""", ""Me"", ""hello""],
				""chatSerial"": 12 } } ] }", () => NetData.Instant.AccountProfile.account.guildSerial = 77);   // a member of club 77
		GlobalChattingVP chat = PopupMenu.Instant.GetComponentInChildren<GlobalChattingVP>(true);
		Transform grid = chat.transform.Find("Main/ChattingLineGroup/Grid");
		// Lines with empty text are pooled rows that are not in use.
		Func<string[]> lines = () => grid.Cast<Transform>().Select(t => t.Find("Label_Message").GetComponent<UILabel>().text).Where(m => m != "").ToArray();
		Assert.True(Wait(() => lines().Length == 1));   // the lobby asked for the history when it started
		Assert.Equal("hi all", lines()[0]);

		ui.MainLobbyVP.CenterLobbyVP.ClubChatButton.Tap();
		Assert.True(chat.gameObject.activeSelf);
		UnityHost.RunFrames(10);   // typing
		chat.ChatInput.value = "hello";
		chat.ChatInput.Submit();
		Assert.Equal("", chat.ChatInput.value);
		Assert.True(Wait(() => lines().Length == 2));
		Assert.Equal(new[] { "hi all", "hello" }, lines());
		Assert.Equal(1, Requests("rq_guild_chat"));
		// 12 is the chatSerial of the scripted rs_send_chat.
		Assert.Equal(12, ScriptSingleton<GlobalChattingManager>.Instant.RecentChatSerial);
		UnityHost.RunFrames(10);   // a line with a word of the chat filter (Table/ChatFilter_Korean.txt) goes out masked
		chat.ChatInput.value = "you 바보";
		chat.ChatInput.Submit();
		Assert.True(Wait(() => Requests("rq_guild_chat") == 2));
		// Requests is read under the same lock as Received, since the server's thread adds to
		// both.
		lock (server.Received)
			Assert.Equal(new[] { "hello", "you ***" }, server.Requests.OfType<rq_guild_chat>().Select(r => r.message));
		ui.MainLobbyVP.CenterLobbyVP.ClubChatButton.Tap();   // the same button closes it
		Assert.False(ScriptSingleton<GlobalChattingManager>.Instant.IsActiveMainUI());
		Assert.Empty(UnityHost.Errors);
	}

	[Fact]
	public void WithoutAClubTheChatButtonSaysSoAndOpensNothing()
	{
		UIControllerManager ui = Lobby("{}");
		ui.MainLobbyVP.CenterLobbyVP.ClubChatButton.Tap();
		Assert.Equal(Localization.Get("22000589"), Toast());
		Assert.False(ScriptSingleton<GlobalChattingManager>.Instant.IsActiveMainUI());
		Assert.Empty(UnityHost.Errors);
	}

	static string[] Texts(params int[] keys)
	{
		return keys.Select(k => Localization.Get(k.ToString())).ToArray();
	}

	// The two message packs the login brings show on my equipment's message tab; its order button lists their
	// messages, a move and a hidden one are kept on close and listed so when the popup opens again.
	[Fact]
	public void ChatPackOrderListsMyPacksMessagesMovesOneAndKeepsTheOrderAndHiddenOnes()
	{
		UIControllerManager ui = Lobby("{}", () => NetworkSession.Instant.On_rs_message_pack_load(UiKitTests.Packet(new rs_message_pack_load
			{ packSerial = new List<long> { 801, 802 }, packIndex = new List<int> { 90060001, 90060006 }, createDate = new List<long> { 0, 0 } })));
		MyEquipmentMenuVP menu = ui.MyEquipmentMenuVP;
		ui.MainLobbyVP.CenterLobbyVP.MyEquipmentButton.Tap();   // the lobby moves out, then my equipment opens
		Assert.True(Wait(() => menu.gameObject.activeSelf));
		UnityHost.RunFrames(15);
		menu.MessageButton.Tap();
		Assert.Equal(Texts(90060001, 90060006), menu.MyEquipmentMessageVP.GridTransform.GetComponentsInChildren<ChatPackCardVP>().Select(c => c.TitleLabel.text));
		menu.MessageOrderButton.Tap();
		Assert.True(ui.MessageOrderPopupVP.gameObject.activeSelf);
		ChatMoveCardVP[] cards = ((MessageOrderVP)ui.MessageOrderPopupVP.MessageOrderVP).ChatMoveCardVP();
		Assert.Equal(Texts(90060001, 90060002, 90060003), Active(cards, c => c.MessageLabel.text).Take(3));

		cards[0].MoveButton.Tap();   // pick the first message up: the others offer their place
		Assert.Equal(Localization.Get("11900103"), cards[0].MoveButtonLabel.text);
		Assert.Equal(Localization.Get("11900104"), cards[1].MoveButtonLabel.text);
		// The card picked up moves in front of the card tapped, so the order becomes 2, 1, 3.
		cards[2].MoveButton.Tap();   // put it before the third
		Assert.Equal(Texts(90060002, 90060001, 90060003), Active(cards, c => c.MessageLabel.text).Take(3));
		// After the move, cards[0] holds 90060002, so that message is the one hidden. It is shown
		// with the red sprite when the popup opens again.
		cards[0].HideButton.Tap();
		UnityHost.RunFrames(15);
		ui.MessageOrderPopupVP.ExitButton.Tap();
		Assert.True(Wait(() => !ui.MessageOrderPopupVP.gameObject.activeSelf));

		menu.MessageOrderButton.Tap();
		Assert.Equal(Texts(90060002, 90060001, 90060003), Active(cards, c => c.MessageLabel.text).Take(3));
		Assert.Equal("btn_common_red", cards[0].HideButton.normalSprite);
		Assert.Equal(new[] { 90060002, 90060001, 90060003, 90060004, 90060005, 90060006, 90060007, 90060008, 90060009 },
			PlayerPrefsX.GetIntArray(UIDefine.MessageIndex));   // both packs' messages
		Assert.Empty(UnityHost.Errors);
	}

	[Fact]
	public void PostBoxListsPostsClaimsOneThenTheRestAndTheBadgesCountDown()
	{
		UIControllerManager ui = Lobby(@"{
			""rq_post_list"": [
				{ ""rs_post_list"": { ""postSerial"": [501, 502, 503], ""fromSerial"": [0, 2002, 2002], ""fromNickName"": [""GM"", ""Kim"", ""Kim""],
					""fromProfile"": ["""", """", """"], ""message"": [""gift"", ""gift"", ""gift""], ""grade"": [101, 101, 101], ""lv"": [1, 1, 1],
					""sendType"": [0, 0, 0], ""postType"": [1, 1, 1], ""itemIndex"": [1, 1, 1], ""itemParam1"": [500, 25, 10], ""itemParam2"": [0, 0, 0],
					""remainTime"": [86400, 86400, 86400], ""fromProfileBorder"": [0, 0, 0], ""fromAvatar"": [0, 0, 0] } },
				{ ""rs_post_list_end"": {} } ],
			""rq_read_post"": [ { ""rs_read_post"": { ""postSerial"": 501, ""postType"": 1, ""itemIndex"": 1, ""itemParam1"": 500 } },
				{ ""rs_post_count"": { ""postCount"": 2 } } ],
			""rq_read_post_list"": [ { ""rs_read_post_list"": { ""result"": [0, 0], ""postSerial"": [502, 503], ""postType"": [1, 1],
				""itemIndex"": [1, 1], ""itemParam1"": [25, 10], ""itemParam2"": [0, 0] } } ] }");
		PostCountVP[] badges = ui.PostCountManagerVP.PostCountVP();
		Assert.True(ui.PostCountManagerVP.gameObject.activeSelf);
		ui.MainLobbyVP.CenterLobbyVP.PostMenuButton.Tap();
		ReceivePostMenuVP box = ui.ReceivePostMenuAniVP.ReceivePostMenuVP;
		ReceivePostCardVP[] cards = box.ReceivePostCards();
		Assert.True(Wait(() => cards[0].gameObject.activeSelf && cards[0].FriendNameLabel.text == "GM"));
		Assert.Equal(new[] { "x 500", "x 25", "x 10" }, Active(cards, c => c.AmountLabel.text));
		Assert.Equal(3, NetData.Instant.PostCount);
		Assert.All(badges, b => Assert.True(b.gameObject.activeSelf));
		Assert.All(badges, b => Assert.Equal("3", b.PostCountLabel.text));
		Func<string[]> toasts = () => PopupMenu.Instant.GetComponentsInChildren<PostReceiveToastVP>().Select(t => t.PopupText.text).ToArray();
		string gold = Localization.Get("12100205") + " {0} " + Localization.Get("12100203");

		cards[0].ReceiveButton.Tap();
		Assert.True(Wait(() => cards[0].ReceivedBG.activeSelf));
		Assert.Contains(string.Format(gold, 500), toasts());
		Assert.False(cards[1].ReceivedBG.activeSelf);
		// The badge follows the server's rs_post_count, not a count kept on the client.
		Assert.True(Wait(() => badges.All(b => b.PostCountLabel.text == "2")));   // the server's count

		box.ReceiveAllPostsButton.Tap();   // only the two not yet received are asked for
		Assert.True(Wait(() => cards.Take(3).All(c => c.ReceivedBG.activeSelf)));
		// The two posts left give 25 + 10 = 35 gold in one toast.
		Assert.Contains(string.Format(gold, 35), toasts());
		Assert.Equal(1, Requests("rq_read_post_list"));
		box.ReceiveAllPostsButton.Tap();   // nothing left to receive
		// The second tap sends no request: the count of rq_read_post_list stays at 1.
		Assert.Equal(Localization.Get("12100301"), Toast());

		UnityHost.RunFrames(15);
		ui.ReceivePostMenuAniVP.ExitButton.Tap();
		// Leaving the box brings the count to 0 with no further request.
		Assert.Equal(0, NetData.Instant.PostCount);
		Assert.All(badges, b => Assert.False(b.gameObject.activeSelf));   // nothing left: the badges go
		Assert.Equal(1, Requests("rq_read_post_list"));
		Assert.Empty(UnityHost.Errors);
	}

	[Fact]
	public void GiftsGoToFriendsWhoseDailyCooldownIsOverAndSendAllDisablesEveryButton()
	{
		UIControllerManager ui = Lobby(@"{
			""rq_facebook_friend_list_end"": [
				{ ""rs_facebook_friend_list"": { ""userSerial"": [2002, 2003], ""facebookID"": [7002, 7003], ""nickName"": [""Kim"", ""Lee""],
					""profile"": ["""", """"], ""location"": [0, 0], ""grade"": [101, 101], ""lv"": [1, 2], ""score"": [0, 0], ""lastBattleTime"": [0, 0],
					""elapsePresentTime"": [90000, 3600], ""profileBorder"": [0, 0], ""avatar"": [0, 0] } },
				{ ""rs_facebook_friend_list_end"": { ""presentFacebookFriendCount"": 1, ""presentRewardValue"": 25, ""maxDailyPresentCount"": 20 } } ],
			""rq_send_post"": [ { ""rs_send_post"": { ""presentFriendCount"": 2 } } ],
			""rq_send_post_all"": [ { ""rs_send_post_all"": { ""toUserSerial"": [2002], ""elapsePresentTime"": [0] } } ] }");
		ReferenceManager.ShowSendPostMenu();
		SendPostMenuVP menu = ui.SendPostMenuAniVP.SendPostMenuVP;
		UIButtonX[] send = menu.SendButtons();
		Func<int, string> name = i => menu.WrapContentTransform.GetChild(i).Find("GO/labels/friendName").GetComponent<UILabel>().text;
		Func<int, string> label = i => send[i].transform.GetChild(0).GetComponent<UILabel>().text;
		Assert.True(Wait(() => name(1) == "Lee"));
		Assert.Equal("Kim", name(0));
		// 90000 seconds is more than the 86400 seconds in a day, so Kim can be sent a gift.
		Assert.Equal(Localization.Get("12100103"), label(0));   // last gift a day and more ago
		Assert.Equal(Localization.Get("12100104"), label(1));   // an hour ago: not yet
		Assert.True(send[0].IsEnabled);
		Assert.False(send[1].IsEnabled);

		send[0].Tap();
		// The value 2 is the presentFriendCount of the rs_send_post answer.
		Assert.True(Wait(() => UIModelManager.SendPostMenu.sentPresentFBFriendCount == 2));
		menu.SendAllButton.Tap();
		// The send-all answer lists only Kim (2002). Lee's button was already off, and after this
		// both read "not yet".
		Assert.True(Wait(() => NetData.Instant.KAppFriends.elapsePresentTime[0] == 0));
		Assert.Equal(new[] { Localization.Get("12100104"), Localization.Get("12100104") }, new[] { label(0), label(1) });
		Assert.False(send[0].IsEnabled);
		Assert.Empty(UnityHost.Errors);
	}

	// The add-friend popup opens with its prompt in the name field; register tapped before a name is typed is refused
	// with the code's own message, and the prompt is not sent as a friend's nickname.
	[Fact]
	public void FriendRegisterTappedBeforeANameIsTypedIsRefused()
	{
		UIControllerManager ui = Lobby("{" + FriendAnswers + @",
			""rq_invite_friend_nickname"": [ { ""rs_invite_friend_nickname"": { ""nickname"": ""Park"", ""userSerial"": 2004 } } ] }");
		OpenGameFriends(ui);
		ui.FriendMenuVP.GameFriendMenuVP.FriendRegisterButton.Tap();
		FriendRegisterPopupVP register = ui.FriendRegisterPopupVP;
		Assert.True(register.gameObject.activeSelf);
		UnityHost.RunFrames(15);   // the popup moves in
		// The prompt text shows in the field itself, so an empty check must not accept it as a
		// name.
		Assert.Equal(Localization.Get("22000366"), register.FriendLabel.text);
		register.FriendRegisterButton.Tap();
		Assert.Equal(Localization.Get("22000124"), Toast());
		Assert.Equal(0, Requests("rq_invite_friend_nickname"));
		Assert.Empty(UnityHost.Errors);
	}
}
