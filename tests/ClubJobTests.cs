using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using GameServerStandIn;
using LordeTec;
using UnityEngine;
using Xunit;

// Club jobs in the lobby the program builds (start/LobbyScene.view), done by the player's taps and typing into the
// inputs, with the server stand-in answering the club requests.
public class ClubJobTests : IDisposable
{
	GameServer server;

	public void Dispose()
	{
		InGameJobTests.Leave(server);
	}

	// The server stand-in answering each named request with the given responses (their own declared fields), connected.
	void Serve(params (string rq, XProtocol rs)[] answers)
	{
		var script = new Dictionary<string, List<Dictionary<string, Dictionary<string, object>>>>();
		foreach (var a in answers)
		{
			if (!script.ContainsKey(a.rq))
				script[a.rq] = new List<Dictionary<string, Dictionary<string, object>>>();
			script[a.rq].Add(new Dictionary<string, Dictionary<string, object>> { { a.rs.GetType().Name,
					a.rs.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
						.Where(f => f.GetValue(a.rs) != null).ToDictionary(f => f.Name, f => f.GetValue(a.rs)) } });
		}
		server = new GameServer(JsonSerializer.Serialize(script), Path.Combine(UiKitTests.Src(), "Assets", "[Main]"), null);
		server.Start(0, 0);
		Environment.SetEnvironmentVariable("BILLIARDS_SERVER_IP", "127.0.0.1");
		Environment.SetEnvironmentVariable("BILLIARDS_SERVER_PORT", server.Port.ToString());
		NetworkSession.Instant.Connect();
		Assert.True(EventJobTests.Wait(() => NetworkSession.Instant.isConnected()));
	}

	int Sent(string request)
	{
		lock (server.Received)
			return server.Received.Count(r => r == request);
	}

	// The last request of the type the client sent, with its fields.
	T Request<T>() where T : XProtocol
	{
		lock (server.Received)
			return server.Requests.OfType<T>().Last();
	}

	static GenericPopup MessageBox()
	{
		return GlobalUIRoot.Instant.objCenterAnchor.GetComponentsInChildren<GenericPopup>(true).LastOrDefault();
	}

	// The lobby with me (serial 1001) in the given club.
	static UIControllerManager Lobby(int guildSerial)
	{
		UIControllerManager ui = EventJobTests.EnterLobby();
		NetData.Instant.AccountProfile.account.guildSerial = guildSerial;
		return ui;
	}

	// The lobby's club button: the lobby moves out, then the club menu opens (my club, or the club list without one).
	static void OpenClubMenu(UIControllerManager ui)
	{
		ui.MainLobbyVP.CenterLobbyVP.ClubButton.Tap();
		Assert.True(EventJobTests.Wait(() => ui.ClubMenuVP.gameObject.activeSelf));
		UnityHost.RunFrames(10);   // the menu moves in
	}

	// My club from the lobby's club button, once the server's info shows me as its leader.
	static MyClubMenuVP OpenMyClubAsLeader(UIControllerManager ui)
	{
		OpenClubMenu(ui);
		MyClubMenuVP my = ui.ClubMenuVP.MyClubMenuVP;
		Assert.True(EventJobTests.Wait(() => my.ManageClubButton.gameObject.activeSelf));
		return my;
	}

	// The lobby's club battle button: the lobby moves out, then the choice between the club battle and the tournament.
	static ClubBattleChoiceMenuVP OpenClubBattleChoice(UIControllerManager ui)
	{
		ui.MainLobbyVP.CenterLobbyVP.ClubBattleButton.Tap();
		Assert.True(EventJobTests.Wait(() => ui.ClubBattleChoiceMenuVP.gameObject.activeSelf));
		return ui.ClubBattleChoiceMenuVP;
	}

	// The tournament menu from the club battle choice's tournament button, moved in.
	static ClubTournamentMenuVP OpenTournament(UIControllerManager ui)
	{
		ClubBattleChoiceMenuVP choice = OpenClubBattleChoice(ui);
		UnityHost.RunFrames(10);    // the menu has moved in
		choice.ClubTournamentButton.Tap();
		ClubTournamentMenuVP tournament = ui.ClubTournamentMenuVP;
		Assert.True(EventJobTests.Wait(() => tournament.gameObject.activeSelf));
		UnityHost.RunFrames(10);
		return tournament;
	}

	static void TapButton(Component parent, string path)
	{
		parent.transform.Find(path).GetComponent<UIButton>().Tap();
	}

	static rs_guildlist Recommended(params string[] names)
	{
		int n = names.Length;
		Func<int, List<int>> ints = v => Enumerable.Repeat(v, n).ToList();
		return new rs_guildlist
		{
			type = (byte)ClubDataType.Recommended, guildSerial = Enumerable.Range(71, n).ToList(), name = names.ToList(),
			desc = names.Select(s => s + " desc").ToList(), level = ints(3), membercount = ints(12), maxMembercount = ints(30),
			emblem = ints(1001), totalScore = ints(500), weeklyScore = ints(50), totalRank = Enumerable.Range(1, n).ToList(),
			weeklyRank = ints(1), lastWeekRank = ints(0), lastWeekRankOrder = ints(0), isAutoJoin = Enumerable.Repeat((byte)1, n).ToList(),
			emblemBorder = ints(0)
		};
	}

	// With no club the club button shows the recommended clubs; joining one takes me into my club.
	[Fact]
	public void NoClubListsRecommendedClubsAndJoiningOneOpensMyClub()
	{
		UIControllerManager ui = Lobby(0);
		Serve(("rq_guildlist", Recommended("Cue Kings", "Break Point")),
			("rq_join_guild", new rs_join_guild { result = 0, guildSerial = 72 }));
		OpenClubMenu(ui);
		ClubListVP list = ui.ClubMenuVP.NoClubMenuVP.ClubListVP;
		Assert.True(EventJobTests.Wait(() => list.ClubCards()[1].ClubName.text == "Break Point"));
		Assert.True(ui.ClubMenuVP.NoClubMenuVP.gameObject.activeSelf);
		Assert.Equal("Cue Kings", list.ClubCards()[0].ClubName.text);
		Assert.Equal(string.Format(Localization.Get("22000629"), 12, 30), list.ClubCards()[0].ClubMemberCount.text);

		list.ClubCards()[1].JoinButton.Tap();
		GenericPopup box = MessageBox();
		Assert.Equal(string.Format(Localization.Get("22000566"), "Break Point"), box.PopupText.text);
		box.AcceptButton.Tap();
		Assert.True(EventJobTests.Wait(() => NetData.Instant.AccountProfile.account.guildSerial == 72));
		Assert.Equal(Localization.Get("22000704"), EventJobTests.Toast());
		UnityHost.RunFrames(10);
		Assert.True(ui.ClubMenuVP.MyClubMenuVP.gameObject.activeSelf);
		Assert.False(ui.ClubMenuVP.NoClubMenuVP.gameObject.activeSelf);
		Assert.Empty(UnityHost.Errors);
	}

