using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using LordeTec;
using UnityEngine;
using Xunit;

// Shop jobs (C1–C7) driven as the lobby drives them: the lobby scene as the start builds it, the shop's sale data and the
// server's answers arriving through the session, the requests read where the server would read them.
public class ShopJobTests : IDisposable
{
	ServerPeer server;

	public void Dispose()
	{
		if (server != null)
			server.Dispose();
		Environment.SetEnvironmentVariable("BILLIARDS_SERVER_PORT", null);
		TestWorld.Reset();
	}

	// The server's end of the client's connection: reads the requests the client writes.
	internal sealed class ServerPeer : IDisposable
	{
		readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		TcpClient peer;
		NetworkStream stream;

		public ServerPeer()
		{
			listener.Start();
			Environment.SetEnvironmentVariable("BILLIARDS_SERVER_IP", "127.0.0.1");
			Environment.SetEnvironmentVariable("BILLIARDS_SERVER_PORT", ((IPEndPoint)listener.LocalEndpoint).Port.ToString());
			NetworkSession.Instant.Connect();
			peer = listener.AcceptTcpClient();
			stream = peer.GetStream();
			stream.ReadTimeout = 5000;
			Assert.True(UnityHost.RunUntil(() => { System.Threading.Thread.Sleep(1); return NetworkSession.Instant.isConnected(); }, 3000));
		}

		// The next request of class T the client sends (others are skipped); null if none comes.
		public T Next<T>() where T : XProtocol, new()
		{
			var probe = new MDPacket();
			new T().ProcessPacket(probe);
			short id = BitConverter.ToInt16(probe.GetBuffer(), 0);
			var reader = new BinaryReader(stream);
			for (int frames = 0; frames < 300; frames++)
			{
				while (stream.DataAvailable)
				{
					byte[] frame = reader.ReadBytes(reader.ReadInt32());
					if (BitConverter.ToInt16(frame, 0) != id)
						continue;
					var rq = new T();
					rq.ProcessPacket(new MDPacket(frame));
					return rq;
				}
				UnityHost.RunFrames(1);
				System.Threading.Thread.Sleep(1);
			}
			return null;
		}

		public void Dispose()
		{
			peer.Close();
			listener.Stop();
		}
	}

	// The lobby scene as the start builds it (start/LobbyScene.view), after what GlobalInstance starts and a login.
	internal static UIControllerManager EnterLobby()
	{
		UIControllerManager ui = TestWorld.EnterLobby();
		UnityHost.Errors.Clear();
		// the purchase confirmation prefab the lobby's PopupMenu holds
		PopupMenu.Instant.PurchaseConfirmPopup = ViewWiring.Build("PurchaseConfirmPopup", ".: PurchaseConfirmPopupVP\nPopup/CancelButton:\nAcceptButton/Label: UILabel\n");
		return ui;
	}

	// The shop's sale list as the server sends it after login: (table index, serial, remaining buys) per item.
	internal static void SaleData(params int[][] items)
	{
		var rs = new rs_item_sale_data_list
		{
			shopSerial = items.Select(i => (long)i[1]).ToList(), shopIndex = items.Select(i => i[0]).ToList(),
			shopGroupType = items.Select(i => (int)TableUtil.shopTable(i[0]).shop_Group).ToList(),
			remainUpdateTime = items.Select(i => 3600L).ToList(), remainPeriodTime = items.Select(i => 0L).ToList(),
			remainBuyCount = items.Select(i => i[2]).ToList(), hotSale = items.Select(i => (sbyte)0).ToList()
		};
		NetworkSession.Instant.On_rs_item_sale_data_list(UiKitTests.Packet(rs));
		NetworkSession.Instant.On_rs_item_sale_data_list_end(UiKitTests.Packet(new rs_item_sale_data_list_end()));
	}

	static T Popup<T>() where T : Component
	{
		return UnityHost.RootObjects.SelectMany(g => g.GetComponentsInChildren<T>()).LastOrDefault();
	}

