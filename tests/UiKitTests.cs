using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LordeTec;
using UnityEngine;
using Xunit;

// The labels the lobby shows from GeneralUtils and the 1v1 matching screen's result and refusal (its way
// from a room to the game is MatchJobTests'; the shops' "not enough money" messages are ShopJobTests' and ItemJobTests').
public class UiKitTests
{
	internal static string Src()
	{
		// Walks up from the test output folder to the first one holding src/Assets/[Main];
		// reaching the root throws.
		for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
			if (Directory.Exists(Path.Combine(dir.FullName, "src", "Assets", "[Main]")))
				return Path.Combine(dir.FullName, "src");
		throw new DirectoryNotFoundException("src/Assets/[Main] not found");
	}

	// What GlobalInstance and TitleUI do before the lobby: asset root, localization, tables, popups' root, network, models.
	internal static void StartLobby()
	{
		TestWorld.Reset();
		// A new data root per lobby start, so files saved by earlier tests aren't read.
		UnityHost.DataRoot = Path.Combine(Path.GetTempPath(), "billiards-tests-" + Guid.NewGuid().ToString("N"));
		UnityHost.Log = null;
		string src = Src();
		// The roots outlive a reset, so the source folder is added only once.
		if (!UnityHost.AssetRoots.Contains(src))
			UnityHost.AssetRoots.Add(src);
		ScriptSingleton<AssetFiles>.Instant.SetAssetFilesPath("Assets/[Main]");
		Localization.Load((TextAsset)ScriptSingleton<AssetFiles>.Instant.LoadAsset("Table/" + ScriptSingleton<PlayerSetting>.Instant.GetSystemLanguage()));
		MonoSingleton<Document>.Instant.Initialize();
		MonoSingleton<GlobalGUI>.Instant.Initialize();
		MonoSingleton<NetworkSession>.Instant.Initialize();
		MonoSingleton<NetData>.Instant.Initialize();
		try { ScriptSingleton<AGSceneManager>.Instant.Initialize(); } catch (ArgumentException) { } // registered by an earlier test
		ScriptSingleton<AGSceneManager>.Instant.ChangeScene(AGSceneManager.SceneType.LobbyScene);
		TableUtil.SortData();
		ScriptSingleton<ShopProducts>.Instant.Initialize();   // as GlobalInstance does before the title loads the models
		UIModelManager.Load();
		GlobalGameData.Instant.videoReplay = GlobalGameData.Instant.gameReplay = false;
	}

	// A response as the network hands it over: written by its rs class into a packet, then given to the session's handler.
	internal static MDPacket Packet(XProtocol rs)
	{
		var written = new MDPacket();
		rs.ProcessPacket(written);
		// Only the written Size bytes are copied; the buffer can be longer than what was written.
		return new MDPacket(written.GetBuffer().Take(written.Size).ToArray());
	}

	// The lobby's profile (GlobalProfileInfo, a root of the lobby scene) shows the league of my grade by its name and badge.
	[Fact]
	public void LobbyProfileShowsTheLeagueNameAndBadgeOfTheAccountGrade()
	{
		// Grade 103 is shown as label 90080003 and the sprite level_3.
		TestWorld.EnterLobby(() => NetData.Instant.AccountProfile.account.grade = 103);
		GlobalProfileInfo profile = GlobalProfileInfo.Instant;
		Assert.Equal(Localization.Get("90080003"), profile.GradeName.text);
		Assert.Equal("level_3", profile.GradeSprite.normalSprite);
		Assert.Equal("level_3", profile.BottomGradeSprite.spriteName);
	}

	// The 1:1 matching screen as the lobby shows it after a 1:1 match that I won (the game's result: the room, the fee the
	// server took): the cards come in, the finish clip plays, and its animation event shows the prize on my card and the
	// fee on the opponent's.
	[Fact]
	public void MatchResultCardsShowPrizeToTheWinnerAndFeeToTheLoser()
	{
		UIControllerManager ui = TestWorld.EnterLobby(() =>
		{
			GlobalGameData.Instant.matchType = LordeTec.MatchType.OneVSOne;
			// 2101 is the room index; the refused-match test taps the room card of the same name.
			GlobalGameData.Instant.CurrentRoomIndex = 2101;
			GlobalGameData.Instant.winSerialID = 1001;
			// The fee of 12500 is what the opponent's card shows as "-12,500".
			NetworkSession.Instant.On_rs_pvp_entry_fee(Packet(new rs_pvp_entry_fee { havingMoney = 10000, entryFee = 12500 }));
		});
		UnityHost.RunFrames(15);
		Assert.Equal(Matching1v1Model.MatchState.Replay, UIModelManager.Matching1v1.CurrMatchState);
		Assert.True(ui.Matching1V1VP.gameObject.activeSelf);
		// The prize is set by the clip's animation event, so it is waited for rather than read at
		// once.
		Assert.True(UnityHost.RunUntil(() => ui.MyMatchCardVP.PrizeMoney.text == "+950", 120));
		Assert.Equal("-12,500", ui.OpponentMatchCardVP.PrizeMoney.text);
		Assert.Empty(UnityHost.Errors);
	}

	// A refused geo-match registration closes the matching screen (opened by tapping a room card) after the notice.
	[Fact]
	public void RefusedGeoMatchClosesTheMatchingScreenAfterTheNotice()
	{
		UIControllerManager ui = TestWorld.EnterLobby();
		ui.MainLobbyVP.CenterLobbyVP.Match3Cushion1V1Button.Tap();
		Assert.True(UnityHost.RunUntil(() => ui.RoomSelectionMenuVP.gameObject.activeSelf, 120));
		ui.RoomSelectionMenuVP.Select3Cushion1V1VP.UIGridTransform.Find("2101").GetComponent<RoomMenuNormalVP>().FrontFaceButton.Tap();
		Assert.True(ui.Matching1V1VP.gameObject.activeSelf);

		// A result of 1 is the refusal this test expects, shown with notice 12600012.
		NetworkSession.Instant.On_rs_pvp_register_geomatch(Packet(new rs_pvp_register_geomatch { result = 1 }));
		// true also searches inactive children, so the popup is found however it is shown.
		GenericPopup box = GlobalUIRoot.Instant.objCenterAnchor.GetComponentInChildren<GenericPopup>(true);
		Assert.Equal(Localization.Get("12600012"), box.PopupText.text);
		box.ConfirmButton.Tap();
		UnityHost.RunFrames(15);
		Assert.False(ui.Matching1V1VP.gameObject.activeSelf);
		// After closing, the matching model is back at Start.
		Assert.Equal(Matching1v1Model.MatchState.Start, UIModelManager.Matching1v1.CurrMatchState);
		Assert.Empty(UnityHost.Errors);
	}
}