	// A new club needs a name of its own: the default name is refused, and so is the default typed again in the
	// name popup; named (typed), described and with its notice typed, it is created and becomes my club.
	[Fact]
	public void ClubCreationRefusesTheDefaultNameAndCreatesTheClubWithTheTypedNameAndTexts()
	{
		UIControllerManager ui = Lobby(0);
		Serve(("rq_guildlist", Recommended("Cue Kings")),
			("rq_create_guild", new rs_create_guild { result = 0, guildSerial = 88 }));
		OpenClubMenu(ui);
		ui.ClubMenuVP.NoClubMenuVP.CreateClubButton.Tap();
		UnityHost.RunFrames(10);
		CreationMenuVP creation = ui.ClubMenuVP.CreationMenuVP;
		CreationInfoVP info = creation.CreationInfoVP;
		Assert.True(creation.gameObject.activeSelf);
		Assert.Equal(UIDefine.DefaultClubName, info.ClubName.text);
		creation.CreateClubButton.Tap();
		Assert.Equal(Localization.Get("22000590"), EventJobTests.Toast());

		info.ClubNameChangeButton.Tap();
		ClubNameChangePopupVP popup = ui.ClubNameChangePopupVP;
		Assert.True(popup.gameObject.activeSelf);
		popup.ClubNameInput.value = "";   // nothing typed: the popup's default name is what it reads
		popup.ClubNameRegisterButton.Tap();
		Assert.Equal(Localization.Get("22000697"), EventJobTests.Toast());
		popup.ClubNameInput.value = " Night Owls ";
		popup.ClubNameRegisterButton.Tap();
		Assert.Equal("Night Owls", info.ClubName.text);
		info.ClubDescriptionInput.value = "We play";
		info.ClubNoticeInput.value = "Play daily";
		Assert.Equal("We play", info.ClubDescriptionLabel.text);   // what the create button sends
		Assert.Equal("Play daily", info.ClubNoticeLabel.text);
		creation.CreationListVP.GridTransform.Find("1003").GetComponent<ClubEmblemCardVP>().SelectedButton.Tap();
		creation.CreationListVP.ChangeEmblemButton.Tap();
		Assert.Equal(GeneralUtils.ClubEmblemSprite(1003), info.ClubSprite.spriteName);
		creation.CreateClubButton.Tap();
		Assert.True(EventJobTests.Wait(() => NetData.Instant.AccountProfile.account.guildSerial == 88));
		Assert.Equal(Localization.Get("22000451"), EventJobTests.Toast());
		Assert.Equal(1, Sent("rq_create_guild"));
		UnityHost.RunFrames(10);
		Assert.True(ui.ClubMenuVP.MyClubMenuVP.gameObject.activeSelf);
		Assert.Empty(UnityHost.Errors);
	}

	// My club 77 (me 1001 leading, agent none) with Rival 2002; I have not attended yet.
	static (string, XProtocol)[] MyClub()
	{
		return new (string, XProtocol)[]
		{
			("rq_guild_info", new rs_guild_info { guildSerial = 77, guildName = "Cue Kings", guildDesc = "We play", guildNotice = "Play daily",
				guildLevel = 3, memberCount = 2, maxMemberCount = 30, guildEmblem = 1001, leaderSerial = 1001, totalScore = 900,
				weeklyScore = 90, totalRank = 4, weeklyRank = 2, isAutoJoin = 1, currDonateCount = 5 }),
			("rq_guild_members", new rs_guild_member_list { memberSerials = new List<long> { 2002, 1001 },
				memberNames = new List<string> { "Rival", "Me" }, memberProfiles = new List<string> { "", "" },
				memberGrades = new List<int> { 102, 101 }, memberLevels = new List<int> { 2, 1 }, memberLocations = new List<int> { 0, 0 },
				memberLogins = new List<byte> { 1, 1 }, loginElapseDate = new List<long> { 0, 0 }, totalScores = new List<int> { 40, 30 },
				weeklyScores = new List<int> { 4, 3 }, lastWeekScores = new List<int> { 2, 1 }, donateCheck = new List<byte> { 0, 1 },
				memberProfileBorders = new List<int> { 0, 0 }, memberAvatars = new List<int> { 0, 0 } }),
			("rq_guild_members", new rs_guild_member_list_end()),
		};
	}

	// My club shows its info and members; I attend (donate) and then leave the club.
	[Fact]
	public void MyClubShowsInfoAndMembersTakesAttendanceAndLeaves()
	{
		UIControllerManager ui = Lobby(77);
		Serve(MyClub().Concat(new (string, XProtocol)[] {
			("rq_donate_guild", new rs_donate_guild { result = 0, gainGuildPoint = 10, gainGold = 500 }),
			("rq_leave_guild", new rs_leave_guild { result = 0 }) }).ToArray());
		OpenClubMenu(ui);
		MyClubMenuVP my = ui.ClubMenuVP.MyClubMenuVP;
		ClubMemberCardVP[] cards = my.MyClubMemberListVP.ClubMemberCards();
		Assert.True(EventJobTests.Wait(() => cards[1].NameLabel.text == "Rival"));
		Assert.Equal("Cue Kings", my.MyClubInfoVP.ClubName.text);
		Assert.Equal("Play daily", my.MyClubInfoVP.ClubMessage.text);
		Assert.Equal("Me", cards[0].NameLabel.text);                // me first, then by this week's points
		Assert.True(cards[0].Attendance.activeSelf);
		Assert.True(my.ManageClubButton.gameObject.activeSelf);     // I lead the club

		cards[0].AttendanceButton.Tap();
		Assert.True(EventJobTests.Wait(() => EventJobTests.Toast() == string.Format(Localization.Get("22000591"), 10, 500)));

		my.MyClubInfoVP.LeaveClubButton.Tap();
		Assert.Equal(Localization.Get("22000548"), MessageBox().PopupText.text);
		MessageBox().AcceptButton.Tap();
		Assert.True(EventJobTests.Wait(() => NetData.Instant.AccountProfile.account.guildSerial == 0));
		Assert.Equal(Localization.Get("22000549"), EventJobTests.Toast());
		UnityHost.RunFrames(10);
		Assert.True(ui.ClubMenuVP.NoClubMenuVP.gameObject.activeSelf);
		Assert.Equal(1, Sent("rq_donate_guild"));
		Assert.Empty(UnityHost.Errors);
	}

	// As leader I open management from my club; I can't kick myself, and I make Rival my agent.
	[Fact]
	public void LeaderAppointsAnAgentButCannotKickHimself()
	{
		UIControllerManager ui = Lobby(77);
		Serve(MyClub().Concat(new (string, XProtocol)[] { ("rq_set_agent", new rs_set_agent { result = 0, userSerial = 2002 }) }).ToArray());
		MyClubMenuVP my = OpenMyClubAsLeader(ui);
		my.ManageClubButton.Tap();
		UnityHost.RunFrames(10);
		ManagementListVP list = ui.ClubMenuVP.ManagementMenuVP.ManagementListVP;
		Assert.True(ui.ClubMenuVP.ManagementMenuVP.gameObject.activeSelf);
		Assert.Equal("Me", list.ManagementMemberCards()[0].NameLabel.text);
		Assert.Equal("Rival", list.ManagementMemberCards()[1].NameLabel.text);

		list.ManagementMemberCards()[0].CardButton.Tap();
		list.KickMemberButton.Tap();
		Assert.Equal(Localization.Get("22000480"), EventJobTests.Toast());

		list.ManagementMemberCards()[1].CardButton.Tap();
		list.AppointAgentButton.Tap();
		Assert.Equal(string.Format(Localization.Get("22001001"), "Rival"), MessageBox().PopupText.text);
		MessageBox().AcceptButton.Tap();
		Assert.True(EventJobTests.Wait(() => EventJobTests.Toast() == Localization.Get("22001003")));
		UnityHost.RunFrames(10);
		Assert.True(my.gameObject.activeSelf);
		Assert.Equal(0, Sent("rq_kick_guild_member"));
		Assert.Empty(UnityHost.Errors);
	}

