using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using GameServerStandIn;
using LordeTec;
using UnityEngine;
using Xunit;

// Shop jobs as a player does them: the lobby the start builds (start/LobbyScene.view, through TestWorld.EnterLobby),
// the shop's sale list as the login gave it, every step a tap on the screens' controls, and the server stand-in answering
// the purchases (what it was sent is in server.Received).
public class ShopJobTests : IDisposable
{
	/// <summary>
	/// xUnit makes a new instance per test, so each test has its own server.
	/// </summary>
	GameServer server;

	public void Dispose()
	{
		// Null when the test never served.
		if (server != null)
			server.Stop();
		// Cleared so a later test that connects does not reach this stopped server.
		Environment.SetEnvironmentVariable("BILLIARDS_SERVER_PORT", null);
		TestWorld.Reset();
	}

	// The server stand-in, connected, answering each named request with the responses given: (rs class name, fields).
	void Serve(Dictionary<string, (string rs, object fields)[]> answers)
	{
		// Each request maps to its list of answers, in the order they are sent. Each answer is a
		// one-entry object of the rs class name and its fields, e.g. { "rq_purchase_item": [ {
		// "rs_purchase_item": {...} }, ... ] }.
		var script = answers.ToDictionary(a => a.Key, a => a.Value.Select(r => new Dictionary<string, object> { { r.rs, r.fields } }).ToList());
		server = new GameServer(JsonSerializer.Serialize(script), Path.Combine(UiKitTests.Src(), "Assets", "[Main]"), null);
		server.Start(0, 0);
		Environment.SetEnvironmentVariable("BILLIARDS_SERVER_IP", "127.0.0.1");
		// The port is read back from the server after Start.
		Environment.SetEnvironmentVariable("BILLIARDS_SERVER_PORT", server.Port.ToString());
		NetworkSession.Instant.Connect();
		Assert.True(Until(() => NetworkSession.Instant.isConnected()));
	}

	// The server's word on my money after a purchase (rs_user_update carries the whole account line).
	static (string, object) Money(long coin = 100000, int cash = 0, int goldTrophy = 0)
	{
		// Coin defaults to 100000, so a purchase test's expected coin label is 100000 less the
		// price. For example, a 5000 cue gives 95000.
		return ("rs_user_update", new { coin, cash, goldTrophy, lv = 1, grade = 101 });
	}

	// Frames, with the network's time to answer, until the condition holds.
	static bool Until(Func<bool> condition)
	{
		// The 2 ms sleep each frame gives the server's thread time to answer. The 600 frames sleep
		// at least 1.2 s in all before giving up.
		return UnityHost.RunUntil(() => { System.Threading.Thread.Sleep(2); return condition(); }, 600);
	}

	int Sent(string request)
	{
		// The server's thread adds to Received while the test reads it, so both go through this
		// lock.
		lock (server.Received)
			return server.Received.Count(r => r == request);
	}

	// The lobby, entered after a login that gave this sale list: (table index, serial, remaining buys) per item.
	UIControllerManager EnterLobby(Dictionary<string, (string, object)[]> answers, params int[][] sale)
	{
		UIControllerManager ui = TestWorld.EnterLobby(() =>
		{
			// Runs during the login, so the sale list is in place before the lobby is built.
			Serve(answers);
			Sale(sale);
		});
		// Errors logged by the login are dropped, so a test's Assert.Empty(UnityHost.Errors) sees
		// only its own.
		UnityHost.Errors.Clear();
		return ui;
	}

	// The sale list the login gives (rs_item_sale_data_list, then its end).
	static void Sale(params int[][] sale)
	{
		// All lists run parallel, one entry per sale item. The group type comes from the shop
		// table for the item's index.
		var rs = new rs_item_sale_data_list
		{
			shopSerial = sale.Select(i => (long)i[1]).ToList(), shopIndex = sale.Select(i => i[0]).ToList(),
			shopGroupType = sale.Select(i => (int)TableUtil.shopTable(i[0]).shop_Group).ToList(),
			remainUpdateTime = sale.Select(i => 3600L).ToList(), remainPeriodTime = sale.Select(i => 0L).ToList(),
			remainBuyCount = sale.Select(i => i[2]).ToList(), hotSale = sale.Select(i => (sbyte)0).ToList()
		};
		NetworkSession.Instant.On_rs_item_sale_data_list(UiKitTests.Packet(rs));
		// The end follows the list, as it does at login.
		NetworkSession.Instant.On_rs_item_sale_data_list_end(UiKitTests.Packet(new rs_item_sale_data_list_end()));
	}

	// The main lobby's button, tapped: the lobby's menus slide out and the chosen one opens.
	static void Tap(UIButtonX button, ViewPresentation opens)
	{
		button.Tap();
		Assert.True(UnityHost.RunUntil(() => opens.gameObject.activeInHierarchy, 60));
		// The extra frames let the menus' slide settle before the opened menu's controls are
		// tapped.
		UnityHost.RunFrames(15);
	}

	static T Popup<T>() where T : Component
	{
		// The last one found, or null when none is open. Tests use null to show that no
		// confirmation opened.
		return UnityHost.RootObjects.SelectMany(g => g.GetComponentsInChildren<T>()).LastOrDefault();
	}

	// The purchase confirmation (PopupMenu's prefab) asks; accepting it waits out the popup's opening first.
	static void Confirm(string asks)
	{
		PurchaseConfirmPopupVP confirm = Popup<PurchaseConfirmPopupVP>();
		Assert.Equal(asks, confirm.PriceLabel.text);
		UnityHost.RunFrames(10);
		confirm.AcceptButton.Tap();
	}

	static string Toast()
	{
		return Popup<GenericToast>().PopupText.text;
	}

