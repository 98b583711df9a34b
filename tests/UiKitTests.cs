using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LordeTec;
using UnityEngine;
using Xunit;

// Issue 8 (UI kit): the labels the lobby shows from GeneralUtils, the shop's "not enough money" rule, and the 1v1 matching
// screen moving through its states as the server's answers arrive.
public class UiKitTests
{
	internal static string Src()
	{
		for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
			if (Directory.Exists(Path.Combine(dir.FullName, "src", "Assets", "[Main]")))
				return Path.Combine(dir.FullName, "src");
		throw new DirectoryNotFoundException("src/Assets/[Main] not found");
	}

	// What GlobalInstance and TitleUI do before the lobby: asset root, localization, tables, popups' root, network, models.
	internal static void StartLobby()
	{
		TestWorld.Reset();
		UnityHost.DataRoot = Path.Combine(Path.GetTempPath(), "billiards-tests-" + Guid.NewGuid().ToString("N"));
		UnityHost.Log = null;
		string src = Src();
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
		UIModelManager.Load();
		GlobalGameData.Instant.videoReplay = GlobalGameData.Instant.gameReplay = false;
	}

	// A response as the network hands it over: written by its rs class into a packet, then given to the session's handler.
	internal static MDPacket Packet(XProtocol rs)
	{
		var written = new MDPacket();
		rs.ProcessPacket(written);
		return new MDPacket(written.GetBuffer().Take(written.Size).ToArray());
	}

	static string[] CenterTexts()
	{
		return GlobalUIRoot.Instant.objCenterAnchor.GetComponentsInChildren<UILabel>(true).Select(l => l.text).ToArray();
	}

	[Fact]
	public void LobbyProfileShowsTheLeagueNameAndBadgeOfTheAccountGrade()
	{
		StartLobby();
		NetData.Instant.AccountProfile.account.grade = 101;
		var bronze = ViewWiring.Create("GlobalProfileInfo", typeof(GlobalProfileInfo)).GetComponent<GlobalProfileInfo>();
		Assert.Equal("브론즈 리그", bronze.GradeName.text);
		Assert.Equal("level_1", bronze.BottomGradeSprite.spriteName);

		NetData.Instant.AccountProfile.account.grade = 103;
		var gold = ViewWiring.Create("GlobalProfileInfo", typeof(GlobalProfileInfo)).GetComponent<GlobalProfileInfo>();
		Assert.Equal("골드 리그", gold.GradeName.text);
		Assert.Equal("level_3", gold.GradeSprite.normalSprite);
	}

	[Fact]
	public void ChampionshipCountdownShowsTheServerTimeAsAClockAndCountsDown()
	{
		StartLobby();
		var popup = ViewWiring.Create("ChampionRankPopup", typeof(ChampionRankPopupVP)).GetComponent<ChampionRankPopupVP>();
		NetworkSession.Instant.On_rs_update_timer(Packet(new rs_update_timer { type = 1, time = 90061 }));
		UnityHost.RunFrames(1);
		Assert.Equal("25:01:01", popup.remaningTime.text);
		UnityHost.RunFrames(61);
		Assert.Equal("25:00:59", popup.remaningTime.text);
	}