	// My club's info page in its management menu, opened as its leader; the server agrees to a change of its info.
	ManagementInfoVP ClubInfoManagedByMe(out UIControllerManager ui)
	{
		ui = Lobby(77);
		Serve(MyClub().Concat(new (string, XProtocol)[] { ("rq_guild_change_info", new rs_guild_change_info { result = 0 }) }).ToArray());
		OpenMyClubAsLeader(ui).ManageClubButton.Tap();
		UnityHost.RunFrames(10);
		return ui.ClubMenuVP.ManagementMenuVP.ManagementInfoVP;
	}

	// As leader I type the club's new description and notice and rename it (the rename's price asked first); the
	// save button sends what the inputs show.
	[Fact]
	public void LeaderChangesTheClubsDescriptionNoticeAndNameByTyping()
	{
		UIControllerManager ui;
		ManagementInfoVP info = ClubInfoManagedByMe(out ui);
		Assert.Equal("We play", info.ClubDescriptionLabel.text);
		info.ClubDescriptionInput.value = "We play at night";
		info.ClubNoticeInput.value = "Play at ten";
		Assert.Equal("We play at night", info.ClubDescriptionLabel.text);
		Assert.Equal("Play at ten", info.ClubNoticeLabel.text);

		info.ClubNameChangeButton.Tap();
		ClubNameChangePopupVP popup = ui.ClubNameChangePopupVP;
		Assert.Equal("Cue Kings", popup.ClubNameLabel.text);
		popup.ClubNameInput.value = "Night Owls";
		popup.ClubNameRegisterButton.Tap();
		BS_SHOPTABLE rename = TableUtil.shopTable(110005);
		Assert.Equal(string.Format(Localization.Get("22000698"), GeneralUtils.ShopPaymentTypeLocalize(rename.shop_PaymentType), rename.shop_PaymentCost),
			MessageBox().PopupText.text);
		MessageBox().AcceptButton.Tap();
		Assert.Equal("Night Owls", info.ClubName.text);

		ui.ClubMenuVP.ManagementMenuVP.SaveButton.Tap();
		Assert.True(EventJobTests.Wait(() => EventJobTests.Toast() == Localization.Get("22000469")));
		Assert.Equal(1, Sent("rq_guild_change_info"));
		Assert.Empty(UnityHost.Errors);
	}

	// As leader I pick a new emblem in the emblem popup; its price is asked first, and the save button sends it.
	[Fact]
	public void LeaderChangesTheClubEmblemForItsPrice()
	{
		UIControllerManager ui;
		ManagementInfoVP info = ClubInfoManagedByMe(out ui);
		info.ClubEmblemChangeButton.Tap();
		ClubEmblemPopupListVP list = ui.ClubEmblemRegisterPopupVP.ClubEmblemPopupListVP;
		Assert.True(ui.ClubEmblemRegisterPopupVP.gameObject.activeSelf);
		Assert.Equal(9, list.GridTransform.childCount);
		list.GridTransform.Find("1005").GetComponent<ClubEmblemCardVP>().SelectedButton.Tap();
		list.ChangeEmblemButton.Tap();
		BS_SHOPTABLE price = TableUtil.shopTable(110009);
		Assert.Equal(string.Format(Localization.Get("22000712"), GeneralUtils.ShopPaymentTypeLocalize(price.shop_PaymentType), price.shop_PaymentCost),
			MessageBox().PopupText.text);
		MessageBox().AcceptButton.Tap();
		Assert.Equal(GeneralUtils.ClubEmblemSprite(1005), info.ClubSprite.spriteName);

		ui.ClubMenuVP.ManagementMenuVP.SaveButton.Tap();
		Assert.True(EventJobTests.Wait(() => Sent("rq_guild_change_emblem") == 1));
		Assert.Equal(1005, Request<rq_guild_change_emblem>().emblem);
		Assert.Empty(UnityHost.Errors);
	}

	// My club's history tab asks the server once and lists its entries, newest first as the server sends them.
	[Fact]
	public void MyClubHistoryListsTheServersEntries()
	{
		UIControllerManager ui = Lobby(77);
		long day = (long)(new DateTime(2026, 3, 1) - new DateTime(1970, 1, 1)).TotalSeconds;
		Serve(MyClub().Concat(new (string, XProtocol)[] { ("rq_guild_history", new rs_guild_history { result = 0,
			historyType = new List<int> { (int)ClubHistoryDataType.ClubJoin, (int)ClubHistoryDataType.ClubLevelChange },
			intParam = new List<int> { 0, 3 }, strParam = new List<string> { "Rival", "" }, historyDate = new List<long> { day, day } }) }).ToArray());
		OpenClubMenu(ui);
		MyClubMenuVP my = ui.ClubMenuVP.MyClubMenuVP;
		my.HistoryButton.Tap();
		ClubHistoryCardVP[] cards = my.MyClubHistoryListVP.ClubHistoryCards();
		Assert.True(EventJobTests.Wait(() => cards[1].MessageLabel.text == string.Format(Localization.Get("22000584"), 3)));
		Assert.True(my.HistoryTab.activeSelf);
		Assert.Equal(string.Format(Localization.Get("22000581"), "Rival"), cards[0].MessageLabel.text);
		Assert.Equal(new[] { true, true, false }, cards.Select(c => c.gameObject.activeSelf));
		Assert.Equal(1, Sent("rq_guild_history"));
		Assert.Empty(UnityHost.Errors);
	}