	// The recommended tab lists the cues on sale; the cue is bought through the confirmation, the server's answer
	// counts it down, shows the cue obtained and moves the currency bar; sold out, the button only says so; a cue paid in
	// gems the player lacks gets the code's own message.
	[Fact]
	public void ShopSellsTheCueOnSaleThroughTheServerUntilSoldOut()
	{
		UIControllerManager ui = EnterLobby(new Dictionary<string, (string, object)[]>
		{
			{ "rq_purchase_item", new[] { ("rs_purchase_item", (object)new { shopIndex = 401, param1 = 0 }), Money(coin: 95000) } }
		}, new[] { 401, 9401, 1 }, new[] { 402, 9402, 1 });
		Tap(ui.MainLobbyVP.CenterLobbyVP.ShopButton, ui.ShopMenuVP);
		ui.ShopMenuVP.SecondButton.Tap();
		ui.ShopMenuVP.ShopRecommendedVP.CueButton.Tap();
		CueShopCardVP[] cards = ui.ShopMenuVP.ShopRecommendedVP.ShopCueVP.GridTransform.GetComponentsInChildren<CueShopCardVP>();
		Assert.Equal(2, cards.Length);
		CueShopCardVP card = cards[0];
		Assert.Equal("5000", card.Price.text);
		// The first argument follows the remaining buys: 1 here, 0 after the purchase.
		Assert.Equal(string.Format(Localization.Get("22000157"), 1, 1), card.LimitedLabel.text);

		card.PurchaseButton.Tap();
		// The confirmation's second argument names the currency the card is paid in.
		Confirm(string.Format(Localization.Get("22000158"), 5000, Localization.Get("12100203")));
		Assert.True(Until(() => ui.CueObtainFullPopupVP.gameObject.activeSelf));
		Assert.Equal(1, Sent("rq_purchase_item"));
		Assert.Equal(string.Format(Localization.Get("22000157"), 0, 1), card.LimitedLabel.text);
		Assert.Equal(Localization.Get("90030001"), ui.CueObtainFullPopupVP.CueObtainVP.NameLabel.text);
		Assert.True(Until(() => GlobalProfileInfo.Instant.storeCoinLabel.text == "95000"));   // the account line comes after the sale's answer

		UnityHost.RunFrames(30);
		card.PurchaseButton.Tap();
		// Sold out, only a toast shows. No confirmation opens and nothing is sent.
		Assert.Equal(Localization.Get("22000159"), Toast());
		Assert.Null(Popup<PurchaseConfirmPopupVP>());
		UnityHost.RunFrames(30);
		cards[1].PurchaseButton.Tap();
		// Cue 402 is paid in gems and Cash is still 0. The toast shows, the gem shop opens, and
		// the request count stays at 1.
		Assert.Equal(Localization.Get("22000151"), Toast());
		Assert.Null(Popup<PurchaseConfirmPopupVP>());
		Assert.True(ui.PurchaseGroupVP.gameObject.activeSelf);   // the gem shop opens
		Assert.Equal(1, Sent("rq_purchase_item"));
		Assert.Empty(UnityHost.Errors);
	}

	// The recommended tab opens on the rare cues sold for crystals; one is bought through the confirmation and the
	// server's answer shows the cue obtained. The card draws' odds button (the tab the shop opens on) opens the odds page.
	[Fact]
	public void RecommendedTabSellsARareCueForCrystals()
	{
		UIControllerManager ui = EnterLobby(new Dictionary<string, (string, object)[]>
		{
			{ "rq_purchase_item", new[] { ("rs_purchase_item", (object)new { shopIndex = 403, param1 = 0 }), ("rs_user_update", new { coin = 100000L, crystal = 200, lv = 1, grade = 101 }) } }
		}, new[] { 401, 9401, 1 }, new[] { 403, 9403, 1 }, new[] { 404, 9404, 1 });
		// Only the client's crystals are set. The bar shows 200 because the server's account line
		// says so, 500 less the price of 300.
		NetData.Instant.AccountProfile.money.Crystal = 500;
		Tap(ui.MainLobbyVP.CenterLobbyVP.ShopButton, ui.ShopMenuVP);
		// The odds button of the tab the shop opens on, the upgrade cards.
		ui.ShopMenuVP.ShopUpgradeCardsVP.CuePercent.GetComponent<UIButton>().Tap();
		Assert.Equal(PAM.Instant.GetCueShopURL(), Application.OpenedUrls.Last());

		ui.ShopMenuVP.SecondButton.Tap();
		Assert.True(ui.ShopMenuVP.ShopRecommendedVP.RareShopCueVP.gameObject.activeInHierarchy);
		CueShopCardVP[] cards = ui.ShopMenuVP.ShopRecommendedVP.RareShopCueVP.GridTransform.GetComponentsInChildren<CueShopCardVP>();
		// Cards for 403 and 404, in the sale list's order. 401 is not a rare cue.
		Assert.Equal(new[] { "300", "100" }, cards.Select(c => c.Price.text));
		cards[0].PurchaseButton.Tap();
		Confirm(string.Format(Localization.Get("22000158"), 300, Localization.Get("22000380")));
		Assert.True(Until(() => ui.CueObtainFullPopupVP.gameObject.activeSelf));
		Assert.Equal(1, Sent("rq_purchase_item"));
		Assert.Equal(Localization.Get("90031122"), ui.CueObtainFullPopupVP.CueObtainVP.NameLabel.text);
		Assert.True(Until(() => GlobalProfileInfo.Instant.StoreCrystalLabel.text == "200"));
		Assert.Empty(UnityHost.Errors);
	}

	// The daily tab lists today's offers; one is bought through the confirmation and the server's answer counts it
	// down, so the second buy only gets the code's message.
	[Fact]
	public void DailyShopSellsTodaysItemOnce()
	{
		UIControllerManager ui = EnterLobby(new Dictionary<string, (string, object)[]>
		{
			{ "rq_purchase_item", new[] { ("rs_purchase_item", (object)new { shopIndex = 3001, param1 = 0 }), Money(coin: 99500) } }
		}, new[] { 110000, 9100, 3 }, new[] { 111012, 9112, 1 }, new[] { 3001, 9301, 1 }, new[] { 3002, 9302, 1 });
		Tap(ui.MainLobbyVP.CenterLobbyVP.ShopButton, ui.ShopMenuVP);
		ui.ShopMenuVP.ThirdButton.Tap();
		DailyShopCardVP[] offers = ui.ShopMenuVP.ShopDailyVP.GridTransform.GetComponentsInChildren<DailyShopCardVP>();
		Assert.Equal(2, offers.Length);
		Assert.Equal("500", offers[0].PurchasePrice.text);

		offers[0].PurchaseButton.Tap();
		Confirm(string.Format(Localization.Get("22000158"), 500, Localization.Get("12100203")));
		Assert.True(Until(() => Popup<GenericToast>() != null));
		Assert.Equal(Localization.Get("22000131"), Toast());
		// The price of 500 from 100000 leaves 99500, as the server's line says.
		Assert.True(Until(() => GlobalProfileInfo.Instant.storeCoinLabel.text == "99500"));

		UnityHost.RunFrames(60);
		offers[0].PurchaseButton.Tap();
		// One buy was left, and the sale's answer used it.
		Assert.Equal(Localization.Get("22000159"), Toast());
		Assert.Null(Popup<PurchaseConfirmPopupVP>());
		Assert.Equal(1, Sent("rq_purchase_item"));
		Assert.Empty(UnityHost.Errors);
	}