	// C1: the recommended tab lists the cue the server has on sale; buying it asks, sends the sale serial, and only the
	// server's answer counts it down and shows the cue obtained; sold out, the button only says so.
	[Fact]
	public void ShopSellsTheCueOnSaleThroughTheServerUntilSoldOut()
	{
		UIControllerManager ui = EnterLobby();
		server = new ServerPeer();
		NetData.Instant.AccountProfile.money.Coin = 10000;
		SaleData(new[] { 401, 9401, 1 });
		ReferenceManager.ShowShopMenu();
		ui.ShopMenuVP.SecondButton.OnClick();
		ui.ShopMenuVP.ShopRecommendedVP.CueButton.OnClick();
		CueShopCardVP card = ui.ShopMenuVP.ShopRecommendedVP.ShopCueVP.GridTransform.GetComponentsInChildren<CueShopCardVP>().Single();
		Assert.Equal("5000", card.Price.text);
		Assert.Equal(string.Format(Localization.Get("22000157"), 1, 0), card.LimitedLabel.text);

		card.PurchaseButton.OnClick();
		PurchaseConfirmPopupVP confirm = Popup<PurchaseConfirmPopupVP>();
		Assert.Equal(string.Format(Localization.Get("22000158"), 5000, Localization.Get("12100203")), confirm.PriceLabel.text);
		UnityHost.RunFrames(10);
		confirm.AcceptButton.OnClick();
		rq_purchase_item rq = server.Next<rq_purchase_item>();
		Assert.Equal(9401, rq.shopSerial);
		Assert.Equal(401, rq.index);
		Assert.False(ui.CueObtainFullPopupVP.gameObject.activeSelf);

		NetworkSession.Instant.On_rs_purchase_item(UiKitTests.Packet(new rs_purchase_item { shopIndex = 401, param1 = 0 }));
		Assert.Equal(string.Format(Localization.Get("22000157"), 0, 0), card.LimitedLabel.text);
		Assert.True(ui.CueObtainFullPopupVP.gameObject.activeSelf);
		Assert.Equal(Localization.Get("90030001"), ui.CueObtainFullPopupVP.CueObtainVP.NameLabel.text);

		UnityHost.RunFrames(30);
		card.PurchaseButton.OnClick();
		Assert.Equal(Localization.Get("22000159"), Popup<GenericToast>().PopupText.text);
		Assert.Null(Popup<PurchaseConfirmPopupVP>());
		Assert.Empty(UnityHost.Errors);
	}

	// C2: the daily tab lists today's offers; a free refresh is asked for and counted by the server's answer, and once the
	// free ones are used up the paid refresh takes its place and clears the sale list at the server.
	[Fact]
	public void DailyShopRefreshesFreeUntilUsedUpThenForGems()
	{
		UIControllerManager ui = EnterLobby();
		server = new ServerPeer();
		NetData.Instant.AccountProfile.money.Cash = 100;
		SaleData(new[] { 110000, 9100, 1 }, new[] { 111012, 9112, 1 }, new[] { 3001, 9301, 1 });
		ReferenceManager.ShowShopMenu();
		ui.ShopMenuVP.ThirdButton.OnClick();
		ShopDailyVP daily = ui.ShopMenuVP.ShopDailyVP;
		DailyShopCardVP offer = daily.GridTransform.GetComponentsInChildren<DailyShopCardVP>().Single();
		Assert.Equal("500", offer.PurchasePrice.text);
		Assert.Equal(string.Format(Localization.Get("22080002"), 1, 3), daily.LimitedLabel.text);
		Assert.True(daily.RefreshButton.gameObject.activeSelf);
		Assert.False(daily.PurchaseRefreshButton.gameObject.activeSelf);

		daily.RefreshButton.OnClick();
		UnityHost.RunFrames(10);
		Popup<PurchaseConfirmPopupVP>().AcceptButton.OnClick();
		rq_purchase_item refresh = server.Next<rq_purchase_item>();
		Assert.Equal(110000, refresh.index);
		Assert.Equal(9100, refresh.shopSerial);
		NetworkSession.Instant.On_rs_purchase_item(UiKitTests.Packet(new rs_purchase_item { shopIndex = 110000, param1 = 0 }));
		Assert.Equal(string.Format(Localization.Get("22080002"), 0, 3), daily.LimitedLabel.text);
		Assert.False(daily.RefreshButton.gameObject.activeSelf);
		Assert.True(daily.PurchaseRefreshButton.gameObject.activeSelf);
		Assert.Equal("10", daily.PurchaseRefreshAmount.text);

		UnityHost.RunFrames(30);
		daily.PurchaseRefreshButton.OnClick();
		UnityHost.RunFrames(10);
		Popup<PurchaseConfirmPopupVP>().AcceptButton.OnClick();
		Assert.Equal(9100, server.Next<rq_clear_item_sale_data>().shopSerial);
		NetworkSession.Instant.On_rs_clear_item_sale_data(UiKitTests.Packet(new rs_clear_item_sale_data()));
		Assert.Equal(Localization.Get("22000105"), Popup<GenericToast>().PopupText.text);
		Assert.Empty(UnityHost.Errors);
	}