	// The club shop from my club: the club gacha shows today's buys left; the point buff is bought for gems, and
	// a buff with 25 days left can't be bought again (it would pass 30 days); a club gacha is bought and counted down,
	// its prize of gold and a material showing both cards.
	[Fact]
	public void ClubShopCountsGachaBuysAndSellsThePointBuffUpToThirtyDays()
	{
		UIControllerManager ui = Lobby(77);
		NetData.Instant.AccountProfile.money.Cash = 100;
		var sale = new rs_item_sale_data_list { shopIndex = new List<int> { 120001, 120002 }, shopSerial = new List<long> { 9001, 9002 },
			shopGroupType = new List<int> { 7, 7 }, remainBuyCount = new List<int> { 2, 0 }, remainUpdateTime = new List<long> { 0, 0 },
			remainPeriodTime = new List<long> { 0, 0 }, hotSale = new List<sbyte> { 0, 0 } };
		NetworkSession.Instant.On_rs_item_sale_data_list(UiKitTests.Packet(sale));
		NetworkSession.Instant.On_rs_item_sale_data_list_end(UiKitTests.Packet(new rs_item_sale_data_list_end()));
		Serve(MyClub().Concat(new (string, XProtocol)[] {
			("rq_purchase_item", new rs_purchase_item { shopIndex = 110006 }),
			("rq_purchase_item", new rs_reward_item_list { rewardType = 7, rewardParam = 110007, itemType = new List<int> { (int)REWARD_REWARD_TYPE.MONEY, (int)REWARD_REWARD_TYPE.MATERIAL },
				itemIndex = new List<int> { 1, 2000 }, itemAmount = new List<int> { 500, 3 }, param1 = new List<int> { 0, 0 }, param2 = new List<int> { 0, 0 } }),
			("rq_purchase_item", new rs_purchase_item { shopIndex = 120001, param1 = 1 }),
			("rq_purchase_item", new rs_guild_status { statusIndex = new List<int> { 1 }, statusValue = new List<int> { 1 }, remainDate = new List<long> { 25 * 86400 } }) }).ToArray());
		MyClubMenuVP my = OpenMyClubAsLeader(ui);
		my.ShopClubButton.Tap();
		UnityHost.RunFrames(10);
		ClubShopMenuVP shop = ui.ClubMenuVP.ClubShopMenuVP;
		Assert.True(shop.ClubGachaMenuVP.gameObject.activeSelf);
		UpgradeCardVP gacha = shop.ClubGachaMenuVP.ShopUpgradeCardsVP.SmallUpgradeCardVP;
		Assert.Equal(string.Format(Localization.Get("22000146"), 2, 3), gacha.PurchaseButton.transform.Find("L_PurchaseButtonLabel_2").GetComponent<UILabel>().text);
		Assert.Equal(Localization.Get("22000427"),    // the ranking gacha has none left today
			shop.ClubGachaMenuVP.ShopUpgradeCardsVP.MediumUpgradeCardVP.transform.Find("CountZeroInfo").GetComponent<UILabel>().text);

		shop.SecondButton.Tap();
		UpgradeCardVP buff = shop.ClubBuffMenuVP.BuffCardsVP;
		Assert.True(buff.gameObject.activeInHierarchy);
		Assert.Equal("50", buff.PurchaseButton.transform.Find("L_PurchaseButtonLabel_2").GetComponent<UILabel>().text);
		buff.PurchaseButton.Tap();
		PurchaseConfirmPopupVP confirm = PopupMenu.Instant.GetComponentInChildren<PurchaseConfirmPopupVP>();
		Assert.Equal(string.Format(Localization.Get("22000152"), 50), confirm.PriceLabel.text);
		confirm.AcceptButton.Tap();
		Assert.True(EventJobTests.Wait(() => EventJobTests.Toast() == Localization.Get("22000131")));
		Assert.True(EventJobTests.Wait(() => buff.PurchaseTimerLabel.text == string.Format(Localization.Get("22000433"), 25)));
		UnityHost.RunFrames(30);

		buff.PurchaseButton.Tap();
		confirm = PopupMenu.Instant.GetComponentInChildren<PurchaseConfirmPopupVP>();
		Assert.Equal(Localization.Get("22000434"), confirm.PriceLabel.text);
		confirm.AcceptButton.Tap();
		UnityHost.RunFrames(10);
		Assert.Equal(1, Sent("rq_purchase_item"));

		shop.FirstButton.Tap();   // back to the gachas: one of today's two club gachas
		gacha.PurchaseButton.Tap();
		confirm = PopupMenu.Instant.GetComponentInChildren<PurchaseConfirmPopupVP>();
		Assert.Equal(Localization.Get("22000150"), confirm.PriceLabel.text);
		confirm.AcceptButton.Tap();
		Assert.True(EventJobTests.Wait(() => Sent("rq_purchase_item") == 2));
		Assert.True(EventJobTests.Wait(() => ui.GachaDirectionController.IsActive));   // the draw is revealed
		Assert.Equal(string.Format(Localization.Get("22000146"), 1, 3), gacha.PurchaseButton.transform.Find("L_PurchaseButtonLabel_2").GetComponent<UILabel>().text);
		Assert.True(EventJobTests.Wait(() => ui.ObtainItemsFullPopupVP.gameObject.activeSelf));   // then its prize
		Assert.Equal(Localization.Get("22000695"), ui.ObtainItemsFullPopupVP.TitleLabel.text);
		ItemCardAnimation[] cards = ui.ObtainItemsFullPopupVP.UpgradeCardPartTransform.GetComponentsInChildren<ItemCardAnimation>(true);
		Assert.True(EventJobTests.Wait(() => cards[1].NameLabel.text == Localization.Get("12100203")));   // the gold's card after the material's
		Assert.Equal(Localization.Get("90102000"), cards[0].NameLabel.text);
		Assert.Equal("x500", cards[1].CountLabel.text);
		Assert.Empty(UnityHost.Errors);
	}

	// The club battle choice shows the club race's round from the server and my tournament qualification; its
	// club battle button leads on to the league menu.
	[Fact]
	public void ClubBattleChoiceShowsTheRaceRoundAndLeadsToTheLeague()
	{
		UIControllerManager ui = Lobby(77);
		Serve(("rq_clubmtr_remain_time", new rs_clubmtr_remain_time { state = 3, subState = 1, remainTime = 600 }),
			("rq_clubtm_info", new rs_clubtm_info { state = 2, qualifier = 1 }));
		ClubBattleChoiceMenuVP choice = OpenClubBattleChoice(ui);
		Assert.True(EventJobTests.Wait(() => choice.ClubTournamentQualifier.activeSelf
			&& choice.TournamentStateLabel.text == string.Format(Localization.Get("22040019"), "32")));
		UnityHost.RunFrames(10);    // the menu has moved in

		choice.ClubBattleButton.Tap();
		UnityHost.RunFrames(15);
		Assert.False(choice.gameObject.activeSelf);
		Assert.True(ui.ClubBattleLobbyMenuVP.gameObject.activeSelf);
		Assert.True(EventJobTests.Wait(() => Sent("rq_guild_league_info") > 0));
		Assert.Empty(UnityHost.Errors);
	}