	// A free refresh is asked for and counted by the server's answer; once the free ones are used up the paid refresh
	// takes its place and clears the sale list at the server.
	[Fact]
	public void DailyShopRefreshesFreeUntilUsedUpThenForGems()
	{
		UIControllerManager ui = EnterLobby(new Dictionary<string, (string, object)[]>
		{
			{ "rq_purchase_item", new[] { ("rs_purchase_item", (object)new { shopIndex = 110000, param1 = 0 }) } },
			{ "rq_clear_item_sale_data", new[] { ("rs_clear_item_sale_data", (object)new { }) } }
		}, new[] { 110000, 9100, 1 }, new[] { 111012, 9112, 1 }, new[] { 3001, 9301, 1 });
		// Enough gems for the paid refresh of 10.
		NetData.Instant.AccountProfile.money.Cash = 100;
		Tap(ui.MainLobbyVP.CenterLobbyVP.ShopButton, ui.ShopMenuVP);
		ui.ShopMenuVP.ThirdButton.Tap();
		ShopDailyVP daily = ui.ShopMenuVP.ShopDailyVP;
		Assert.Equal(string.Format(Localization.Get("22080002"), 1, 3), daily.LimitedLabel.text);
		Assert.True(daily.RefreshButton.gameObject.activeSelf);
		Assert.False(daily.PurchaseRefreshButton.gameObject.activeSelf);

		daily.RefreshButton.Tap();
		Confirm(string.Format(Localization.Get("22000166"), 0));
		// The sale's answer for 110000 uses the last free refresh, so the paid button takes its
		// place.
		Assert.True(Until(() => daily.PurchaseRefreshButton.gameObject.activeSelf));
		Assert.Equal(string.Format(Localization.Get("22080002"), 0, 3), daily.LimitedLabel.text);
		Assert.False(daily.RefreshButton.gameObject.activeSelf);
		Assert.Equal("10", daily.PurchaseRefreshAmount.text);

		UnityHost.RunFrames(30);
		daily.PurchaseRefreshButton.Tap();
		Confirm(string.Format(Localization.Get("22000158"), 10, Localization.Get("12100204")));
		Assert.True(Until(() => Popup<GenericToast>() != null));
		// The paid refresh clears the sale list at the server rather than buying a sale row.
		Assert.Equal(1, Sent("rq_clear_item_sale_data"));
		Assert.Equal(Localization.Get("22000105"), Toast());
		Assert.Empty(UnityHost.Errors);
	}

	// The server's draw: what it gives for the sale (rs_reward_item_list: type, index, amount per entry), then the sale's
	// answer and the money left.
	static (string, object)[] Draw(int shopIndex, REWARD_REWARD_TYPE type, int[] items, int[] amounts, int param2, (string, object) money)
	{
		return new[]
		{
			("rs_reward_item_list", (object)new
			{
				// Each entry is of the one reward type, with param1 1 and param2 0. The sale's
				// param2 is the caller's: 3600 for the free draw, 0 for paid ones.
				rewardType = 1, rewardParam = shopIndex, itemType = items.Select(i => (int)type).ToList(), itemIndex = items.ToList(),
				itemAmount = amounts.ToList(), param1 = items.Select(i => 1).ToList(), param2 = items.Select(i => 0).ToList()
			}),
			("rs_purchase_item", new { shopIndex, param1 = 0, param2 }), money
		};
	}

	/// <summary>
	/// 802 has five buys left, which is the "5/5" the gold card shows once the free draw is used.
	/// </summary>
	static readonly int[][] CharacterSale = { new[] { 801, 9801, 1 }, new[] { 802, 9802, 5 }, new[] { 803, 9803, 1 }, new[] { 804, 9804, 1 }, new[] { 805, 9805, 1 } };

	// The character tab offers the free gold draw; drawing asks, sends it, and the server's answer plays the box's
	// reveal (its clip's events raised as it plays), then shows the character drawn; the free draw then waits for its
	// timer and the paid draw takes the button.
	[Fact]
	public void CharacterGachaFreeDrawRevealsTheDrawnCharacter()
	{
		UIControllerManager ui = EnterLobby(new Dictionary<string, (string, object)[]>
		{
			{ "rq_purchase_item", Draw(801, REWARD_REWARD_TYPE.CHAPTER, new[] { 3100 }, new[] { 1 }, 3600, Money()) }
		}, CharacterSale);
		Tap(ui.MainLobbyVP.CenterLobbyVP.ShopButton, ui.ShopMenuVP);
		ui.ShopMenuVP.FourthButton.Tap();
		UpgradeCardVP gold = ui.ShopMenuVP.ShopCharacterVP.CharacterCardVP.SmallUpgradeCardVP;
		// Found by the child's name in the card. Renaming it breaks the lookup.
		UILabel freeLine = gold.PurchaseButton.transform.Find("L_PurchaseButtonLabel_1").GetComponent<UILabel>();
		Assert.Equal(Localization.Get("22000143"), freeLine.text);

		gold.PurchaseButton.Tap();
		Confirm(Localization.Get("22000150"));
		Assert.True(Until(() => Popup<GachaDirectionVP>() != null));
		Assert.Equal(1, Sent("rq_purchase_item"));
		UnityHost.RunFrames(30);
		// After 30 frames the box is still playing. After 180 the character popup shows.
		Assert.False(ui.CharacterObtainFullPopupVP.gameObject.activeSelf);   // the box still plays
		UnityHost.RunFrames(150);
		Assert.True(ui.CharacterObtainFullPopupVP.gameObject.activeSelf);
		Assert.Equal(string.Format(Localization.Get("12300015"), 1, Localization.Get("90040001")), ui.ObtainItemsFullPopupVP.X1Animation.NameLabel.text);
		Assert.Equal("5/5", freeLine.text);   // the paid gold draw's count
		Assert.Empty(UnityHost.Errors);
	}