	// C3: the character tab offers the free gold draw; drawing asks, sends it, and the server's answer plays the box's
	// reveal, then shows the character drawn; the free draw then waits for its timer and the paid draw takes the button.
	[Fact]
	public void CharacterGachaFreeDrawRevealsTheDrawnCharacter()
	{
		UIControllerManager ui = EnterLobby();
		server = new ServerPeer();
		NetData.Instant.AccountProfile.money.Coin = 10000;
		SaleData(new[] { 801, 9801, 1 }, new[] { 802, 9802, 5 }, new[] { 803, 9803, 1 }, new[] { 804, 9804, 1 }, new[] { 805, 9805, 1 });
		ReferenceManager.ShowShopMenu();
		ui.ShopMenuVP.FourthButton.OnClick();
		UpgradeCardVP gold = ui.ShopMenuVP.ShopCharacterVP.CharacterCardVP.SmallUpgradeCardVP;
		UIButtonX free = gold.PurchaseButton;
		UILabel freeLine = free.transform.Find("L_PurchaseButtonLabel_1").GetComponent<UILabel>();
		Assert.Equal(Localization.Get("22000143"), freeLine.text);
		free.OnClick();
		Assert.Equal(Localization.Get("22000150"), Popup<PurchaseConfirmPopupVP>().PriceLabel.text);
		UnityHost.RunFrames(10);
		Popup<PurchaseConfirmPopupVP>().AcceptButton.OnClick();
		rq_purchase_item rq = server.Next<rq_purchase_item>();
		Assert.Equal(801, rq.index);
		Assert.Equal(9801, rq.shopSerial);

		NetworkSession.Instant.On_rs_reward_item(UiKitTests.Packet(new rs_reward_item_list
		{
			rewardType = 1, rewardParam = 801, itemType = new List<int> { (int)REWARD_REWARD_TYPE.CHAPTER },
			itemIndex = new List<int> { 3100 }, itemAmount = new List<int> { 1 }, param1 = new List<int> { 1 }
		}));
		NetworkSession.Instant.On_rs_purchase_item(UiKitTests.Packet(new rs_purchase_item { shopIndex = 801, param1 = 0, param2 = 3600 }));
		UnityHost.RunFrames(2);
		ReceiveAnimationEvent box = Popup<GachaDirectionVP>().InstantParent.GetComponentInChildren<ReceiveAnimationEvent>();
		box.SendEventMessage("SHOW_FX_LINE");   // the box's animation events
		box.SendEventMessage("SHOW_FX_CARD");
		Assert.False(ui.ObtainItemsFullPopupVP.gameObject.activeSelf);
		UnityHost.RunFrames(50);
		Assert.True(ui.CharacterObtainFullPopupVP.gameObject.activeSelf);
		Assert.Equal(string.Format(Localization.Get("12300015"), 1, Localization.Get("90040001")), ui.ObtainItemsFullPopupVP.X1Animation.NameLabel.text);
		Assert.Equal("5/5", freeLine.text);   // the paid gold draw's count
		Assert.Empty(UnityHost.Errors);
	}