	// In a running round of 32 my club's board shows its rank and members; I register for the league match and leave it.
	[Fact]
	public void ClubLeagueBoardRegistersForTheMatchAndLeavesIt()
	{
		UIControllerManager ui = Lobby(77);
		Serve(("rq_guild_league_info", new rs_guild_league_info { leagueID = 1, roundID = 1, leagueState = 32, elapseOpenTime = 60,
				remainTime = 3600, currRank = 5, currScore = 7, myScore = 3, joinMemberSerial = new List<long> { 2002 },
				memberNickname = new List<string> { "Rival" }, memberProfile = new List<string> { "" }, memberLocation = new List<int> { 0 },
				memberGrade = new List<int> { 102 }, memberLv = new List<int> { 2 }, memberScore = new List<int> { 4 } }),
			("rq_league_guildlist", new rs_league_guildlist { type = 0, guildSerial = new List<int> { 70, 77 }, name = new List<string> { "Top", "Cue Kings" },
				level = new List<int> { 5, 3 }, membercount = new List<int> { 20, 2 }, maxMembercount = new List<int> { 30, 30 },
				emblem = new List<int> { 1001, 1001 }, leagueScore = new List<int> { 9, 7 }, leagueRank = new List<int> { 1, 5 },
				weeklyScore = new List<int> { 90, 70 }, emblemBorder = new List<int> { 0, 0 } }),
			("rq_league_match_register", new rs_league_match_register { result = 0 }));
		ClubBattleChoiceMenuVP choice = OpenClubBattleChoice(ui);
		UnityHost.RunFrames(10);    // the menu has moved in
		choice.ClubBattleButton.Tap();
		ClubBattleInProgressVP board = ui.ClubBattleLobbyMenuVP.ClubBattleMenuVP.ClubBattleInfoVP.ClubBattleInProgressVP;
		Assert.True(EventJobTests.Wait(() => UIModelManager.ClubBattle.BattleStatusData.BattleStatus == BattleStatusType.Rank32_Progress));
		UnityHost.RunFrames(15);
		Assert.Equal(Localization.Get("22000603"), board.BattleStatus.text);     // round of 32 under way
		Assert.Equal(string.Format(Localization.Get("22000618"), 5), board.CurrentRank.text);
		Assert.True(board.JoinButton.IsEnabled);
		ClubBattleMenuVP league = ui.ClubBattleLobbyMenuVP.ClubBattleMenuVP;
		Assert.True(EventJobTests.Wait(() => league.ClubBattleListVP.ClubBattleCards()[1].ClubName.text == "Cue Kings"));
		Assert.Equal("Top", league.ClubBattleListVP.ClubBattleCards()[0].ClubName.text);
		BattleMemberCardVP[] joined = league.ClubBattleInfoVP.ClubBattleMemberListVP.BattleMemberCards();
		Assert.Equal("Rival", joined[0].NameLabel.text);
		Assert.Equal(new[] { true, false }, joined.Take(2).Select(c => c.gameObject.activeSelf));

		board.JoinButton.Tap();
		Assert.True(EventJobTests.Wait(() => UIModelManager.ClubBattle.IsJoinGameState));
		Assert.False(board.JoinButton.IsEnabled);
		Assert.True(board.LeaveButton.IsEnabled);

		board.LeaveButton.Tap();
		Assert.Equal(Localization.Get("22000627"), MessageBox().PopupText.text);
		MessageBox().AcceptButton.Tap();
		Assert.True(EventJobTests.Wait(() => Sent("rq_pvp_leave") == 1));
		Assert.False(UIModelManager.ClubBattle.IsJoinGameState);
		Assert.True(board.JoinButton.IsEnabled);
		Assert.Empty(UnityHost.Errors);
	}

	// The club match the server's answers start: the game scene loads and my first turn waits for my shot.
	static void MyFirstTurn()
	{
		Assert.True(InGameJobTests.ServerAnswers(() => ScriptSingleton<AGSceneManager>.Instant.CurrScene == AGSceneManager.SceneType.GameScene));
		Cushion3Match match = Cushion3Match.Instant;
		Assert.True(InGameJobTests.ServerAnswers(() => match.GetMatchState() == MatchState.ShotWait));
		UnityHost.RunFrames(60, 0.02f);
	}

	// My shot: a drag round the cue ball and the power bar's pull; the balls stop and the shot's result goes to the server.
	void ShootOnce()
	{
		InGameJobTests.DragRoundTheCueBall();
		InGameJobTests.PullPowerBar(150);
		Assert.True(UnityHost.RunUntil(() => Sent("rq_pvp_shot_result_b") == 1, 3000, 0.02f));
	}

	// Registered in the round of 32, the server's league match takes me into the club race: its board shows the clubs'
	// marks and the goal score, the club chat button opens the club chat; my shots score, and the server's result shows
	// the club race's result, then the lobby loads again.
	[Fact]
	public void ClubLeagueMatchShowsTheClubBoardAndItsResultThenTheLobby()
	{
		UIControllerManager ui = Lobby(77);
		BallMathConverter.Initialize();
		InGameJobTests.MyCue();
		Func<int, rs_league_guildlist> clubs = type => new rs_league_guildlist { type = type, guildSerial = new List<int> { 70, 77 },
			name = new List<string> { "Top", "Cue Kings" }, level = new List<int> { 5, 3 }, membercount = new List<int> { 20, 2 },
			maxMembercount = new List<int> { 30, 30 }, emblem = new List<int> { 1001, 1001 }, leagueScore = new List<int> { 9, 7 },
			leagueRank = new List<int> { 1, 2 }, weeklyScore = new List<int> { 90, 70 }, emblemBorder = new List<int> { 0, 0 } };
		Serve(("rq_guild_league_info", new rs_guild_league_info { leagueID = 1, roundID = 1, leagueState = 32, elapseOpenTime = 60,
				remainTime = 3600, currRank = 2, currScore = 7, myScore = 0 }),
			("rq_league_guildlist", clubs(0)),
			("rq_league_match_register", new rs_league_match_register { result = 0 }),
			("rq_league_match_register", clubs(2)),   // the clubs still in the round
			("rq_league_match_register", new rs_league_match_info { leagueState = 32, remainTime = 300000, gameRule1 = 6, gameRule2 = 1, targetScore = 10 }),
			("rq_pvp_start", new rs_pvp_start()),
			("rq_pvp_start", new rs_pvp_turn_start { userSerial = 1001, turnTime = 30000, remainTime = 300000 }),
			("rq_pvp_shot_result_b", new rs_league_match_score { guildSerial = 77, guildScore = 8 }),
			("rq_pvp_shot_result_b", new rs_league_match_result { result = 1 }));
		ClubBattleChoiceMenuVP choice = OpenClubBattleChoice(ui);
		UnityHost.RunFrames(10);    // the menu has moved in
		choice.ClubBattleButton.Tap();
		ClubBattleInProgressVP board = ui.ClubBattleLobbyMenuVP.ClubBattleMenuVP.ClubBattleInfoVP.ClubBattleInProgressVP;
		ClubBattleMenuVP league = ui.ClubBattleLobbyMenuVP.ClubBattleMenuVP;
		Assert.True(EventJobTests.Wait(() => league.ClubBattleListVP.ClubBattleCards()[1].ClubName.text == "Cue Kings"));
		UnityHost.RunFrames(15);
		board.JoinButton.Tap();
		MyFirstTurn();
		Assert.Equal(LordeTec.MatchType.ClubRace, GlobalGameData.Instant.matchType);
		InGameClubRaceUI race = InGameClubRaceUI.Instant;
		Assert.True(race.gameObject.activeInHierarchy);
		Assert.Equal("10점", race.uiGoalScoreLabel.text);
		Assert.Equal("순위 2/2", race.uiTotRankLabel.text);
		Assert.Equal(new[] { "7", "9" }, race.objRankMark.Take(2).Select(m => m.transform.Find("RankGroup/RankBalloon/RankScore").GetComponent<UILabel>().text));   // my club's mark, Top's

		InGameUI.Instant.objClubButton.GetComponent<UIButton>().Tap();
		Assert.True(ScriptSingleton<GlobalChattingManager>.Instant.IsActiveMainUI());

		ShootOnce();
		UILabel won = InGameResultUI.Instant.objResultNotify.transform.Find("WinMsg").GetComponent<UILabel>();
		Assert.True(InGameJobTests.ServerAnswers(() => won.text == string.Format(Localization.Get("22000663"), 16)));   // on to the round of 16
		Assert.True(InGameResultUI.Instant.objClubRace.activeSelf);
		Transform desc = InGameResultUI.Instant.objClubRace.transform.Find("LeagueDesc");
		Assert.Equal(string.Format(Localization.Get("22000669"), 32), desc.Find("LeagueTypeLabel").GetComponent<UILabel>().text);
		Assert.Equal(string.Format(Localization.Get("22000673"), 2), desc.Find("LeagueRankLabel").GetComponent<UILabel>().text);
		Assert.Equal(string.Format(Localization.Get("22000674"), 8), desc.Find("LeagueClubScoreLabel").GetComponent<UILabel>().text);
		Assert.True(InGameJobTests.ServerAnswers(() => ScriptSingleton<AGSceneManager>.Instant.CurrScene == AGSceneManager.SceneType.LobbyScene));   // the result's 4 s, in real time
		Assert.True(UnityHost.RunUntil(() => UIControllerManager.Instant.ClubBattleLobbyMenuVP.gameObject.activeSelf, 300));   // back on the league menu
		Assert.Empty(UnityHost.Errors);
	}