	// A ten-draw for gems (500 in hand) from the shop tab's gem card, through the confirmation at the card's sale price;
	// the reveal plays to the items popup.
	static ObtainItemsFullPopupVP TenDraw(UIButtonX tab, UpgradeCardVP card)
	{
		UIControllerManager ui = UIControllerManager.Instant;
		// The bar later shows the server's 200, not the client's 500 less 250.
		NetData.Instant.AccountProfile.money.Cash = 500;
		Tap(ui.MainLobbyVP.CenterLobbyVP.ShopButton, ui.ShopMenuVP);
		tab.Tap();
		card.MultiPurchaseButton.Tap();
		Confirm(string.Format(Localization.Get("22000152"), 250));   // the sale price (shop_DailyBuyCost)
		Assert.True(Until(() => ui.ObtainItemsFullPopupVP.gameObject.activeSelf));
		return ui.ObtainItemsFullPopupVP;
	}

	// The draw's popup can't be closed while its cards turn; once they all have (shown), the same tap closes it.
	static void ClosesOnlyAfterTheCards(UIButtonX accept, int frames, Action shown)
	{
		GameObject popup = UIControllerManager.Instant.ObtainItemsFullPopupVP.gameObject;
		// This tap comes while the cards turn, so the popup stays open.
		accept.Tap();
		Assert.True(popup.activeSelf);
		UnityHost.RunFrames(frames);
		shown();
		accept.Tap();
		Assert.False(popup.activeSelf);
	}

	// The upgrade cards' ten-card draw for gems: the reveal ends in the items popup, which turns the cards over
	// one after another and can't be closed before the last is shown (of the list the server sends for a card draw, every
	// second entry is a card); the gems go as the server says.
	[Fact]
	public void UpgradeCardTenDrawRevealsEachCardAndClosesOnlyAfterTheLast()
	{
		// Amounts run i / 2 + 1: 1, 1, 2, 2, ..., 10, 10. The cards are the odd entries, so card k
		// (0-based) is entry 2k + 1 with amount k + 1. The tenth card is entry 19, with amount 10
		// and the only item 2.
		int[] twenty = Enumerable.Range(0, 20).ToArray();
		UIControllerManager ui = EnterLobby(new Dictionary<string, (string, object)[]>
		{
			{ "rq_purchase_item", Draw(503, REWARD_REWARD_TYPE.MATERIAL, twenty.Select(i => i == 19 ? 2 : 1).ToArray(), twenty.Select(i => i / 2 + 1).ToArray(), 0, Money(cash: 200)) }
		}, new[] { 501, 9501, 1 }, new[] { 502, 9502, 1 }, new[] { 503, 9503, 1 });
		ObtainItemsFullPopupVP popup = TenDraw(ui.ShopMenuVP.FirstButton, ui.ShopMenuVP.ShopUpgradeCardsVP.MediumUpgradeCardVP);
		Assert.True(popup.UpgradeCardx10.activeSelf);
		Assert.Equal("x1", popup.PartAnimations()[0].CountLabel.text);
		// 90 frames are enough for the ten upgrade cards to turn.
		ClosesOnlyAfterTheCards(popup.FreeAcceptButton, 90, () =>
		{
			Assert.Equal(Localization.Get("90100002"), popup.PartAnimations()[9].NameLabel.text);
			Assert.Equal("x10", popup.PartAnimations()[9].CountLabel.text);
		});
		Assert.True(Until(() => GlobalProfileInfo.Instant.storeCashLabel.text == "200"));
		Assert.Empty(UnityHost.Errors);
	}

	// The character tab's ten-draw for gems: the reveal ends in the ten character cards, turned one after another.
	[Fact]
	public void CharacterTenDrawRevealsTenCharacters()
	{
		UIControllerManager ui = EnterLobby(new Dictionary<string, (string, object)[]>
		{
			{ "rq_purchase_item", Draw(805, REWARD_REWARD_TYPE.CHAPTER, Enumerable.Repeat(3100, 10).ToArray(), Enumerable.Repeat(1, 10).ToArray(), 0, Money(cash: 200)) }
		}, CharacterSale);
		ObtainItemsFullPopupVP popup = TenDraw(ui.ShopMenuVP.FourthButton, ui.ShopMenuVP.ShopCharacterVP.CharacterCardVP.MediumUpgradeCardVP);
		Assert.True(popup.CharacterCardx10.activeSelf);
		// Character cards take longer; 150 frames are enough for all ten to show.
		ClosesOnlyAfterTheCards(popup.CharacterPayedAcceptButton, 150, () => Assert.True(popup.CharacterAnimations().All(c => c.gameObject.activeSelf)));
		Assert.True(Until(() => GlobalProfileInfo.Instant.storeCashLabel.text == "200"));
		Assert.Empty(UnityHost.Errors);
	}

	// The character tab's sub-tabs switch between direct buy, the character draws and the chat packs; a chat
	// pack is bought for gold and, the server's answer giving it, shows as owned. The draws' odds button opens the odds page.
	[Fact]
	public void CharacterTabSubTabsSwitchAndTheMessageTabSellsAChatPack()
	{
		UIControllerManager ui = EnterLobby(new Dictionary<string, (string, object)[]>
		{
			{ "rq_purchase_item", new[] { ("rs_message_pack_create", (object)new { packSerial = 9911L, packIndex = 90060101 }), ("rs_purchase_item", new { shopIndex = 901 }), Money(coin: 97000) } }
		}, CharacterSale.Concat(new[] { new[] { 901, 9901, 1 }, new[] { 902, 9902, 1 } }).ToArray());
		Tap(ui.MainLobbyVP.CenterLobbyVP.ShopButton, ui.ShopMenuVP);
		ui.ShopMenuVP.FourthButton.Tap();
		ShopCharacterVP character = ui.ShopMenuVP.ShopCharacterVP;
		UnityHost.RunFrames(2);
		character.CharPercent.GetComponent<UIButton>().Tap();
		Assert.Equal(PAM.Instant.GetCharShopURL(), Application.OpenedUrls.Last());

		// The sub-tabs are found by their names in the hierarchy.
		character.transform.Find("Toggles/2_Message").GetComponent<UIToggle>().Tap();
		Assert.True(character.ShopMessageVP.gameObject.activeSelf);
		Assert.False(character.CharacterCardVP.gameObject.activeSelf);
		ChatPackCardVP[] packs = character.ShopMessageVP.GridTransform.GetComponentsInChildren<ChatPackCardVP>();
		Assert.Equal(new[] { Localization.Get("90060101"), Localization.Get("90060102") }, packs.Select(p => p.TitleLabel.text));
		character.transform.Find("Toggles/0_DirectBuy").GetComponent<UIToggle>().Tap();
		Assert.True(character.DirectBuyVP.gameObject.activeSelf);
		Assert.False(character.ShopMessageVP.gameObject.activeSelf);
		character.transform.Find("Toggles/2_Message").GetComponent<UIToggle>().Tap();

		packs = character.ShopMessageVP.GridTransform.GetComponentsInChildren<ChatPackCardVP>();
		packs[0].PurchaseButton.Tap();
		// A price of 3000 from 100000 leaves 97000.
		Confirm(string.Format(Localization.Get("22000158"), 3000, Localization.Get("12100203")));
		Assert.True(Until(() => !packs[0].PurchaseButton.gameObject.activeSelf));
		Assert.Equal(1, Sent("rq_purchase_item"));
		Assert.Equal(Localization.Get("22000131"), Toast());
		Assert.True(Until(() => GlobalProfileInfo.Instant.storeCoinLabel.text == "97000"));
		Assert.Empty(UnityHost.Errors);
	}