	// C4: a gem pack for real money: the tap asks the server to open a transaction and the billing stand-in never reports
	// a payment, so no receipt goes out and nothing is granted. A receipt the billing does report (the test's own call)
	// goes to the server and is kept until the server settles it (0 or 1); refused as an unknown item (2) it stays, and
	// is sent again when billing starts after the next login (rs_inappcode).
	[Fact]
	public void RealMoneyPurchaseGrantsNothingUntilTheServerConfirmsTheReceipt()
	{
		UIControllerManager ui = EnterLobby();
		server = new ServerPeer();
		ProfileMoney money = NetData.Instant.AccountProfile.money;
		money.Cash = 5;
		IAPReceiptSafe receipts = ScriptSingleton<IAPReceiptSafe>.Instant;
		UIModelManager.CashPurchaseModel = new CashPurchaseModel();   // made at login, after the shop sheet is read
		ReferenceManager.ShowCashShopPopup();
		Transform pack = ui.PurchaseGroupVP.CashGrid.transform.Find("CashTemplate_1");
		Assert.Equal("330", pack.Find("NameLabel").GetComponent<UILabel>().text);
		pack.Find("BG").GetComponent<UIButtonX>().OnClick();
		Assert.Equal(202, server.Next<rq_purchase_item>().index);
		NetworkSession.Instant.On_rs_open_transaction(UiKitTests.Packet(new rs_open_transaction { tranid = 77, marketpid = "gem_330" }));
		Assert.Null(server.Next<rq_confirm_inapp_google>());
		Assert.False(receipts.CheckPendingReceipt());
		Assert.Equal(5, money.Cash);

		NORDEVEXAndroidManager.Instance.NORDEVEXAndroid_NotifyIAPSuccess("{\"orderId\":\"GPA.77\"}&signature77");
		rq_confirm_inapp_google sent = server.Next<rq_confirm_inapp_google>();
		Assert.Equal("{\"orderId\":\"GPA.77\"}", sent.receipt);
		Assert.Equal("signature77", sent.signature);
		Assert.True(receipts.CheckPendingReceipt());
		Assert.Equal(5, money.Cash);

		NetworkSession.Instant.On_rs_confirm_inapp_result(UiKitTests.Packet(new rs_confirm_inapp_result { result = 2, marketpid = "gem_330" }));
		Assert.True(receipts.CheckPendingReceipt());
		NetworkSession.Instant.On_rs_inappcode(UiKitTests.Packet(new rs_inappcode { inappcode = "billing" }));
		Assert.Equal("signature77", server.Next<rq_confirm_inapp_google>().signature);
		NetworkSession.Instant.On_rs_confirm_inapp_result(UiKitTests.Packet(new rs_confirm_inapp_result { result = 0, gemcount = 330 }));
		Assert.False(receipts.CheckPendingReceipt());
		Assert.Equal(5, money.Cash);
		Assert.Empty(UnityHost.Errors);
	}

	// C5: after an all-in loss the server offers two packs and a gold recharge: the packs' prices come from the shop sheet
	// and buying one sends its index; declining the offer leads to the recharge, which is asked of the server.
	[Fact]
	public void AllInOfferSellsPacksAndDecliningItLeadsToTheGoldRecharge()
	{
		UIControllerManager ui = EnterLobby();
		server = new ServerPeer();
		NetData.Instant.AccountProfile.money.Coin = 0;
		NetworkSession.Instant.On_rs_allin(UiKitTests.Packet(new rs_allin { shopIndex = 601, shopIndex2 = 602, rechargeGold = 3000 }));
		ReferenceManager.ShowEventAllInPopup();
		EventAllInPopupVP offer = ui.EventAllInPopupVP;
		Assert.True(offer.gameObject.activeSelf);
		var won = new System.Globalization.CultureInfo("ko-KR").NumberFormat;
		Assert.Equal(1100f.ToString("c", won), offer.PriceLabel_1.text);
		Assert.Equal(2200f.ToString("c", won), offer.PriceLabel_2.text);
		offer.PurchaseButton_2.OnClick();
		rq_purchase_item rq = server.Next<rq_purchase_item>();
		Assert.Equal(602, rq.index);

		UnityHost.RunFrames(15);
		offer.ExitButton.OnClick();
		GenericPopup box = Popup<GenericPopup>();
		Assert.Equal(Localization.Get("22000252"), box.PopupText.text);
		box.DeclineButton.OnClick();
		EventAllInMoneyPopupVP recharge = ui.EventAllInMoneyPopupVP;
		Assert.True(recharge.gameObject.activeSelf);
		Assert.Equal("3000", recharge.AdvertisementCoinAmountLabel.text);
		UnityHost.RunFrames(15);
		recharge.AdvertisementCoinButton.OnClick();
		Assert.NotNull(server.Next<rq_recharge_gold>());
		Assert.Empty(UnityHost.Errors);
	}