	// The tournament from the club battle choice: the bracket's round-of-32 match under way opens to observe with
	// both players and the round's observer limit, and its observe button asks the server to watch it in the round's room.
	[Fact]
	public void ClubTournamentBracketOpensAMatchToObserve()
	{
		UIControllerManager ui = Lobby(77);
		Func<int, List<int>> two = v => new List<int> { v, v };
		Serve(("rq_clubtm_info", new rs_clubtm_info { state = 3, qualifier = 1 }),   // the round of 32 is being played
			("rq_clubtm_info", new rs_clubmtr_user_info { userSerial = new List<long> { 2002, 3003 }, lv = two(5),
				nickname = new List<string> { "Rival", "Ace" }, profile = new List<string> { "", "" }, grade = two(101),
				clubname = new List<string> { "Cue Kings", "Top" }, clubemblem = two(1001), clubLv = two(3), clubRank = two(1),
				clubMemberCount = two(12), clubMaxMemberCount = two(30), emblemBorder = two(0), profileBorder = two(0), avatar = two(0) }),
			("rq_clubtm_info", new rs_clubmtr_match_info { matchSeed = new List<sbyte> { 1 }, tournamentTier = new List<sbyte> { 1 },
				userSerial1 = new List<long> { 2002 }, score1 = new List<int> { 0 }, userSerial2 = new List<long> { 3003 },
				score2 = new List<int> { 0 }, state = new List<sbyte> { 1 }, winner = new List<sbyte> { 0 }, observerCnt = new List<int> { 4 } }),
			("rq_pvp_enter_match_observer", new rs_pvp_enter_match_observer { result = 0 }));
		ClubTournamentMenuVP tournament = OpenTournament(ui);
		Assert.True(EventJobTests.Wait(() => NetData.Instant.clubTournamentMatchInfo.matchSeed != null));

		tournament.transform.Find("Bracket/1_1").GetComponent<UIButton>().Tap();
		ClubObserverRoomPopupVP room = ui.ClubObserverRoomVP;
		Assert.True(room.gameObject.activeSelf);
		Assert.Equal("Rival", room.userName.text);
		Assert.Equal("Ace", room.userName2.text);
		Assert.Equal(string.Format(Localization.Get("22040018"), 32), room.MatchTitle.text);
		Assert.Equal(string.Format(Localization.Get("22040091"), 4, 10), room.ObserverCountLabel.text);   // ClubtmInfo's limit for the round of 32
		Assert.True(room.ObserverButton.GetComponent<BoxCollider2D>().enabled);
		room.ObserverButton.GetComponent<UIButton>().Tap();
		Assert.True(EventJobTests.Wait(() => Sent("rq_pvp_enter_match_observer") == 1));
		Assert.Equal(2501, Request<rq_pvp_enter_match_observer>().stageIndex);   // and its room
		Assert.True(EventJobTests.Wait(() => GlobalGameData.Instant.CurrentRoomIndex == 2501));
		Assert.Equal(LordeTec.MatchType.ClubTournament, GlobalGameData.Instant.matchType);
		Assert.Empty(UnityHost.Errors);
	}

	// The tournament menu's representatives button: my club's members load with the current representatives marked;
	// adding one who already represents the club is refused without asking the server; Rival is added (his member card
	// marked) and taken off by his member card right away, then again by his representative card; the chat button opens
	// the club chat.
	[Fact]
	public void ClubTournamentRepresentativesAreLoadedAndOneIsAddedAndRemoved()
	{
		UIControllerManager ui = Lobby(77);
		Serve(MyClub().Where(a => a.Item1 == "rq_guild_members").Concat(new (string, XProtocol)[] {
			("rq_clubtm_members", new rs_clubtm_members { memberSerials = new List<long> { 1001 } }),
			("rq_set_clubtm_member", new rs_set_clubtm_member { result = 1 }) }).ToArray());
		Transform add = ui.ClubRepresentMenuVP.transform.Find("AddButton"), remove = ui.ClubRepresentMenuVP.transform.Find("RemoveButton");
		TapButton(OpenTournament(ui), "RepresentButton");
		ClubRepresentMenuVP menu = ui.ClubRepresentMenuVP;
		Assert.True(EventJobTests.Wait(() => menu.RepresentGrid.transform.Find("1001") != null));
		UnityHost.RunFrames(10);
		Transform rival = menu.ClubMemberGrid.transform.Find("2002");
		Assert.Equal("Rival", rival.Find("userName").GetComponent<UILabel>().text);
		Assert.True(menu.ClubMemberGrid.transform.Find("1001/Represent").gameObject.activeSelf);
		Assert.False(rival.Find("Represent").gameObject.activeSelf);

		menu.ClubMemberGrid.transform.Find("1001").GetComponent<UIEventTrigger>().Tap();
		add.GetComponent<UIButton>().Tap();
		Assert.Equal(Localization.Get("22040039"), EventJobTests.Toast());

		rival.GetComponent<UIEventTrigger>().Tap();
		add.GetComponent<UIButton>().Tap();
		Assert.True(EventJobTests.Wait(() => menu.RepresentGrid.transform.Find("2002") != null));
		Assert.Equal("Rival", menu.RepresentGrid.transform.Find("2002/userName").GetComponent<UILabel>().text);
		Assert.True(rival.Find("Represent").gameObject.activeSelf);   // his member card stays, marked
		Assert.Equal(1, Sent("rq_set_clubtm_member"));

		remove.GetComponent<UIButton>().Tap();   // right away, his member card still chosen
		Assert.True(EventJobTests.Wait(() => menu.RepresentGrid.transform.Find("2002") == null));
		Assert.False(rival.Find("Represent").gameObject.activeSelf);
		add.GetComponent<UIButton>().Tap();
		Assert.True(EventJobTests.Wait(() => menu.RepresentGrid.transform.Find("2002") != null));

		menu.RepresentGrid.transform.Find("2002").GetComponent<UIEventTrigger>().Tap();   // now by his representative card
		remove.GetComponent<UIButton>().Tap();
		Assert.True(EventJobTests.Wait(() => menu.RepresentGrid.transform.Find("2002") == null));
		Assert.False(rival.Find("Represent").gameObject.activeSelf);
		Assert.NotNull(menu.RepresentGrid.transform.Find("1001"));
		Assert.Equal(4, Sent("rq_set_clubtm_member"));

		TapButton(menu, "MiniChattingButton");
		Assert.True(ScriptSingleton<GlobalChattingManager>.Instant.IsActiveMainUI());
		Assert.Empty(UnityHost.Errors);
	}