	// The money bar's button opens the money shop on its page; the pack there (its label showing the text) is tapped.
	static void TapPack(UIButtonX moneyBar, UIGrid page, string pack, string label, string shows)
	{
		moneyBar.Tap();
		Assert.True(UnityHost.RunUntil(() => page.gameObject.activeInHierarchy, 30));
		// The pack is found by its child name on the page, and its label by the path given.
		Transform card = page.transform.Find(pack);
		Assert.Equal(shows, card.Find(label).GetComponent<UILabel>().text);
		// The tap goes to the card's BG child, which carries the button.
		card.Find("BG").GetComponent<UIButtonX>().Tap();
	}

	// The coin pack is bought with gems through the money bar's coin button: the tap asks, the server's answer
	// plays the coins' animation with the amount it gave, and the bar follows the server.
	[Fact]
	public void CoinPackIsBoughtWithGemsFromTheMoneyBar()
	{
		UIControllerManager ui = EnterLobby(new Dictionary<string, (string, object)[]>
		{
			{ "rq_purchase_item", new[] { ("rs_purchase_item", (object)new { shopIndex = 101, param1 = 0, purchaseItemType = new[] { 1 }, purchaseItemAmount = new[] { 10000L } }), Money(coin: 110000, cash: 0) } }
		});
		// Exactly the pack's price of 10. The server's line then says 0 gems.
		NetData.Instant.AccountProfile.money.Cash = 10;
		TapPack(ui.MainLobbyVP.MoneyLobbyVP.CoinButton, ui.PurchaseGroupVP.GoldGrid, "GoldTemplate_0", "PriceBG/PriceLabel", "10");
		GenericPopup ask = Popup<GenericPopup>();
		Assert.Equal(string.Format(Localization.Get("22000152"), 10), ask.PopupText.text);
		ask.AcceptButton.Tap();
		Assert.True(Until(() => ui.PurchaseGroupVP.GoldPurchaseAnimation.IsActive));
		// The animation shows the amount from the sale's answer. The bar follows the account line:
		// 100000 + 10000 = 110000.
		Assert.Equal(string.Format(Localization.Get("22000108"), 10000), ui.PurchaseGroupVP.GoldPurchaseAnimation.GetComponent<UILabel>().text);
		Assert.True(Until(() => GlobalProfileInfo.Instant.storeCoinLabel.text == "110000"));
		Assert.Empty(UnityHost.Errors);
	}

	// A gem pack for real money: the tap asks the server to open a transaction, and the billing stand-in answers
	// unpaid, so the transaction is closed, no receipt goes out and nothing is granted.
	[Fact]
	public void GemPackEndsUnpaidAndItsTransactionIsClosed()
	{
		UIControllerManager ui = EnterLobby(new Dictionary<string, (string, object)[]>
		{
			{ "rq_purchase_item", new[] { ("rs_open_transaction", (object)new { tranid = 77, marketpid = "gem_330" }) } }
		});
		NetData.Instant.AccountProfile.money.Cash = 5;
		TapPack(ui.MainLobbyVP.MoneyLobbyVP.CashButton, ui.PurchaseGroupVP.CashGrid, "CashTemplate_1", "NameLabel", "330");
		Assert.Equal("1200", ui.PurchaseGroupVP.CashGrid.transform.Find("CashTemplate_2/NameLabel").GetComponent<UILabel>().text);   // the packs after the daily pack's
		Assert.True(Until(() => Sent("rq_close_transaction") == 1));
		Assert.Equal(1, Sent("rq_purchase_item"));
		Assert.Equal(0, Sent("rq_confirm_inapp_google"));
		Assert.False(ScriptSingleton<IAPReceiptSafe>.Instant.CheckPendingReceipt());
		// Gems stay at the 5 set above.
		Assert.Equal(5, NetData.Instant.AccountProfile.money.Cash);
		Assert.Empty(UnityHost.Errors);
	}

	// When billing does report a payment (the test's own call), the receipt goes to the server and is kept until the
	// server settles it; refused as an unknown item (2), nothing is granted and the receipt stays to be sent again.
	[Fact]
	public void PaidReceiptGrantsNothingUntilTheServerConfirmsIt()
	{
		UIControllerManager ui = EnterLobby(new Dictionary<string, (string, object)[]>
		{
			{ "rq_purchase_item", new[] { ("rs_open_transaction", (object)new { tranid = 78, marketpid = "gem_330" }) } },
			{ "rq_confirm_inapp_google", new[] { ("rs_confirm_inapp_result", (object)new { result = 2, marketpid = "gem_330" }) } }
		});
		NetData.Instant.AccountProfile.money.Cash = 5;
		// Set before the tap, so billing answers this purchase as paid.
		AndroidBilling.AnswerNextPaid("{\"orderId\":\"GPA.78\"}", "signature78");
		TapPack(ui.MainLobbyVP.MoneyLobbyVP.CashButton, ui.PurchaseGroupVP.CashGrid, "CashTemplate_1", "NameLabel", "330");
		Assert.True(Until(() => Sent("rq_confirm_inapp_google") == 1));
		UnityHost.RunFrames(10);
		// The refused receipt is still pending, and the transaction is not closed.
		Assert.True(ScriptSingleton<IAPReceiptSafe>.Instant.CheckPendingReceipt());
		Assert.Equal(0, Sent("rq_close_transaction"));
		Assert.Equal(5, NetData.Instant.AccountProfile.money.Cash);
		Assert.Empty(UnityHost.Errors);
	}