	[Fact]
	public void ShopRowPriceDecidesWhetherMoneyIsShortAndWhichShopIsOffered()
	{
		StartLobby();
		int coinShop = 0, cashShop = 0;
		ReferenceManager._OpenCoinShopPopup onCoin = () => coinShop++;
		ReferenceManager._OpenCashShopPopup onCash = () => cashShop++;
		ReferenceManager.OpenCoinShopPopup += onCoin;
		ReferenceManager.OpenCashShopPopup += onCash;
		try
		{
			ProfileMoney money = NetData.Instant.AccountProfile.money;
			BS_SHOPTABLE spin = TableUtil.shopTable(301);      // 1,000 gold
			BS_SHOPTABLE goldPack = TableUtil.shopTable(101);  // 10 gems
			Assert.Equal(BS_DATA.ESHOP_PAYMENT_TYPE.GOLD, spin.shop_PaymentType);
			Assert.Equal(BS_DATA.ESHOP_PAYMENT_TYPE.GEM, goldPack.shop_PaymentType);

			money.Coin = 1000;
			money.Cash = 10;
			Assert.False(GeneralUtils.IsNotEnoughMoney(spin));
			Assert.False(GeneralUtils.IsNotEnoughMoney(goldPack));
			Assert.Empty(GlobalUIRoot.Instant.objCenterAnchor.GetComponentsInChildren<GenericPopup>(true));

			money.Coin = 999;
			Assert.True(GeneralUtils.IsNotEnoughMoney(spin));
			GenericPopup box = GlobalUIRoot.Instant.objCenterAnchor.GetComponentInChildren<GenericPopup>(true);
			Assert.Equal(Localization.Get("22000160"), box.PopupText.text);
			box.AcceptButton.OnClick();
			UnityHost.RunFrames(30);
			Assert.Equal(1, coinShop);

			money.Cash = 9;
			Assert.True(GeneralUtils.IsNotEnoughMoney(goldPack));
			Assert.Contains(Localization.Get("22000151"), CenterTexts());
			Assert.Equal(1, cashShop);
		}
		finally
		{
			ReferenceManager.OpenCoinShopPopup -= onCoin;
			ReferenceManager.OpenCashShopPopup -= onCash;
		}
	}

	// The lobby's controller root; the matching screen's buttons fade with their own TweenAlpha (UIButtonX.FadeIn/FadeOut).
	const string LobbyControllers = ".: UIControllerManager\n" +
		"Matching1V1VP: Matching1v1VP\n" +
		"Matching1V1VP/ExitButton: UIButtonX, TweenAlpha\n" +
		"Matching1V1VP/ReadyButton: UIButtonX, TweenAlpha\n" +
		"Matching1V1VP/ReplayButton: UIButtonX, TweenAlpha\n" +
		"Matching1V1VP/TournamentFollowButton: UIButtonX, TweenAlpha\n" +
		"Matching1V1VP/LvlUpButton: UIButtonX, TweenAlpha\n";

	// The lobby's root scripts as the lobby scene holds them, the room logos MenuSelectRoom is given, and the player.
	static Matching1v1Controller EnterLobby()
	{
		StartLobby();
		Profile me = NetData.Instant.AccountProfile;
		me.account.serialID = 1001;
		me.account.nickName = "Me";
		me.account.grade = 101;
		me.money.Coin = 10000;
		NetworkSession.Instant.On_rs_cue_create(Packet(new rs_cue_create { cueSerial = 5001, cueIndex = 1001, grade = 1, level = 1, cueAdvStat = new List<int> { 1, 1, 1, 1 } }));
		CueModel.SetMyCue(5001);
		UIModelManager.Matching1v1 = new Matching1v1Model();   // as a fresh start loads it (the controller never unsubscribes)
		ViewWiring.Create("LobbyScene", typeof(LobbyScene));
		var rooms = ViewWiring.Create("MenuSelectRoom", typeof(MenuSelectRoom)).GetComponent<MenuSelectRoom>();
		foreach (var f in typeof(MenuSelectRoom).GetFields().Where(f => f.FieldType == typeof(Texture2D)))
			f.SetValue(rooms, new Texture2D(4, 4) { name = "Icon_Room" });
		UnityEngine.Object.Instantiate(ViewWiring.Build("UIControllerManager", LobbyControllers));
		UnityHost.RunFrames(1);
		UnityHost.Errors.Clear();
		return UIControllerManager.Instant.Matching1v1Controller;
	}