	// The tournament menu shows the round's remaining time, lists the prematch ranking the server sends (a card's
	// replay button asks for that player's clip), and its my-match button registers for the round's room.
	[Fact]
	public void ClubTournamentMenuListsThePrematchRankingAndEntersMyMatch()
	{
		UIControllerManager ui = Lobby(77);
		Serve(("rq_clubtm_info", new rs_clubtm_info { state = 3, qualifier = 1 }),   // the round of 32
			("rq_clubmtr_remain_time", new rs_clubmtr_remain_time { state = 3, subState = 1, remainTime = 600 }),
			("rq_clubtm_pre_rank_list", new rs_clubtm_pre_rank_list { totalRanker = 2, userSerial = new List<long> { 3003, 2002 },
				nickname = new List<string> { "Ace", "Rival" }, profile = new List<string> { "", "" }, level = new List<int> { 5, 3 },
				record = new List<long> { 61000, 65000 }, rank = new List<int> { 1, 2 }, name = new List<string> { "Top", "Cue Kings" },
				guildSerial = new List<int> { 70, 77 }, profileBorder = new List<int> { 0, 0 }, avatar = new List<int> { 0, 0 } }),
			("rq_clubmtr_register", new rs_clubmtr_register { result = 0 }));
		ClubTournamentMenuVP tournament = OpenTournament(ui);

		TapButton(tournament, "PrematchRankingButton");
		ClubPrematchRankingVP ranking = ui.ClubPrematchRankingVP;
		Assert.True(EventJobTests.Wait(() => ranking.gameObject.activeSelf));
		Assert.True(EventJobTests.Wait(() => ranking.ClubPrematchCards()[1].UserName.text == "Rival"));
		Assert.Equal("Ace", ranking.ClubPrematchCards()[0].UserName.text);
		Assert.Equal(GeneralUtils.ParseTimeDotHundred(61000), ranking.ClubPrematchCards()[0].LapTime.text);
		ranking.ClubPrematchCards()[0].ReplayButton.Tap();
		Assert.True(EventJobTests.Wait(() => Sent("rq_clubtm_pre_clip_show") == 1));
		Assert.Equal(3003, Request<rq_clubtm_pre_clip_show>().userSerial);

		TapButton(tournament, "MyMatchButton");
		Assert.True(EventJobTests.Wait(() => GlobalGameData.Instant.matchType == LordeTec.MatchType.ClubTournament));
		Assert.Equal(2501, GlobalGameData.Instant.CurrentRoomIndex);
		Assert.Equal(2501, Request<rq_clubmtr_register>().battleStage);   // ClubtmInfo's room of the round of 32
		Assert.Empty(UnityHost.Errors);
	}

	// During the prematch the tournament menu's my-match button enters the prematch room (2401): its board shows the
	// goal score; my shot reaches the goal (the server's score), the server's ranking and result show my rank and time on
	// the prematch result, then the lobby loads again on the tournament menu.
	[Fact]
	public void ClubTournamentPrematchIsPlayedToItsResultAndBackToTheTournament()
	{
		UIControllerManager ui = Lobby(77);
		BallMathConverter.Initialize();
		InGameJobTests.MyCue();
		Serve(("rq_clubtm_info", new rs_clubtm_info { state = 1, qualifier = 0 }),   // the prematch is being played
			("rq_clubmtr_remain_time", new rs_clubmtr_remain_time { state = 1, remainTime = 600 }),
			("rq_clubtm_pre_rank_list", new rs_clubtm_pre_rank_list { totalRanker = 1, userSerial = new List<long> { 3003 }, nickname = new List<string> { "Ace" },
				profile = new List<string> { "" }, level = new List<int> { 5 }, record = new List<long> { 55000 }, rank = new List<int> { 1 },
				name = new List<string> { "Top" }, guildSerial = new List<int> { 70 }, profileBorder = new List<int> { 0 }, avatar = new List<int> { 0 } }),
			("rq_clubmtr_register", new rs_pvp_match_info { stageIndex = 2401, cueAdvStat = new List<int>() }),   // I play alone
			("rq_clubmtr_register", new rs_clubmtr_register { result = 0 }),
			("rq_pvp_start", new rs_pvp_start()),
			("rq_pvp_start", new rs_pvp_turn_start { userSerial = 1001, turnTime = 30000, remainTime = 600000 }),
			("rq_pvp_shot_result_b", new rs_pvp_match_score { userSerial = 1001, score = 10 }),
			("rq_pvp_shot_result_b", new rs_clubtm_pre_score { myRecord = 61000, myRank = 3, myName = "Cue Kings", record = new List<long> { 55000, 58000 },
				rank = new List<int> { 1, 2 }, level = new List<int> { 5, 4 }, grade = new List<int> { 101, 101 }, name = new List<string> { "Top", "Top" },
				nickname = new List<string> { "Ace", "Pal" }, totalRanker = 40 }),
			("rq_pvp_shot_result_b", new rs_pvp_result { winnerSerial = 1001, result = 1 }));
		ClubTournamentMenuVP tournament = OpenTournament(ui);
		TapButton(tournament, "PrematchRankingButton");   // the ranking so far (its answer follows the menu's state)
		Assert.True(EventJobTests.Wait(() => ui.ClubPrematchRankingVP.ClubPrematchCards()[0].UserName.text == "Ace"));
		TapButton(tournament, "MyMatchButton");
		MyFirstTurn();
		Assert.Equal(2401, Request<rq_clubmtr_register>().battleStage);   // ClubtmInfo's prematch room
		Assert.Equal(LordeTec.MatchType.ClubTournamentPrematch, GlobalGameData.Instant.matchType);
		InGameClubTourneyPrematchUI board = InGameClubTourneyPrematchUI.Instant;
		Assert.True(board.gameObject.activeInHierarchy);
		Assert.Equal(string.Format(Localization.Get("22000630"), 10), board.uiGoalScoreLabel.text);

		ShootOnce();
		InGameResultUI result = InGameResultUI.Instant;
		Assert.True(InGameJobTests.ServerAnswers(() => result.ClubTournamentPrematch.activeSelf));
		Assert.Equal(string.Format(Localization.Get("22040057"), 3, 40), board.MyRankingLabel.text);
		Assert.Equal(string.Format(Localization.Get("22000572"), 3), result.P_RankNum.text);
		Assert.Equal(GeneralUtils.ParseTimeDotHundred(61000), result.P_timeLabel.text);
		Assert.Equal(Localization.Get("22040066"), result.P_notice1.text);   // on to the next round
		Assert.True(InGameJobTests.ServerAnswers(() => ScriptSingleton<AGSceneManager>.Instant.CurrScene == AGSceneManager.SceneType.LobbyScene));   // the result's 4 s, in real time
		Assert.True(UnityHost.RunUntil(() => UIControllerManager.Instant.ClubTournamentMenuVP.gameObject.activeSelf, 300));   // back on the tournament
		Assert.Empty(UnityHost.Errors);
	}