	// The event package the login offered shows after the login; buying it sends its sale, the server's answer is
	// told and the offer closes.
	[Fact]
	public void EventPackageOfferedAtLoginIsBought()
	{
		UIControllerManager ui = TestWorld.EnterLobby(() =>
		{
			Serve(new Dictionary<string, (string, object)[]>
			{
				{ "rq_purchase_item", new[] { ("rs_purchase_item", (object)new { shopIndex = 601 }), Money(coin: 150000) } }
			});
			NetworkSession.Instant.On_rs_login_event_data(UiKitTests.Packet(new rs_login_event_data
			{
				types = new List<int> { 2 }, msgs = new List<string> { "event_pack_601.png" }, titles = new List<string> { "All-in pack" },
				param1 = new List<long> { 9601 }, param2 = new List<int> { 601 }
			}));
		}, AGSceneManager.SceneType.TitleScene);
		EventPurchaseFullPopupVP offer = ui.EventPurchaseFullPopupVP;
		Assert.True(UnityHost.RunUntil(() => offer.gameObject.activeSelf, 60));
		UnityHost.RunFrames(15);
		offer.PurchaseButton.Tap();
		Assert.True(Until(() => !offer.gameObject.activeSelf));
		Assert.Equal(1, Sent("rq_purchase_item"));
		Assert.Equal(Localization.Get("22000131"), Toast());
		Assert.True(Until(() => GlobalProfileInfo.Instant.storeCoinLabel.text == "150000"));
		Assert.Empty(UnityHost.Errors);
	}

	/// <summary>
	/// param1 is the sale serial and param2 the shop index, the pair the purchase must send.
	/// </summary>
	static readonly (string, object)[] StarterOffer = { ("rs_starterpack_list", new { result = 0, titles = new[] { "Starter" }, msgs = new[] { "starter_601.png" },
		param1 = new[] { 9601L }, param2 = new[] { 601 }, readCount = new[] { 0 } }) };

	// Opening the shop asks for the starter packs; the server's offer shows, and its purchase button buys the pack
	// offered, and the offer closes on the server's answer.
	[Fact]
	public void StarterPackOfferedOnOpeningTheShopIsBought()
	{
		UIControllerManager ui = EnterLobby(new Dictionary<string, (string, object)[]>
		{
			{ "rq_starterpack_list", StarterOffer },
			{ "rq_purchase_item", new[] { ("rs_purchase_item", (object)new { shopIndex = 601 }), Money(coin: 150000) } }
		});
		Tap(ui.MainLobbyVP.CenterLobbyVP.ShopButton, ui.ShopMenuVP);
		ShopEventPopupVP offer = ui.ShopEventPopupVP;
		Assert.True(Until(() => offer.gameObject.activeSelf));
		UnityHost.RunFrames(15);
		offer.transform.Find("PurchaseButton").GetComponent<UIButton>().Tap();
		Assert.True(Until(() => !offer.gameObject.activeSelf));
		rq_purchase_item sent;
		// Requests is read under the same lock as Received.
		lock (server.Received)
			sent = server.Requests.OfType<rq_purchase_item>().Single();
		Assert.Equal((9601L, 601), (sent.shopSerial, sent.index));
		Assert.Equal(Localization.Get("22000105"), Toast());
		Assert.Empty(UnityHost.Errors);
	}

	// The starter pack offer, once it has moved in, closes with one tap on its close button.
	[Fact]
	public void StarterPackOfferClosesWithOneTap()
	{
		UIControllerManager ui = EnterLobby(new Dictionary<string, (string, object)[]> { { "rq_starterpack_list", StarterOffer } });
		Tap(ui.MainLobbyVP.CenterLobbyVP.ShopButton, ui.ShopMenuVP);
		ShopEventPopupVP offer = ui.ShopEventPopupVP;
		// Waits until the popup has stopped moving, so the one tap lands on the settled button.
		Assert.True(Until(() => offer.gameObject.activeSelf && !offer.PositionAnimation.enabled));
		offer.ExitButton.Tap();
		Assert.True(Until(() => !offer.gameObject.activeSelf));
		Assert.Empty(UnityHost.Errors);
	}

	// The player loses a 1:1 match (room 2101, picked from the lobby's list) and the server offers two packs and a gold
	// recharge: back in the lobby, once the match's money is counted, the offer shows; the packs' prices come from the
	// shop sheet and buying one sends its index; declining the offer leads to the recharge, which is asked of the server.
	[Fact]
	public void AllInOfferSellsPacksAndDecliningItLeadsToTheGoldRecharge()
	{
		UIControllerManager ui = EnterLobby(new Dictionary<string, (string, object)[]>
		{
			{ "rq_pvp_register", new[] { ("rs_pvp_register", (object)new { result = 1 }), ("rs_pvp_entry_fee", new { havingMoney = 10000, entryFee = 500 }),
				("rs_pvp_matched", new { }), ("rs_pvp_match_info", new { stageIndex = 2101, userSerial = 2002, nickname = "Rival", grade = 102, lv = 3,
				cueIndex = 1001, cueGrade = 1, cueLevel = 1, cueAdvStat = new[] { 1, 1, 1, 1 } }) } },
			{ "rq_user_info", new[] { ("rs_user_info", (object)new { userSerial = 1001, grade = 101, lv = 1, nickname = "Me", winCnt = new[] { 4, 0, 4 }, playCnt = new[] { 9, 0, 9 } }) } },
			{ "rq_pvp_start", new[] { ("rs_pvp_start", (object)new { }) } },
			{ "rq_pvp_aim_count", new[] { ("rs_pvp_turn_start", (object)new { userSerial = 2002, turnTime = 30000, remainTime = 600000 }),
				("rs_allin", new { shopIndex = 601, shopIndex2 = 602, rechargeGold = 3000 }), ("rs_pvp_result", new { winnerSerial = 2002, result = 1 }), Money(coin: 0) } },
			{ "rq_purchase_item", new[] { ("rs_purchase_item", (object)new { shopIndex = 602 }) } },
			{ "rq_recharge_gold", new[] { Money(coin: 3000) } }
		});
		BallMathConverter.Initialize();	// the rest of GlobalInstance's start, and the login's cue, for the match
		InGameJobTests.MyCue();
		ui = InGameJobTests.PlayRoomMatch(ui);
		Assert.True(UnityHost.RunUntil(() => ui.EventAllInPopupVP.gameObject.activeSelf, 600), string.Join("\n", UnityHost.Errors));
		// The entry fee lost.
		Assert.Equal("-500", ui.MyMatchCardVP.PrizeMoney.text);
		EventAllInPopupVP offer = ui.EventAllInPopupVP;
		Assert.True(offer.gameObject.activeSelf);
		// The pack prices, 1100 and 2200 from the shop sheet, shown as ko-KR currency.
		var won = new System.Globalization.CultureInfo("ko-KR").NumberFormat;
		Assert.Equal(1100f.ToString("c", won), offer.PriceLabel_1.text);
		Assert.Equal(2200f.ToString("c", won), offer.PriceLabel_2.text);
		offer.PurchaseButton_2.Tap();
		Assert.True(Until(() => Sent("rq_purchase_item") == 1));

		UnityHost.RunFrames(15);
		offer.ExitButton.Tap();
		GenericPopup box = Popup<GenericPopup>();
		Assert.Equal(Localization.Get("22000252"), box.PopupText.text);
		box.DeclineButton.Tap();
		EventAllInMoneyPopupVP recharge = ui.EventAllInMoneyPopupVP;
		Assert.True(recharge.gameObject.activeSelf);
		// The recharge amount from rs_allin's rechargeGold.
		Assert.Equal("3000", recharge.AdvertisementCoinAmountLabel.text);
		UnityHost.RunFrames(15);
		recharge.AdvertisementCoinButton.Tap();
		// The recharge's account line takes the coins from 0 to 3000.
		Assert.True(Until(() => GlobalProfileInfo.Instant.storeCoinLabel.text == "3000"));
		Assert.Equal(1, Sent("rq_recharge_gold"));
		Assert.Empty(UnityHost.Errors);
	}