	// C6: a ten-card draw's result: the items popup turns the cards over one after another and can't be closed before the
	// last is shown (of the list the server sends for a card draw, every second entry is a card).
	[Fact]
	public void ObtainedItemsPopupTurnsEachCardAndClosesOnlyAfterTheLast()
	{
		UIControllerManager ui = EnterLobby();
		List<int> twenty = Enumerable.Range(0, 20).ToList();
		NetworkSession.Instant.On_rs_reward_item(UiKitTests.Packet(new rs_reward_item_list
		{
			rewardType = 1, rewardParam = 503, itemType = twenty.Select(i => (int)REWARD_REWARD_TYPE.MATERIAL).ToList(),
			itemIndex = twenty.Select(i => i == 19 ? 2 : 1).ToList(), itemAmount = twenty.Select(i => i / 2 + 1).ToList(),
			param1 = twenty.Select(i => 0).ToList(), param2 = twenty.Select(i => 0).ToList()
		}));
		ReferenceManager.ReceivedGachaData();   // the draw's reveal has ended
		ObtainItemsFullPopupVP popup = ui.ObtainItemsFullPopupVP;
		Assert.True(popup.UpgradeCardx10.activeSelf);
		Assert.Equal("x1", popup.PartAnimations()[0].CountLabel.text);
		Assert.True(string.IsNullOrEmpty(popup.PartAnimations()[1].CountLabel.text));
		popup.FreeAcceptButton.OnClick();
		Assert.True(popup.gameObject.activeSelf);

		UnityHost.RunFrames(90);
		Assert.Equal(Localization.Get("90100002"), popup.PartAnimations()[9].NameLabel.text);
		Assert.Equal("x10", popup.PartAnimations()[9].CountLabel.text);
		popup.FreeAcceptButton.OnClick();
		Assert.False(popup.gameObject.activeSelf);
		Assert.Empty(UnityHost.Errors);
	}

	// C7: the trophy shop lists the cue sold for gold trophies; short of trophies the button only says so, with enough
	// it asks and sends the sale, and the server's answer is told.
	[Fact]
	public void TrophyShopSellsTheCueForGoldTrophies()
	{
		UIControllerManager ui = EnterLobby();
		server = new ServerPeer();
		ProfileMoney money = NetData.Instant.AccountProfile.money;
		SaleData(new[] { 701, 9701, 1 });
		ReferenceManager.ShowPvPShopMenu();
		PvPShopMenuVP shop = ui.PvPShopMenuVP;
		shop.Tap_Special.value = true;
		shop.Toggle_ShopType(shop.Tap_Special);
		CueShopCardVP card = shop.PvPShopCuePiecesVP.GoldTrophyGrid.GetComponentsInChildren<CueShopCardVP>().Single();
		Assert.Equal("50", card.Price.text);

		money.GoldTrophy = 49;
		card.PurchaseButton.OnClick();
		Assert.Equal(Localization.Get("22000162"), Popup<GenericToast>().PopupText.text);
		Assert.Null(Popup<PurchaseConfirmPopupVP>());

		money.GoldTrophy = 50;
		UnityHost.RunFrames(30);
		card.PurchaseButton.OnClick();
		UnityHost.RunFrames(10);
		Popup<PurchaseConfirmPopupVP>().AcceptButton.OnClick();
		rq_purchase_item rq = server.Next<rq_purchase_item>();
		Assert.Equal(701, rq.index);
		Assert.Equal(9701, rq.shopSerial);
		NetworkSession.Instant.On_rs_purchase_item(UiKitTests.Packet(new rs_purchase_item { shopIndex = 701 }));
		Assert.Equal(Localization.Get("22000131"), Popup<GenericToast>().PopupText.text);
		Assert.Empty(UnityHost.Errors);
	}
}