	// The tournament menu's season champion button lists the past champions the server sends, pages through them
	// and asks for the shown final's replay; the menu's exit leads back to the tournament.
	[Fact]
	public void ClubTournamentSeasonChampionsPageAndAskForTheReplay()
	{
		UIControllerManager ui = Lobby(77);
		Func<int, List<int>> two = v => new List<int> { v, v };
		Serve(("rq_clubtm_post_season_hall_of_fame", new rs_clubtm_post_season_hall_of_fame { roundID = new List<int> { -1, -2 },
			userSerial = new List<long> { 2002, 3003 }, lv = two(5), nickname = new List<string> { "Rival", "Ace" }, profile = new List<string> { "", "" },
			clubname = new List<string> { "Cue Kings", "Top" }, clubemblem = two(1001), clubLevel = two(3), memberCount = two(12),
			maxMemberCount = two(30), totalScore = two(900), weeklyScore = two(90), totalRank = two(1), weeklyRank = two(1), leagueRank = two(1),
			createdate = new List<long> { 0, 0 }, emblemBorder = two(0), profileBorder = two(0), avatar = two(0) }));
		ClubTournamentMenuVP tournament = OpenTournament(ui);
		TapButton(tournament, "SeasonCampButton");
		ClubSeasonCampionVP champions = ui.ClubSeasonCampMenuVP;
		Assert.True(EventJobTests.Wait(() => champions.CampGrid.childCount == 2));
		UnityHost.RunFrames(10);    // the menu has moved in
		Assert.Equal("Rival", champions.CampGrid.GetChild(0).Find("CampionInfo/userName").GetComponent<UILabel>().text);
		Assert.Equal(string.Format(Localization.Get("22047002"), 1), champions.Title.text);

		TapButton(champions, "NextButton");
		Assert.Equal(string.Format(Localization.Get("22047002"), 2), champions.Title.text);
		TapButton(champions, "ReplayButton");
		Assert.True(EventJobTests.Wait(() => Sent("rq_clubtm_clip_show") == 1));
		Assert.Equal(-2, Request<rq_clubtm_clip_show>().roundID);
		Assert.False(tournament.gameObject.activeSelf);

		champions.ExitButton.Tap();
		Assert.True(EventJobTests.Wait(() => tournament.gameObject.activeSelf));
		Assert.False(champions.gameObject.activeSelf);
		Assert.Empty(UnityHost.Errors);
	}

	// With no past champions the season champion menu shows its notice, with its text.
	[Fact]
	public void ClubTournamentSeasonChampionsNoneShowsTheNotice()
	{
		UIControllerManager ui = Lobby(77);
		Serve(("rq_clubtm_post_season_hall_of_fame", new rs_clubtm_post_season_hall_of_fame { userSerial = new List<long>() }));
		TapButton(OpenTournament(ui), "SeasonCampButton");
		ClubSeasonCampionVP champions = ui.ClubSeasonCampMenuVP;
		Assert.True(EventJobTests.Wait(() => Sent("rq_clubtm_post_season_hall_of_fame") == 1 && champions.LoadNotice.gameObject.activeSelf));
		Assert.Equal("시즌 챔피언 기록이 없습니다.", champions.LoadNotice.GetComponent<UILabel>().text);
		Assert.False(champions.ReplayButton.gameObject.activeSelf);
		Assert.Empty(UnityHost.Errors);
	}

	// The choice menu's info buttons: the league's info popup, and the tournament's reward popup whose tabs
	// switch its contents.
	[Fact]
	public void ClubBattleChoiceInfoButtonsOpenTheLeagueInfoAndTheTournamentRewardsTabs()
	{
		UIControllerManager ui = Lobby(77);
		Serve();
		ClubBattleChoiceMenuVP choice = OpenClubBattleChoice(ui);
		UnityHost.RunFrames(10);
		TapButton(choice, "ClubBattleInfoButton");
		Assert.True(EventJobTests.Wait(() => ui.ClubLeagueInfoPopupVP.gameObject.activeSelf));

		TapButton(choice, "TournamentInfoButton");
		ClubTournamentRewardPopupVP rewards = ui.ClubTournamentRewardVP;
		Assert.True(rewards.gameObject.activeSelf);
		UnityHost.RunFrames(10);    // the popup has moved in
		Assert.Equal(new[] { true, false }, rewards.Content.Select(c => c.gameObject.activeSelf));
		rewards.ToggleTap[1].GetComponent<UIToggle>().Tap();
		Assert.Equal(new[] { false, true }, rewards.Content.Select(c => c.gameObject.activeSelf));
		rewards.ToggleTap[0].GetComponent<UIToggle>().Tap();
		Assert.Equal(new[] { true, false }, rewards.Content.Select(c => c.gameObject.activeSelf));
		Assert.Empty(UnityHost.Errors);
	}

	// In a running round of 32 the server lists no club: the league's list shows its notice.
	[Fact]
	public void ClubLeagueListWithNoClubShowsTheNotice()
	{
		UIControllerManager ui = Lobby(77);
		Serve(("rq_guild_league_info", new rs_guild_league_info { leagueID = 1, roundID = 1, leagueState = 32, elapseOpenTime = 60, remainTime = 3600 }),
			("rq_league_guildlist", new rs_league_guildlist { type = 0, guildSerial = new List<int>(), name = new List<string>(), level = new List<int>(),
				membercount = new List<int>(), maxMembercount = new List<int>(), emblem = new List<int>(), leagueScore = new List<int>(),
				leagueRank = new List<int>(), weeklyScore = new List<int>(), emblemBorder = new List<int>() }));
		ClubBattleChoiceMenuVP choice = OpenClubBattleChoice(ui);
		UnityHost.RunFrames(10);    // the menu has moved in
		choice.ClubBattleButton.Tap();
		ClubBattleListVP list = ui.ClubBattleLobbyMenuVP.ClubBattleMenuVP.ClubBattleListVP;
		Assert.True(EventJobTests.Wait(() => list.NoDataLabel.text == Localization.Get("22000600")));
		UnityHost.RunFrames(30);
		Assert.True(list.NoDataLabel.gameObject.activeSelf);
		Assert.Empty(UnityHost.Errors);
	}
}