	// The trophy shop opens on the cue tab and lists the cues sold for gold trophies; short of trophies the button
	// only says so; with enough it asks and sends the sale, and the server's answer is told and moves the trophies; the
	// tabs switch the lists.
	[Fact]
	public void TrophyShopSellsTheCueForGoldTrophies()
	{
		UIControllerManager ui = EnterLobby(new Dictionary<string, (string, object)[]>
		{
			{ "rq_purchase_item", new[] { ("rs_purchase_item", (object)new { shopIndex = 701 }), Money(goldTrophy: 10) } }
		}, new[] { 701, 9701, 1 }, new[] { 702, 9702, 1 });
		ProfileMoney money = NetData.Instant.AccountProfile.money;
		// Enough for the cue at 50, short of the one at 120. After buying, 60 - 50 = 10 are left.
		money.GoldTrophy = 60;
		Tap(ui.MainLobbyVP.CenterLobbyVP.TrophyShopButton, ui.PvPShopMenuVP);
		PvPShopMenuVP shop = ui.PvPShopMenuVP;
		CueShopCardVP[] cards = shop.PvPShopCuePiecesVP.GoldTrophyGrid.GetComponentsInChildren<CueShopCardVP>();
		Assert.Equal(new[] { "50", "120" }, cards.Select(c => c.Price.text));

		cards[1].PurchaseButton.Tap();
		Assert.Equal(Localization.Get("22000162"), Toast());
		Assert.Null(Popup<PurchaseConfirmPopupVP>());

		UnityHost.RunFrames(60);
		cards[0].PurchaseButton.Tap();
		// Accepts whatever the confirmation shows; only the outcome is checked.
		Confirm(Popup<PurchaseConfirmPopupVP>().PriceLabel.text);
		Assert.True(Until(() => GlobalProfileInfo.Instant.GoldTrophyLabel.text == "10"));
		Assert.Equal(1, Sent("rq_purchase_item"));
		Assert.Equal(Localization.Get("22000131"), Toast());

		shop.Tap_Messege.Tap();   // the chat messages' tab takes the cue list's place
		Assert.True(shop.PvPShopMessageVP.gameObject.activeSelf);
		Assert.False(shop.PvPShopCuePiecesVP.gameObject.activeSelf);
		Assert.False(shop.Tap_Special.value);
		Assert.Empty(UnityHost.Errors);
	}

	// The trophy shop's avatar tab lists the basic avatar and the table's two (each its own name); one is bought for
	// gold trophies, the server's answer gives it and the card offers to equip it; equipping it goes to the server, whose
	// answer equips it: only its card says so, and the lobby's profile picture is the avatar's.
	[Fact]
	public void TrophyShopAvatarIsBoughtThenEquipped()
	{
		UIControllerManager ui = EnterLobby(new Dictionary<string, (string, object)[]>
		{
			{ "rq_purchase_item", new[] { ("rs_avatar_create", (object)new { avatarSerial = 9002L, avatarIndex = 4002 }), ("rs_purchase_item", new { shopIndex = 1002 }), Money(goldTrophy: 20) } },
			{ "rq_avatar_set", new[] { ("rs_user_update", (object)new { coin = 100000L, goldTrophy = 20, lv = 1, grade = 101, avatar = 4002 }), ("rs_avatar_set", new { result = 0, avatarIndex = 4002 }) } }
		});
		// 100 less the price of 80 leaves the 20 the server reports.
		NetData.Instant.AccountProfile.money.GoldTrophy = 100;
		Tap(ui.MainLobbyVP.CenterLobbyVP.TrophyShopButton, ui.PvPShopMenuVP);
		ui.PvPShopMenuVP.Tap_Avatar.Tap();
		Transform grid = ui.PvPShopMenuVP.PvPShopAvatarVP.GridTransform;
		// The last child with that name is the one taken.
		Func<string, Transform> card = name => grid.Cast<Transform>().Last(c => c.name == name);
		Assert.Equal(new[] { "0_BASIC", "01_4001", "02_4002" }, grid.Cast<Transform>().Select(c => c.name));
		Assert.True(card("01_4001").Find("PURCHASE").gameObject.activeSelf);
		Assert.NotEqual(card("0_BASIC").Find("AvatarName").GetComponent<UILabel>().text, card("01_4001").Find("AvatarName").GetComponent<UILabel>().text);
		Assert.Equal("80", card("02_4002").Find("PURCHASE/PriceNum").GetComponent<UILabel>().text);

		card("02_4002").Find("PURCHASE").GetComponent<UIButtonX>().Tap();
		GenericPopup ask = Popup<GenericPopup>();
		Assert.Equal(string.Format(Localization.Get("22230002"), 80), ask.PopupText.text);
		ask.AcceptButton.Tap();
		Assert.True(Until(() => card("02_4002").Find("READY").gameObject.activeSelf));
		Assert.Equal(Localization.Get("22000105"), Toast());
		UnityHost.RunFrames(2);
		card("02_4002").Find("READY").GetComponent<UIButton>().Tap();
		Assert.True(Until(() => card("02_4002").Find("EQUIP").gameObject.activeSelf));
		Assert.Equal(1, Sent("rq_avatar_set"));
		Assert.False(card("0_BASIC").Find("EQUIP").gameObject.activeSelf);   // only the equipped avatar's card says so
		Assert.True(card("0_BASIC").Find("READY").gameObject.activeSelf);
		// The picture for avatar 4002.
		Assert.Equal("AVATAR_02.png", GlobalProfileInfo.Instant.MainPicture.mainTexture.name);   // the lobby's profile picture
		Assert.Empty(UnityHost.Errors);
	}