	[Fact]
	public void OneVsOneMatchingScreenFollowsTheMatchResponsesIntoTheGame()
	{
		Matching1v1Controller matching = EnterLobby();
		UIControllerManager ui = UIControllerManager.Instant;
		Matching1v1Model model = UIModelManager.Matching1v1;

		// tap a 3-cushion 1:1 room of the shipped table: the matching screen opens waiting, my card in
		MenuSelectRoom.Instant.EnterMatch(TableUtil.gameTable(2101));
		Assert.Equal(LordeTec.MatchType.OneVSOne, GlobalGameData.Instant.matchType);
		Assert.True(matching.isActive);
		Assert.Equal(Matching1v1Model.MatchState.Start, model.CurrMatchState);
		Assert.True(ui.Matching1V1VP.gameObject.activeSelf);
		Assert.Equal("Me", ui.MyMatchCardVP.NameLabel.text);
		Assert.Equal("level_1", ui.MyMatchCardVP.GradeSprite.spriteName);
		UnityHost.RunFrames(31);
		Assert.Equal("00:01", ui.Matching1V1VP.MatchTimerLabel.text);

		// the entry animation ends (its animation event), then the server's fee and opponent arrive
		ui.MatchingAnimationVP.SendMessage("OnEnterMatchAnimationFinished");
		NetworkSession.Instant.On_rs_pvp_entry_fee(Packet(new rs_pvp_entry_fee { havingMoney = 10000, entryFee = 500 }));
		Assert.Equal("950", NetData.Instant.MatchPrizeMoney);
		NetworkSession.Instant.On_rs_pvp_match_info(Packet(new rs_pvp_match_info
		{
			stageIndex = 2101, userSerial = 2002, nickname = "Rival", grade = 102, lv = 3, cueIndex = 1001, cueGrade = 1, cueLevel = 1,
			cueAdvStat = new List<int> { 1, 1, 1, 1 }
		}));
		Assert.False(ui.Matching1V1VP.MatchTimerLabel.gameObject.activeSelf);
		Assert.True(ui.OpponentMatchCardVP.IsMoveIn);
		Assert.Equal("Rival", ui.OpponentMatchCardVP.NameLabel.text);
		Assert.Equal("level_2", ui.OpponentMatchCardVP.GradeSprite.spriteName);

		// the found-match animation ends: the game scene loads
		UnityHost.RunFrames(15);
		ui.MatchingAnimationVP.SendMessage("OnFoundMatchAnimationFinished");
		Assert.Equal(AGSceneManager.SceneType.GameScene, ScriptSingleton<AGSceneManager>.Instant.CurrScene);
		Assert.Empty(UnityHost.Errors);
	}

	[Fact]
	public void MatchResultCardsShowPrizeToTheWinnerAndFeeToTheLoser()
	{
		Matching1v1Controller matching = EnterLobby();
		UIControllerManager ui = UIControllerManager.Instant;
		MenuSelectRoom.Instant.EnterMatch(TableUtil.gameTable(2101));
		NetworkSession.Instant.On_rs_pvp_entry_fee(Packet(new rs_pvp_entry_fee { havingMoney = 10000, entryFee = 12500 }));
		GlobalGameData.Instant.winSerialID = 1001;

		matching.FinishedMatching1v1();
		Assert.Equal(Matching1v1Model.MatchState.Replay, UIModelManager.Matching1v1.CurrMatchState);
		UnityHost.RunFrames(15);
		ui.MatchingAnimationVP.SendMessage("OnEnterMatchAnimationFinished");
		Assert.Equal("+950", ui.MyMatchCardVP.PrizeMoney.text);
		Assert.Equal("-12,500", ui.OpponentMatchCardVP.PrizeMoney.text);
		Assert.Empty(UnityHost.Errors);
	}

	[Fact]
	public void RefusedGeoMatchClosesTheMatchingScreenAfterTheNotice()
	{
		Matching1v1Controller matching = EnterLobby();
		UIControllerManager ui = UIControllerManager.Instant;
		MenuSelectRoom.Instant.EnterMatch(TableUtil.gameTable(2101));
		Assert.True(ui.Matching1V1VP.gameObject.activeSelf);

		NetworkSession.Instant.On_rs_pvp_register_geomatch(Packet(new rs_pvp_register_geomatch { result = 1 }));
		GenericPopup box = GlobalUIRoot.Instant.objCenterAnchor.GetComponentInChildren<GenericPopup>(true);
		Assert.Equal(Localization.Get("12600012"), box.PopupText.text);
		box.ConfirmButton.OnClick();
		UnityHost.RunFrames(15);
		Assert.False(ui.Matching1V1VP.gameObject.activeSelf);
		Assert.Equal(Matching1v1Model.MatchState.Start, UIModelManager.Matching1v1.CurrMatchState);
		Assert.Empty(UnityHost.Errors);
	}
}