	// The trophy shop's message tab lists its two chat packs; one is bought for gold trophies and shows as owned.
	// Its roulette button opens the event page on the roulette.
	[Fact]
	public void TrophyShopSellsAChatPackAndItsRouletteButtonOpensTheRoulette()
	{
		UIControllerManager ui = EnterLobby(new Dictionary<string, (string, object)[]>
		{
			{ "rq_purchase_item", new[] { ("rs_message_pack_create", (object)new { packSerial = 9703L, packIndex = 90060103 }), ("rs_purchase_item", new { shopIndex = 703 }), Money(goldTrophy: 40) } },
			{ "rq_mission_list", new[] { ("rs_mission_list", (object)new { index = new int[0], amount = new int[0], isTaken = new sbyte[0] }) } }
		}, new[] { 701, 9701, 1 }, new[] { 702, 9702, 1 });
		EventJobTests.CheckAttendance(0, 0);   // the login's attendance state, which the event page shows
		// 60 less the pack's 20 leaves the 40 the server reports.
		NetData.Instant.AccountProfile.money.GoldTrophy = 60;
		Tap(ui.MainLobbyVP.CenterLobbyVP.TrophyShopButton, ui.PvPShopMenuVP);
		PvPShopMenuVP shop = ui.PvPShopMenuVP;
		shop.Tap_Messege.Tap();
		ChatPackCardVP[] packs = shop.PvPShopMessageVP.GridTransform.GetComponentsInChildren<ChatPackCardVP>();
		Assert.Equal(new[] { Localization.Get("90060103"), Localization.Get("90060104") }, packs.Select(p => p.TitleLabel.text));
		packs[0].PurchaseButton.Tap();
		Confirm(string.Format(Localization.Get("22000158"), 20, Localization.Get("22044001")));
		Assert.True(Until(() => !packs[0].PurchaseButton.gameObject.activeSelf));
		Assert.Equal(Localization.Get("22000131"), Toast());
		Assert.True(Until(() => GlobalProfileInfo.Instant.GoldTrophyLabel.text == "40"));

		shop.transform.Find("RouletteButton").GetComponent<UIButton>().Tap();
		EventPageVP page = ui.EventPageVP;
		Assert.True(UnityHost.RunUntil(() => page.MainPages[(int)EventPageVP.CurrentMainPage.RoulettePage].gameObject.activeInHierarchy, 60));
		Assert.Empty(UnityHost.Errors);
	}

	// The cue option item popup's shop button (my equipment, a myth cue's open option slot) leads to the daily shop's
	// option tab, which lists the two option items on sale; one is bought through the confirmation and shows sold out.
	[Fact]
	public void OptionItemPopupLeadsToTheDailyShop()
	{
		// The lobby holds cue 5003, the card tapped below.
		UIControllerManager ui = ItemJobTests.EnterLobby(new[] { new long[] { 5003, 1122, 1, 1, 2, 1, 0 } }, new[] { new long[] { 7001, 3100, 1, 1 } });
		// Served after this lobby is entered, unlike this class's own EnterLobby, which serves
		// during the login.
		Serve(new Dictionary<string, (string, object)[]>
		{
			{ "rq_purchase_item", new[] { ("rs_purchase_item", (object)new { shopIndex = 3101, param1 = 0 }), Money(coin: 98000) } }
		});
		Sale(new[] { 3101, 9311, 1 }, new[] { 3102, 9312, 1 });   // the default script's sale list
		Tap(ui.MainLobbyVP.CenterLobbyVP.MyEquipmentButton, ui.MyEquipmentMenuVP);
		ui.MyEquipmentMenuVP.MyEquipmentCueVP.m_ListView.Grid.GetComponentsInChildren<CueMyEquipmentCardVP>().First(c => c.name == "5003").CardButton.Tap();
		UnityHost.RunFrames(30);
		// The first option slot of the cue.
		ui.MyEquipmentMenuVP.UpgradeMenuVP.OptionSocket[0].GetComponent<UIButton>().Tap();
		Assert.True(UnityHost.RunUntil(() => ui.CueOptionItemVP.gameObject.activeSelf, 30));
		UnityHost.RunFrames(15);
		ui.CueOptionItemVP.transform.Find("GotoDailyShopButton").GetComponent<UIButton>().Tap();
		Assert.True(UnityHost.RunUntil(() => ui.ShopMenuVP.ShopDailyVP.gameObject.activeInHierarchy, 120));
		// Going to the shop closes my equipment.
		Assert.False(ui.MyEquipmentMenuVP.gameObject.activeSelf);
		DailyShopCardVP[] options = ui.ShopMenuVP.ShopDailyVP.OptionGridTrn.GetComponentsInChildren<DailyShopCardVP>();
		Assert.True(ui.ShopMenuVP.ShopDailyVP.OptionGridTrn.gameObject.activeInHierarchy);
		Assert.Equal(new[] { Localization.Get("90103001"), Localization.Get("90103002") }, options.Select(o => o.OptionItemName.text));
		// A price of 2000 from 100000 leaves 98000.
		Assert.Equal("2000", options[0].PurchasePrice.text);
		options[0].PurchaseButton.Tap();
		Confirm(string.Format(Localization.Get("22000158"), 2000, Localization.Get("12100203")));
		Assert.True(Until(() => options[0].SoldOut.gameObject.activeSelf));
		Assert.Equal(Localization.Get("22000131"), Toast());
		Assert.True(Until(() => GlobalProfileInfo.Instant.storeCoinLabel.text == "98000"));
		Assert.Empty(UnityHost.Errors);
	}
}
