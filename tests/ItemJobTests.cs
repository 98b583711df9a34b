/*
 * Drives the lobby's cue, character and library screens through their buttons, then checks two
 * things: the requests the client writes to a socket, and the UI and model state after server
 * answers are fed in. Each test builds a lobby with EnterLobby, which passes cue, character and
 * equip packets to NetworkSession's handlers. Tests that need to read requests then call Connect,
 * which points the session at a loopback TcpListener so Sent<T> can parse what the client wrote.
 * Server answers are given by calling the session's On_rs_* handlers directly with packets from
 * UiKitTests.Packet; the test then runs frames and reads labels and models. Dispose closes the
 * socket pair and calls TestWorld.Reset after each test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using LordeTec;
using UnityEngine;
using Xunit;

// Cue and character jobs and the library, driven in the lobby the program builds
// (start/LobbyScene.view); what a button sends is read off the wire, the server's answer comes through the session.
public class ItemJobTests : IDisposable
{
	/// <summary>
	/// Created by Connect on a free loopback port; it stays null in tests that never connect, which
	/// is why Dispose checks it.
	/// </summary>
	TcpListener listener;
	/// <summary>
	/// The connection the session opened, as accepted on the listener's side; its stream carries
	/// every request the client writes.
	/// </summary>
	TcpClient peer;
	/// <summary>
	/// Reads length-prefixed frames from peer's stream for Sent&lt;T&gt;; it exists only after
	/// Connect.
	/// </summary>
	BinaryReader wire;

	/// <summary>
	/// xUnit makes a new instance for each test and disposes it afterwards, so every fact starts
	/// with no socket and ends with the shared world reset.
	/// </summary>
	public void Dispose()
	{
		// The accepted connection closes before the listener stops; both fields stay null when
		// Connect was not called.
		if (peer != null) peer.Close();
		if (listener != null) listener.Stop();
		TestWorld.Reset();
	}

	// The lobby as start/ builds it, with my cues (serial, index, grade, level[, option slots]) and characters (serial, index,
	// grade, level) loaded as the server sends them; the first of each equipped.
	internal static UIControllerManager EnterLobby(long[][] cues, long[][] chars)
	{
		// The callback passed to TestWorld.EnterLobby is where the account's money, cues,
		// characters and equipment are filled in as server packets.
		UIControllerManager ui = TestWorld.EnterLobby(() =>
		{
			Profile me = NetData.Instant.AccountProfile;
			// Every test starts with 1000 cash; tests that need coin or crystals set those fields
			// themselves later.
			me.money.Cash = 1000;
			LoadCues(cues);
			LoadCharacters(chars);
			// cues must hold at least one row, because cues[0] is read here and below. With no
			// characters, the main slot is sent as 0. The three entries are the main slot and two
			// mate slots, and both mate slots start empty.
			NetworkSession.Instant.On_rs_equip_info(UiKitTests.Packet(new rs_equip_info
				{ cueSerial = cues[0][0], charSerial = new List<long> { chars.Length > 0 ? chars[0][0] : 0, 0, 0 } }));
			// The equipped cue is also written straight into the profile; the first test checks
			// that this value stays 5001 until rs_cue_change arrives.
			me.account.equippedCueSerial = cues[0][0];
			NetworkSession.Instant.On_rs_item_sale_data_list_end(UiKitTests.Packet(new rs_item_sale_data_list_end()));   // the shop's counts
		});
		UnityHost.Errors.Clear();      // the other lobby screens' start is not these jobs'
		return ui;
	}

	/// <summary>
	/// Sends one rs_cue_load page that spreads each cue row into parallel lists, then sends the
	/// load-end packet. Row entries 0 to 3 are serial, index, grade and level; entries 4 to 6, when
	/// present, fill option slots 1 to 3 and otherwise default to 0. Experience, dates and destroy
	/// fields are 0, and all four advanced stats are level 1. Example: { 5003, 1122, 1, 1, 2, 1, 0
	/// } gives cueSlot1 = 2, cueSlot2 = 1, cueSlot3 = 0.
	/// </summary>
	internal static void LoadCues(params long[][] cues)
	{
		// ints maps every cue row through f into a List<int>, so each list has exactly as many
		// entries as there are cues.
		Func<Func<long[], int>, List<int>> ints = f => cues.Select(f).ToList();
		NetworkSession.Instant.On_rs_cue_load(UiKitTests.Packet(new rs_cue_load
		{
			pageIndex = 0, cueSerial = cues.Select(c => c[0]).ToList(), cueIndex = ints(c => (int)c[1]), cueGrade = ints(c => (int)c[2]),
			cueLevel = ints(c => (int)c[3]), cueExp = cues.Select(c => 0L).ToList(), cueAdvStat1 = ints(c => 1), cueAdvStat2 = ints(c => 1),
			cueAdvStat3 = ints(c => 1), cueAdvStat4 = ints(c => 1), createDate = cues.Select(c => 0L).ToList(), destroyType = ints(c => 0),
			destroyTime = cues.Select(c => 0L).ToList(), cueSlot1 = ints(c => c.Length > 4 ? (int)c[4] : 0),
			cueSlot2 = ints(c => c.Length > 5 ? (int)c[5] : 0), cueSlot3 = ints(c => c.Length > 6 ? (int)c[6] : 0)
		}));
		// The end packet follows the single page 0, so all cues arrive in one page.
		NetworkSession.Instant.On_rs_cue_load_end(UiKitTests.Packet(new rs_cue_load_end()));
	}

	/// <summary>
	/// Same shape as LoadCues for characters: serial, index, grade and level per row, experience
	/// and dates 0, then the end packet. Tests also call it after reading an rq_char_load, as the
	/// answer to the client's reload.
	/// </summary>
	internal static void LoadCharacters(params long[][] chars)
	{
		NetworkSession.Instant.On_rs_char_load(UiKitTests.Packet(new rs_char_load
		{
			pageIndex = 0, charSerial = chars.Select(c => c[0]).ToList(), charIndex = chars.Select(c => (int)c[1]).ToList(),
			charGrade = chars.Select(c => (int)c[2]).ToList(), charLevel = chars.Select(c => (int)c[3]).ToList(),
			charExp = chars.Select(c => 0L).ToList(), createDate = chars.Select(c => 0L).ToList()
		}));
		NetworkSession.Instant.On_rs_char_load_end(UiKitTests.Packet(new rs_char_load_end()));
	}

	// Connects the session to a listener standing in for the server: Sent<T>() reads what the client sent.
	void Connect()
	{
		// Port 0 lets the OS pick a free port; the real port is read back from LocalEndpoint
		// below.
		listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		// The address and port are given through these environment variables before the session
		// connects.
		Environment.SetEnvironmentVariable("BILLIARDS_SERVER_IP", "127.0.0.1");
		Environment.SetEnvironmentVariable("BILLIARDS_SERVER_PORT", ((IPEndPoint)listener.LocalEndpoint).Port.ToString());
		NetworkSession.Instant.Connect();
		// Blocks until the session's connection reaches the listener; AcceptTcpClient has no
		// timeout of its own.
		peer = listener.AcceptTcpClient();
		// Every later read in Sent<T> is bounded to 5000 ms: a request that is never written ends
		// in an IOException rather than a wait without end.
		peer.GetStream().ReadTimeout = 5000;
		wire = new BinaryReader(peer.GetStream());
		// Accepting the socket does not by itself mean the session has marked itself connected, so
		// frames are run through UnityHost.RunUntil, with a limit of 1000, until isConnected
		// holds.
		Assert.True(UnityHost.RunUntil(() => NetworkSession.Instant.isConnected(), 1000));
	}

	/// <summary>
	/// Returns the next request of type T the client wrote and skips any frames before it. Each
	/// frame is an Int32 length followed by that many bytes, and the first two bytes are the
	/// protocol id. A fresh T supplies the id to look for, and another T parses the matching frame.
	/// Skipped frames are consumed, so asking for an earlier request after a later one waits until
	/// the read timeout.
	/// </summary>
	T Sent<T>() where T : XProtocol, new()
	{
		short id = new T().ProtocolID;
		while (true)
		{
			// BinaryReader reads the length as a little-endian Int32, then reads that many bytes
			// as one frame.
			byte[] frame = wire.ReadBytes(wire.ReadInt32());
			// Any frame whose id differs from T's is dropped and the loop reads the next one.
			if (BitConverter.ToInt16(frame, 0) != id)
				continue;
			var rq = new T();
			// The whole frame, id included, is wrapped in an MDPacket for T to parse.
			rq.ProcessPacket(new MDPacket(frame));
			return rq;
		}
	}

	/// <summary>
	/// Text of the last GenericToast under the center anchor, or null when none exists. The true
	/// argument includes inactive toasts, so one that has already hidden still counts.
	/// </summary>
	static string Toast()
	{
		GenericToast toast = GlobalUIRoot.Instant.objCenterAnchor.GetComponentsInChildren<GenericToast>(true).LastOrDefault();
		return toast == null ? null : toast.PopupText.text;
	}

	/// <summary>
	/// Row builders for EnterLobby. Every Cue uses table index 1001 and every Char uses 3100, so
	/// rows built this way differ only in serial, grade and level.
	/// </summary>
	static long[] Cue(long serial, int grade, int level) { return new long[] { serial, 1001, grade, level }; }
	static long[] Char(long serial, int grade, int level) { return new long[] { serial, 3100, grade, level }; }

	// A tap on a control of the lobby's view, then the frames its screen needs to move in.
	static void Tap(UIButton button)
	{
		// After the tap, 30 frames run so the screen's changes and list rebuilds take place before
		// the test reads anything.
		button.Tap();
		UnityHost.RunFrames(30);
	}

	/// <summary>
	/// For controls found by path. The control must carry a UIButton, since the tap is made on what
	/// GetComponent returns.
	/// </summary>
	static void Tap(Transform control)
	{
		Tap(control.GetComponent<UIButton>());
	}

	// The cards of a list as they show, once the list has filled (it fills over frames after its screen opens).
	static CueMyEquipmentCardVP[] CueCards(UIControllerManager ui)
	{
		// Waits, with a limit of 300, for the grid to hold at least one card, then reads the
		// cards. RunUntil's result is ignored, so an empty array comes back instead of a failure.
		UnityHost.RunUntil(() => ui.MyEquipmentMenuVP.MyEquipmentCueVP.m_ListView.Grid.GetComponentsInChildren<CueMyEquipmentCardVP>().Length > 0, 300);
		return ui.MyEquipmentMenuVP.MyEquipmentCueVP.m_ListView.Grid.GetComponentsInChildren<CueMyEquipmentCardVP>();
	}

	/// <summary>
	/// Takes (table index, amount) pairs and sends them as one rs_material_load, with each serial
	/// set to 9000 plus the index. The argument count must be even, since indexAmount[i + 1] is
	/// read. Example: LoadMaterials(2000, 1, 2001, 1) loads serial 11000 with amount 1 and serial
	/// 11001 with amount 1, which is why later requests carry serials like 11000.
	/// </summary>
	static void LoadMaterials(params int[] indexAmount)
	{
		var load = new rs_material_load { materialSerial = new List<long>(), materialIndex = new List<int>(), materialAmount = new List<int>(), createDate = new List<long>() };
		for (int i = 0; i < indexAmount.Length; i += 2)
		{
			load.materialSerial.Add(9000 + indexAmount[i]);
			load.materialIndex.Add(indexAmount[i]);
			load.materialAmount.Add(indexAmount[i + 1]);
			load.createDate.Add(0);
		}
		NetworkSession.Instant.On_rs_material_load(UiKitTests.Packet(load));
	}

	[Fact]
	public void MyEquipmentListsMyCuesAndEquipsTheChosenOneWhenTheServerAgrees()
	{
		// Two cues, the first equipped by EnterLobby. Material 2003 is loaded before Connect so
		// the consumables tab can show it later.
		UIControllerManager ui = EnterLobby(new[] { Cue(5001, 1, 1), Cue(5002, 2, 5) }, new[] { Char(7001, 1, 1) });
		LoadMaterials(2003, 4);
		Connect();
		Tap(ui.MainLobbyVP.CenterLobbyVP.MyEquipmentButton);
		Assert.True(ui.MyEquipmentMenuVP.MyEquipmentCueVP.gameObject.activeSelf);
		CueMyEquipmentCardVP[] cards = CueCards(ui);
		// Card objects are named after their cue serials, so their names give the list order.
		Assert.Equal(new[] { "5001", "5002" }, cards.Select(c => c.name));
		// The equipped card shows its Using mark and hides its use button.
		Assert.True(cards[0].Using.activeSelf);
		Assert.False(cards[0].UseButton.gameObject.activeSelf);
		Assert.Equal("Lv. 5", cards[1].LvlLabel.text);

		cards[1].UseButton.Tap();
		// The tap writes rq_cue_change with the chosen serial and changes nothing locally yet.
		Assert.Equal(5002, Sent<rq_cue_change>().cueSerial);
		Assert.Equal(5001, NetData.Instant.AccountProfile.account.equippedCueSerial);   // not before the server's answer

		// Only after this answer does CueModel.MyCue become 5002; the list is then rebuilt with
		// 5002 first, and the old cue's use button comes back.
		NetworkSession.Instant.On_rs_cue_change(UiKitTests.Packet(new rs_cue_change
			{ userSerial = 1001, cueSerial = 5002, cueIndex = 1001, cueGrade = 2, cueLevel = 5, cueAdvStat = new List<int> { 1, 1, 1, 1 } }));
		Assert.Equal(5002, CueModel.MyCue.ThisCueData.Serial);
		cards = CueCards(ui);
		Assert.Equal(new[] { "5002", "5001" }, cards.Select(c => c.name));
		Assert.True(cards[0].Using.activeSelf);
		Assert.True(cards[1].UseButton.gameObject.activeSelf);

		// the other tabs: my materials as cards, my message packs; a cue's grade popup shows its six grades
		MyEquipmentMenuVP menu = ui.MyEquipmentMenuVP;
		Tap(menu.ConsumablesButton);
		Assert.True(menu.MyEquipmentConsumablesVP.gameObject.activeSelf);
		MaterialsCardVP material = menu.MyEquipmentConsumablesVP.GridTransform.GetComponentsInChildren<MaterialsCardVP>().Single();
		// The material card is named by its table index, 2003, and shows the loaded amount, 4.
		Assert.Equal(new[] { "2003", "4" }, new[] { material.name, material.OwnAmountLabel.text });
		Tap(menu.MessageButton);
		Assert.True(menu.MyEquipmentMessageVP.gameObject.activeSelf);
		Assert.False(menu.MyEquipmentConsumablesVP.gameObject.activeSelf);
		Tap(menu.CueButton);
		Tap(CueCards(ui)[0].CardButton);
		Tap(menu.UpgradeMenuVP.DefaultGradeButton);
		Assert.True(ui.CueGradePopupVP.gameObject.activeSelf);
		// Entries whose owned label is empty are left out of the count.
		Assert.Equal(6, ui.CueGradePopupVP.ScrollVP.CueDataVP().Count(g => g.OwnedLabel.text != ""));
		Assert.Empty(UnityHost.Errors);
	}

	// Opens the upgrade menu of a cue as its card in My Equipment does.
	static UpgradeMenuVP OpenUpgradeMenu(UIControllerManager ui, string serial)
	{
		// Needs the lobby on its main screen. Because the list fills over frames, it waits until
		// the card with the given serial exists, then taps its card button and returns the upgrade
		// menu held by MyEquipmentMenuVP.
		Tap(ui.MainLobbyVP.CenterLobbyVP.MyEquipmentButton);
		// This assertion fails here if the serial is never listed, before First below could throw.
		Assert.True(UnityHost.RunUntil(() => CueCards(ui).Any(c => c.name == serial), 300));
		Tap(CueCards(ui).First(c => c.name == serial).CardButton);
		return ui.MyEquipmentMenuVP.UpgradeMenuVP;
	}

	// The upgrade menu of my only cue (a basic grade-1 cue at the given level), with the given materials (index, amount …).
	UpgradeMenuVP UpgradeMenuOfMyCue(out UIControllerManager ui, int level, params int[] materials)
	{
		// Order matters: the lobby is built, materials are loaded, and Connect runs, so the menu
		// opens with the materials already known and requests can be read.
		ui = EnterLobby(new[] { Cue(5001, 1, level) }, new[] { Char(7001, 1, 1) });
		LoadMaterials(materials);
		Connect();
		return OpenUpgradeMenu(ui, "5001");
	}

	// Growth cards level a cue up; the code's own message when none is chosen.
	[Fact]
	public void CueLevelUpFillsGrowthCardsSendsThemAndShowsTheNewLevel()
	{
		UIControllerManager ui;
		// A level-1 cue with three of material 2000, which loads as serial 11000.
		UpgradeMenuVP upgrade = UpgradeMenuOfMyCue(out ui, 1, 2000, 3);
		Assert.Equal("Lv. 1", upgrade.CueTopLvl.text);
		// With no growth card chosen, level-up only toasts and sends nothing.
		Tap(upgrade.LevelUpButton);
		Assert.Equal(Localization.Get("22000056"), Toast());

		Tap(upgrade.AutoFillButton);
		Assert.Equal("300", upgrade.UpgradeCost.text);         // three small cards, 100 gold each
		Assert.Equal("2", upgrade.LvlUpReadyLvlLabel.text);    // 150 exp: level 2
		// 299 coin is one short of the 300 cost shown above.
		NetData.Instant.AccountProfile.money.Coin = 299;
		Tap(upgrade.LevelUpButton);
		Assert.Equal(Localization.Get("10400001"), Toast());  // too little gold: the coin shop opens
		Assert.True(ui.PurchaseGroupVP.gameObject.activeSelf);
		// The gold grid has one child for each GOLD row of the shop table.
		Assert.Equal(TableUtil.ShopTableByType[CashShopTableType.GOLD].Count, ui.PurchaseGroupVP.GoldGrid.transform.childCount);
		NetData.Instant.AccountProfile.money.Coin = 300;
		Tap(upgrade.LevelUpButton);
		rq_cue_enhance sent = Sent<rq_cue_enhance>();
		Assert.Equal(5001, sent.cueSerial);
		// Serial 11000 is 9000 + 2000, the material loaded earlier, and all three cards go in one
		// request.
		Assert.Equal(new long[] { 11000 }, sent.materialSerial);
		Assert.Equal(new[] { 3 }, sent.materialAmount);

		// The answer puts the cue at level 2 with 50 experience; 120 frames pass before the labels
		// are read.
		NetworkSession.Instant.On_rs_cue_enhance(UiKitTests.Packet(new rs_cue_enhance { result = 0, cueSerial = 5001, cueLevel = 2, cueExp = 50 }));
		UnityHost.RunFrames(120);
		Assert.Equal(2, CueModel.MyCueData[5001].CurrLvl);
		Assert.Equal("Lv. 2", upgrade.CueTopLvl.text);
		Assert.Equal("50/200", upgrade.CueExp.text);
		// stat reads the Amount label at a row's path under CueSpec; the row must exist, or
		// GetComponent is called on null.
		Func<string, string> stat = row => upgrade.CueSpec.Find(row + "/TextAnimation/Amount").GetComponent<UILabel>().text;
		Assert.StartsWith(Localization.Get("11500201") + " +", stat("Spin"));   // each stat on its own row
		Assert.StartsWith(Localization.Get("11500202") + " +", stat("Aim"));
		Assert.Empty(UnityHost.Errors);
	}

	// Auto fill without growth cards shows the code's message and the three cards' info: each card and the rooms it
	// drops in (Drop rows by the rooms' game_DropIndex, three at most, as room logos); its exit button closes it.
	[Fact]
	public void AutoFillWithoutGrowthCardsShowsTheCardsAndWhereTheyDrop()
	{
		UIControllerManager ui;
		// No materials are passed, so auto fill has nothing to pick.
		UpgradeMenuVP upgrade = UpgradeMenuOfMyCue(out ui, 1);
		Tap(upgrade.AutoFillButton);
		Assert.Equal(Localization.Get("22000055"), Toast());
		CueUpgradeCardInfoPopupVP popup = ui.CueUpgradeCardInfoPopupVP;
		Assert.True(popup.gameObject.activeSelf);
		Assert.Equal(new[] { "큐 성장 카드(소)", "큐 성장 카드(중)", "큐 성장 카드(대)" }, popup.MaterialNameLabel().Select(l => l.text));
		Assert.Equal(new[] { "CueCard_S", "CueCard_M", "CueCard_L" }, popup.MaterialImage().Select(s => s.spriteName));
		// rooms(i) joins the texture names of card i's active room icons, so hidden icon slots are
		// left out of the string.
		Func<int, string> rooms = i => string.Join(" ", popup.ObtainAreaTypeTextures()[i].Where(t => t.gameObject.activeSelf).Select(t => t.mainTexture.name));
		Assert.Equal("Room1Logo_3Cushion Room2Logo_3Cushion Room2Logo_3Cushion", rooms(0));   // 2101, 2102, 2103
		Assert.Equal("Room2Logo_3Cushion Room2Logo_3Cushion Room3Logo_3Cushion", rooms(1));   // 2102, 2103, 2120 (of four)
		Assert.Equal("Room3Logo_3Cushion Room2Logo_3Cushion", rooms(2));                      // 2120, 2192
		Tap(popup.ExitButton);
		Assert.False(popup.gameObject.activeSelf);
		Assert.Empty(UnityHost.Errors);
	}

	// A cue at its grade's top level takes the same cue at the same grade (CueEvolution's material) to grade up.
	[Fact]
	public void MaxLevelCueUpgradesItsGradeWithTheSameCueAsMaterial()
	{
		// 5001 has table index 1122, unlike the three 1001 cues, and is the equipped one. 5002 is
		// grade 1 at level 10, 5003 is grade 1 at level 3, and 5004 is grade 2.
		UIControllerManager ui = EnterLobby(new[] { new long[] { 5001, 1122, 1, 1 }, Cue(5002, 1, 10), Cue(5003, 1, 3), Cue(5004, 2, 1) },
			new[] { Char(7001, 1, 1) });
		Connect();
		UpgradeMenuVP upgrade = OpenUpgradeMenu(ui, "5002");
		// The level-10 grade-1 cue shows FullUpgrade, with an upgrade cost of 1000.
		Assert.True(upgrade.FullUpgrade.activeSelf);
		Assert.Equal("1000", upgrade.UpgradeCost.text);
		Tap(upgrade.CueUpgradeButton);
		// With no material cue chosen, the upgrade button only toasts.
		Assert.Equal(Localization.Get("22000057"), Toast());

		Tap(upgrade.AutoFillButton);                           // the grade-1 basic cue, not the grade-2 one
		Tap(upgrade.CueUpgradeButton);
		rq_cue_upgrade sent = Sent<rq_cue_upgrade>();
		Assert.Equal(5002, sent.cueSerial);
		// Only 5003 is sent: the grade-2 5004 and the 1122 cue 5001 are not picked as material.
		Assert.Equal(new long[] { 5003 }, sent.materialCueSerial);
		Assert.Empty(UnityHost.Errors);
	}

	// A cue's disassemble button; the equipped one stays.
	[Fact]
	public void DisassemblingACueShowsWhatItGivesBackAndRemovesItOnceTheServerAgrees()
	{
		// 5001 comes first and is equipped; 5002 is grade 2 at level 5.
		UIControllerManager ui = EnterLobby(new[] { Cue(5001, 1, 1), Cue(5002, 2, 5) }, new[] { Char(7001, 1, 1) });
		// Materials 2000 and 2001 load as serials 11000 and 11001, the serials the deconstruct
		// answer names.
		LoadMaterials(2000, 1, 2001, 1);
		Connect();
		Tap(ui.MainLobbyVP.CenterLobbyVP.MyEquipmentButton);
		CueDisassemblePopupVP popup = ui.CueDisassemblePopupVP;
		// Disassembling the equipped card gives a toast, and the popup stays closed.
		Tap(CueCards(ui)[0].DisassembleButton);
		Assert.Equal(Localization.Get("22000377"), Toast());
		Assert.False(popup.gameObject.activeSelf);

		Tap(CueCards(ui)[1].DisassembleButton);
		Assert.True(popup.gameObject.activeSelf);
		Assert.Equal("x50", popup.CrystalAmount.text);               // the crystals of level 5
		Assert.Equal(new[] { "x1", "x8" }, popup.DisassembledPartsCountLabels().Take(2).Select(l => l.text));  // 30% of its exp as cards
		Assert.False(popup.DisassembledPartsBGSprites()[2].gameObject.activeSelf);

		popup.DisassembleButton.Tap();
		Assert.Equal(5002, Sent<rq_cue_deconstruct>().cueSerial);
		// Material updates arrive before the deconstruct result. Serial 11000 is set to 9, and
		// MaterialCount(2000) later reads that amount by table index.
		NetworkSession.Instant.On_rs_material_update(UiKitTests.Packet(new rs_material_update { materialSerial = 11001, materialAmount = 2 }));
		NetworkSession.Instant.On_rs_material_update(UiKitTests.Packet(new rs_material_update { materialSerial = 11000, materialAmount = 9 }));
		NetworkSession.Instant.On_rs_cue_deconstruct(UiKitTests.Packet(new rs_cue_deconstruct
			{ result = 0, cueSerial = 5002, materialSerial = new List<int> { 11001, 11000 }, materialAmount = new List<int> { 1, 8 } }));
		// After the result, the popup is closed, the obtained-items popup lists the returned
		// parts, and 5002 leaves both MyCueData and the card list.
		UnityHost.RunFrames(30);
		Assert.False(popup.gameObject.activeSelf);
		ObtainItemsFullPopupVP obtained = ui.ObtainItemsFullPopupVP;
		Assert.True(obtained.Disassemble.activeInHierarchy);
		Assert.Equal(new[] { "x1", "x8" }, obtained.DisassembledPartsCountLabels().Take(2).Select(l => l.text));
		Assert.Equal(9, InventoryModel.MaterialCount(2000));
		Assert.False(CueModel.MyCueData.ContainsKey(5002));
		Assert.Equal(new[] { "5001" }, CueCards(ui).Select(c => c.name));
		Assert.Empty(UnityHost.Errors);
	}

	// The library lists the table's cues, the myth cue in its own grid (a card opens its details), every character,
	// message pack and rune with their texts.
	[Fact]
	public void LibraryListsEveryEntryOfEachTabAndOpensACuesDetails()
	{
		// No Connect here: nothing is read off the wire. 5004 is a grade-6, level-60 cue of index
		// 1122.
		UIControllerManager ui = EnterLobby(new[] { Cue(5001, 1, 1), new long[] { 5004, 1122, 6, 60 } }, new[] { Char(7001, 1, 1) });
		Tap(ui.MainLobbyVP.CenterLobbyVP.LibraryButton);
		LibraryMenuVP library = ui.LibraryMenuVP;
		Assert.Equal(GeneralUtils.GetMenuTitle(UIDefine.LibraryTitle, UIDefine.Cue), library.TitleLabel.text);
		// The regular grid lists only index 1001; 1122 shows in the myth grid instead.
		Assert.Equal(new[] { "1001" }, library.LibraryCueVP.GridTransform.GetComponentsInChildren<CueLibraryCardVP>().Select(c => c.name));
		// The grade-1 cue 5001 of index 1001 still leaves that library entry unowned.
		Assert.False(UIModelManager.LibraryCueMenu.LibraryCueDatas[1001].Owned);
		Tap(library.LibraryCueVP.mythButton);
		CueLibraryCardVP myth = library.LibraryCueVP.MythGridTrn.GetComponentsInChildren<CueLibraryCardVP>().Single();
		// The expected name is built the same way, from table row 1122 at grade 6.
		Assert.Equal(CueUtils.CueName(CueModel.CreateLibraryCueData(TableUtil.cueTable(1122), 6)), myth.NameLabel.text);
		Assert.True(UIModelManager.LibraryCueMenu.LibraryCueDatas[1122].Owned);    // owned at its full grade
		Assert.Equal("골드 획득량 10% 증가", myth.SetEffectNotice.text);   // its set's effect (SetEffect 1)

		Tap(library.CharacterButton);
		Assert.Equal(new[] { Localization.Get("90040001"), Localization.Get("90040002") }, library.LibraryCharacterVP.GridTransform
			.GetComponentsInChildren<CharacterCardLibraryVP>().Select(c => c.CharData.Name));
		Tap(library.MessageButton);
		Assert.Equal(new[] { Localization.Get("90060001"), Localization.Get("90060006") }, library.LibraryMessageVP.GridTransform
			.GetComponentsInChildren<ChatPackCardVP>().Select(c => c.TitleLabel.text).Take(2));   // the basic pack and the next, then the shops' packs
		Tap(library.OptionItemButton);
		// runes(part) reads the label at the given path in each rune row, in grid order.
		Func<string, string[]> runes = part => library.LibraryRuneVP.GridTransform.Cast<Transform>().Select(r => r.Find(part).GetComponent<UILabel>().text).ToArray();
		Assert.Equal(new[] { "파워 룬", "회전 룬" }, runes("ItemName"));
		Assert.Equal(new[] { "큐의 파워를 올려 줍니다.", "큐의 회전을 올려 줍니다." }, runes("ItemNotice"));
		Assert.Equal(new[] { "능력치 +20", "능력치 +15", "능력치 +10", "능력치 +5" }, Enumerable.Range(0, 4).Select(g => runes("GradeParamGrid/" + g)[0]));   // the power rune's rise by grade, S to C

		// Back to the cue tab and myth grid, so the card found earlier can be tapped.
		Tap(library.CueButton);
		Tap(library.LibraryCueVP.mythButton);
		Tap(myth.CardButton);
		Assert.True(ui.CueDetailPopupVP.gameObject.activeSelf);
		// The detail popup's current cue is table entry 1122.
		Assert.Equal(1122, UIModelManager.CueDetailPopup.CurrentCueData.Index);
		Tap(ui.CueDetailPopupVP.DetailInfoButton);   // the details' info button opens the cue info with its texts
		Assert.True(ui.CueInfoPopupVP.gameObject.activeSelf);
		Assert.Equal("파워: 공을 더 세게 칠 수 있습니다.", ui.CueInfoPopupVP.transform.Find("Power").GetComponent<UILabel>().text);
		Assert.Empty(UnityHost.Errors);
	}

	[Fact]
	public void CuePartUpgradeSpendsPartsAndAutoUpgradeStepsUpToTheServersLevel()
	{
		UIControllerManager ui;
		// A level-5 cue with five of material 2003.
		UpgradeMenuVP upgrade = UpgradeMenuOfMyCue(out ui, 5, 2003, 5);
		// Tapped on the button directly, so no frames run before the popup is checked.
		upgrade.UpgradePowerButton.Tap();
		CuePartUpgradePopupVP popup = ui.CuePartUpgradePopupVP;
		Assert.True(popup.gameObject.activeSelf);
		Assert.Equal("1", popup.CuePartLvlLabel.text);
		Assert.Equal("100", popup.LvlUpPriceLabel.text);

		popup.LvlUpButton.Tap();
		rq_cue_advstat_enhance one = Sent<rq_cue_advstat_enhance>();
		Assert.Equal(5001, one.cueSerial);
		// The power button sends stat type 0.
		Assert.Equal(0, one.statType);
		// The popup label and the menu's power label update from this answer without any frames
		// being run.
		NetworkSession.Instant.On_rs_cue_advstat_enhance(UiKitTests.Packet(new rs_cue_advstat_enhance { result = 0, cueSerial = 5001, cueAdvStatType = 0, cueAdvStatLevel = 2 }));
		Assert.Equal("2", popup.CuePartLvlLabel.text);
		Assert.Equal("Lv.2", upgrade.PowerLvl.text);

		popup.AutoLvlUpButton.Tap();
		Assert.Equal(0, Sent<rq_cue_advstat_enhance_auto>().statType);
		// The auto answer jumps to level 4, but the popup label counts one level per step: it
		// reads 3 right after the answer and 4 after 30 frames, when the model also holds 4.
		NetworkSession.Instant.On_rs_cue_advstat_enhance_auto(UiKitTests.Packet(new rs_cue_advstat_enhance_auto { result = 0, cueSerial = 5001, cueAdvStatType = 0, cueAdvStatLevel = 4 }));
		Assert.Equal("3", popup.CuePartLvlLabel.text);       // one level a step
		UnityHost.RunFrames(30);
		Assert.Equal("4", popup.CuePartLvlLabel.text);
		Assert.Equal(4, CueModel.MyCueData[5001].CurrStatLvs[0]);
		Assert.Empty(UnityHost.Errors);
	}

	[Fact]
	public void MythCueOpensAnOptionSlotForCrystalsAndEquipsAnOptionItemInIt()
	{
		// Row entries 4 to 6 give cue 5003, of index 1122, option slots 2, 1 and 0. Material 3001
		// is later offered in the option item list.
		UIControllerManager ui = EnterLobby(new[] { Cue(5001, 1, 1), new long[] { 5003, 1122, 1, 1, 2, 1, 0 } }, new[] { Char(7001, 1, 1) });
		LoadMaterials(3001, 1);
		Connect();
		UpgradeMenuVP upgrade = OpenUpgradeMenu(ui, "5003");
		Transform slot = upgrade.OptionSocket[1];
		Assert.True(slot.Find("Lock").gameObject.activeSelf);
		Assert.Equal("100", slot.Find("Lock/PurchaseButton/PriceLabel").GetComponent<UILabel>().text);

		// 99 crystals is one short of the 100 price shown on the slot.
		NetData.Instant.AccountProfile.money.Crystal = 99;
		Tap(slot);
		// The confirm box is the last GenericPopup under the center anchor; the crystal check
		// happens only on accept.
		GenericPopup box = GlobalUIRoot.Instant.objCenterAnchor.GetComponentsInChildren<GenericPopup>(true).Last();
		Assert.Equal(string.Format(Localization.Get("22090017"), 100), box.PopupText.text);
		box.AcceptButton.Tap();
		Assert.Equal(Localization.Get("22000382"), Toast());             // too few crystals
		NetData.Instant.AccountProfile.money.Crystal = 500;
		Tap(slot);
		// The box is looked up again after the second tap instead of reusing the first.
		box = GlobalUIRoot.Instant.objCenterAnchor.GetComponentsInChildren<GenericPopup>(true).Last();
		box.AcceptButton.Tap();
		rq_cue_slot_open open = Sent<rq_cue_slot_open>();
		// Slot number 1 is sent for OptionSocket[1].
		Assert.Equal(new long[] { 5003, 1 }, new long[] { open.cueSerial, open.cueSlotNum });
		NetworkSession.Instant.On_rs_cue_slot_open(UiKitTests.Packet(new rs_cue_slot_open { result = 0, cueSerial = 5003, cueSlotNum = 1 }));
		Assert.True(slot.Find("UnLock").gameObject.activeSelf);
		Assert.False(slot.Find("Lock").gameObject.activeSelf);

		// the open slot offers my option items; equipping one goes to the server, its answer puts it in the slot
		Tap(slot);
		CueOptionItemPopupVP items = ui.CueOptionItemVP;
		Assert.True(items.gameObject.activeSelf);
		Transform item = items.OptionItemGrid.transform.GetChild(0);
		Assert.Equal(Localization.Get("90103001"), item.Find("ItemName").GetComponent<UILabel>().text);
		Tap(item.Find("EquipButton"));
		rq_cue_slot_set set = Sent<rq_cue_slot_set>();
		// The item is sent by table index, 3001, not by its material serial.
		Assert.Equal(new long[] { 5003, 1, 3001 }, new long[] { set.cueSerial, set.cueSlotNum, set.itemIndex });
		NetworkSession.Instant.On_rs_cue_slot_set(UiKitTests.Packet(new rs_cue_slot_set { result = 0, cueSerial = 5003, cueSlotNum = 1, itemIndex = 3001 }));
		UnityHost.RunFrames(30);
		// After the answer, the model's slot 1 holds the item index, the item popup closes, and
		// the slot shows the item's sprite.
		Assert.Equal(3001, CueModel.MyCueData[5003].CardmodeSlot[1]);
		Assert.False(items.gameObject.activeSelf);
		Assert.Equal("Rune_C", slot.Find("UnLock/ItemImage").GetComponent<UISprite>().spriteName);
		Assert.Empty(UnityHost.Errors);
	}

	[Fact]
	public void MaxedMythCueTranscendsWithTranscendStonesToTheNextGrade()
	{
		// Cue 5004 of index 1122 at grade 6 and level 60, with five of material 2200.
		UIControllerManager ui = EnterLobby(new[] { Cue(5001, 1, 1), new long[] { 5004, 1122, 6, 60 } }, new[] { Char(7001, 1, 1) });
		LoadMaterials(2200, 5);
		Connect();
		UpgradeMenuVP upgrade = OpenUpgradeMenu(ui, "5004");
		// A direct tap on the button, then 30 frames for the transcend menu to open.
		upgrade.TranscendButton.Tap();
		UnityHost.RunFrames(30);
		TranscendMenuVP transcend = ui.MyEquipmentMenuVP.TranscendMenuVP;
		Assert.True(transcend.gameObject.activeSelf);
		Assert.True(transcend.TranscendTaps[0].value);              // the cue tab opens first: the first ready cue is chosen
		Assert.Equal(5004, transcend.currCueData.Serial);
		// transcendValue shows a cost of 3, and ItemCount shows the 5 stones loaded.
		Assert.Equal("3", transcend.transcendValue.text);
		Assert.Equal("5", transcend.ItemCount.text);

		transcend.transcendButton.Tap();
		// GetComponentInChildren takes the first GenericPopup in hierarchy order, where other
		// tests take the last.
		GenericPopup box = GlobalUIRoot.Instant.objCenterAnchor.GetComponentInChildren<GenericPopup>(true);
		// The expected text is formatted with the cost of 3 and the cue's localized name.
		Assert.Equal(string.Format(Localization.Get("22021012"), 3, Localization.Get("90031122")), box.PopupText.text);
		box.AcceptButton.Tap();
		Assert.Equal(5004, Sent<rq_cue_transcend>().cueSerial);

		NetworkSession.Instant.On_rs_cue_transcend(UiKitTests.Packet(new rs_cue_transcend { result = 0, cueSerial = 5004, cueGrade = 7 }));
		UnityHost.RunFrames(30);
		CueData cue = CueModel.MyCueData[5004];
		// At grade 7 after transcending, the cue has transcend rank 1 and max level 70.
		Assert.Equal(new[] { 7, 1, 70 }, new[] { cue.Grade, cue.TranscendRank, cue.MaxLvl });
		Assert.Equal(1, cue.CardmodeSlot[1]);                           // a myth cue's second option slot can now be bought
		Assert.Empty(CueModel.MyTranscendReadyCueSerials);
		Assert.True(transcend.noTargetItemList.activeSelf);
		Assert.Equal(Localization.Get("22021004"), ui.CueUpgradeFullPopupVP.TitleLabel.text);   // the transcended cue is shown
		Assert.Equal("70", ui.CueUpgradeFullPopupVP.CueUpgradeVP.MaxLevelLabel.text);
		Assert.Empty(UnityHost.Errors);
	}

	/// <summary>
	/// Like CueCards for any scroll view: it waits, with a limit of 300, for mini cards and returns
	/// whatever exists, possibly none.
	/// </summary>
	static CharacterCardMiniVP[] CharacterCards(UIScrollView list)
	{
		UnityHost.RunUntil(() => list.GetComponentsInChildren<CharacterCardMiniVP>().Length > 0, 300);
		return list.GetComponentsInChildren<CharacterCardMiniVP>();
	}

	[Fact]
	public void MyCharactersEquipsTheChosenCharacterAsMateOnceTheServerAgrees()
	{
		// 7001 is the first row, so it is equipped as main; 7002 is grade 2 at level 3.
		UIControllerManager ui = EnterLobby(new[] { Cue(5001, 1, 1) }, new[] { Char(7001, 1, 1), Char(7002, 2, 3) });
		Connect();
		Tap(ui.MainLobbyVP.CenterLobbyVP.CharButton);
		MyCharacterVP vp = ui.MyCharacterVP;
		CharacterCardMiniVP[] cards = CharacterCards(vp.CharScrollView);
		Assert.Equal(new long[] { 7001, 7002 }, cards.Select(c => c.CharData.charSerial));    // the equipped one first
		Assert.True(cards[0].Equip.gameObject.activeSelf);
		Assert.False(cards[1].Equip.gameObject.activeSelf);

		// Tapping the card selects 7002, and the screen shows its level.
		Tap(cards[1].transform);
		Assert.Equal("Lv.3", vp.CharLv.text);
		Tap(vp.CharEquip);
		CharacterEquipPopupVP popup = ui.CharacterEquipVP;
		Assert.True(popup.EquipChars[0].gameObject.activeSelf);      // the main slot holds 7001, the mate slots are free
		Assert.False(popup.EquipChars[1].gameObject.activeSelf);
		Tap(popup.EquipChars[1].parent);                           // the slot holds its card
		rq_char_equip rq = Sent<rq_char_equip>();
		// Slot 1 is the first mate slot; the profile array below holds the main character at index
		// 0.
		Assert.Equal(new long[] { 1, 7002 }, new long[] { rq.equipSlot, rq.charSerial });

		NetworkSession.Instant.On_rs_char_equip(UiKitTests.Packet(new rs_char_equip { result = 0, equipSlot = 1, charSerial = 7002 }));
		UnityHost.RunFrames(30);
		Assert.False(popup.gameObject.activeSelf);
		Assert.Equal(new long[] { 7001, 7002, 0 }, NetData.Instant.AccountProfile.account.equippedcharSerial);
		// After equipping, the client asks for a reload, which LoadCharacters answers with the
		// same two rows.
		Sent<rq_char_load>();                                        // the list is reloaded from the server
		LoadCharacters(Char(7001, 1, 1), Char(7002, 2, 3));
		UnityHost.RunFrames(30);
		Assert.True(CharacterCards(vp.CharScrollView)[1].Equip.gameObject.activeSelf);
		Assert.Empty(UnityHost.Errors);
	}

	// The level-up page's clear takes the chosen material characters back, the main card lets the chosen one go; one tap
	// on the basic tab shows the basic page again (the two tabs one group); the shop and library buttons lead to those screens.
	[Fact]
	public void CharacterScreenButtonsClearTheChosenCardsAndLeadToTheShopAndTheLibrary()
	{
		// Three grade-1 characters; this test never connects and reads no request.
		UIControllerManager ui = EnterLobby(new[] { Cue(5001, 1, 1) }, new[] { Char(7001, 1, 1), Char(7002, 1, 3), Char(7003, 1, 1) });
		Tap(ui.MainLobbyVP.CenterLobbyVP.CharButton);
		MyCharacterVP vp = ui.MyCharacterVP;
		// The level-up tab is tapped directly, with no frames run.
		vp.LvUpTap.Tap();
		CharacterCardMiniVP[] cards = CharacterCards(vp.CharScrollView);
		Assert.True(vp.MainCharCard.gameObject.activeSelf);       // the chosen one (the first) levels up
		Tap(cards[1].transform);                                   // two material characters
		Tap(cards[2].transform);
		Assert.Equal(2, vp.MateCharGrid.transform.childCount);
		// The clear button is found by its path under the level-up page.
		Tap(vp.LvUpPage.Find("AllClearButton"));
		Assert.Equal(0, vp.MateCharGrid.transform.childCount);
		Tap(vp.MainCharCard.transform);
		Assert.False(vp.MainCharCard.gameObject.activeSelf);
		// The basic tab is tapped once, without frames, and the pages switch at once.
		vp.BasicTap.Tap();
		Assert.True(vp.BasicPage.gameObject.activeSelf);
		Assert.False(vp.LvUpPage.gameObject.activeSelf);

		// The shop opens and the character screen hides.
		Tap(vp.transform.Find("ShopButton"));
		Assert.True(ui.ShopMenuVP.gameObject.activeSelf);
		Assert.False(vp.gameObject.activeSelf);
		Assert.Empty(UnityHost.Errors);
	}

	// The library button.
	[Fact]
	public void CharacterScreenLibraryButtonOpensTheLibrary()
	{
		UIControllerManager ui = EnterLobby(new[] { Cue(5001, 1, 1) }, new[] { Char(7001, 1, 1) });
		Tap(ui.MainLobbyVP.CenterLobbyVP.CharButton);
		MyCharacterVP vp = ui.MyCharacterVP;
		Tap(vp.transform.Find("LibraryButton"));
		// Sixty frames run on top of the tap's thirty before the screens are checked.
		UnityHost.RunFrames(60);
		Assert.False(vp.gameObject.activeSelf);
		Assert.True(ui.LibraryMenuVP.gameObject.activeSelf);
		Assert.Empty(UnityHost.Errors);
	}

	// The chosen character levels up with the experience cards it can take; none owned: the code's message.
	[Fact]
	public void CharacterLevelsUpWithExperienceCards()
	{
		// Two level-1 characters and no materials yet, so level-up only toasts.
		UIControllerManager ui = EnterLobby(new[] { Cue(5001, 1, 1) }, new[] { Char(7001, 1, 1), Char(7002, 1, 1) });
		Connect();
		Tap(ui.MainLobbyVP.CenterLobbyVP.CharButton);
		MyCharacterVP vp = ui.MyCharacterVP;
		Tap(vp.CanLevelUp.Find("LevelUpButton"));
		Assert.Equal(Localization.Get("22210009"), Toast());

		// Materials 2100 x2 and 2101 x1 load as serials 11100 and 11101.
		LoadMaterials(2100, 2, 2101, 1);
		Tap(CharacterCards(vp.CharScrollView)[1].transform);
		Tap(vp.CanLevelUp.Find("LevelUpButton"));
		rq_char_enhance rq = Sent<rq_char_enhance>();
		Assert.Equal(7002, rq.charSerial);
		// The request lists 11101 with amount 1 before 11100 with amount 2, the reverse of load
		// order.
		Assert.Equal(new long[] { 11101, 11100 }, rq.materialSerial);
		Assert.Equal(new[] { 1, 2 }, rq.materialAmount);
		Assert.Empty(UnityHost.Errors);
	}

	[Fact]
	public void EvolvingAMaxLevelCharacterConsumesItsTwinAndRaisesItsGrade()
	{
		// Both rows are index 3100 at grade 1 and level 10, so 7003 serves as 7001's material.
		UIControllerManager ui = EnterLobby(new[] { Cue(5001, 1, 1) }, new[] { Char(7001, 1, 10), Char(7003, 1, 10) });
		Connect();
		Tap(ui.MainLobbyVP.CenterLobbyVP.CharButton);
		MyCharacterVP vp = ui.MyCharacterVP;
		Tap(CharacterCards(vp.CharScrollView)[0].transform);
		Tap(vp.CanEvolve);
		// The evolve popup is found under PopupMenu, not through the UI controller.
		CharacterEvolPopupVP popup = PopupMenu.Instant.GetComponentInChildren<CharacterEvolPopupVP>();
		Assert.Equal(7001, popup.LeftCard.CharData.charSerial);
		Assert.Equal(7003, popup.RightCard.CharData.charSerial);       // the same character at its max level is consumed
		Assert.Equal(Localization.Get("22010045"), popup.EvolButton.transform.Find("L_AcceptButtonLabel").GetComponent<UILabel>().text);

		popup.EvolButton.Tap();
		rq_char_upgrade rq = Sent<rq_char_upgrade>();
		Assert.Equal(7001, rq.charSerial);
		Assert.Equal(new long[] { 7003 }, rq.materialCharSerial);
		NetworkSession.Instant.On_rs_char_upgrade(UiKitTests.Packet(new rs_char_upgrade { result = 0, charSerial = 7001, charGrade = 2 }));
		// The answer sets grade 2, and the character data then reports max level 20.
		CharacterData evolved = NetData.Instant.MyCharacterData[7001];
		Assert.Equal(new[] { 2, 20 }, new[] { evolved.charGrade, evolved.MaxLvl });
		Sent<rq_char_load>();
		UnityHost.RunFrames(150);                                      // the evolution effect plays, then the card shows the new grade
		Assert.False(popup.RightCard.gameObject.activeSelf);
		Assert.Equal(2, popup.LeftCard.CharData.charGrade);
		Assert.Empty(UnityHost.Errors);
	}

	// My characters' transcend button opens the transcend menu on its character tab, with the max-level grade-6 cards;
	// the chosen card transcends with character transcend stones.
	[Fact]
	public void MaxGradeCharacterTranscendsWithTranscendStones()
	{
		// 7004 and 7005 are grade 6 at level 60, with three of material 2200.
		UIControllerManager ui = EnterLobby(new[] { Cue(5001, 1, 1) }, new[] { Char(7001, 1, 1), Char(7004, 6, 60), Char(7005, 6, 60) });
		LoadMaterials(2200, 3);
		Connect();
		Tap(ui.MainLobbyVP.CenterLobbyVP.CharButton);
		MyCharacterVP vp = ui.MyCharacterVP;
		// 7005 is picked by serial, so the list order does not matter here.
		Tap(CharacterCards(vp.CharScrollView).First(c => c.CharData.charSerial == 7005).transform);
		Tap(vp.CanTranscend);
		TranscendMenuVP transcend = ui.MyEquipmentMenuVP.TranscendMenuVP;
		// The menu opens on tab 1, its character tab.
		Assert.True(transcend.TranscendTaps[1].value);
		Assert.True(UnityHost.RunUntil(() => transcend.CharGrid.GetComponentsInChildren<UIToggle>().Length == 2, 300));
		UIToggle[] cards = transcend.CharGrid.GetComponentsInChildren<UIToggle>();
		// Names are sorted before comparing, so the grid's order is not part of the check.
		Assert.Equal(new[] { "7004", "7005" }, cards.Select(c => c.name).OrderBy(n => n));
		UIToggle card = cards.First(c => c.name == "7005");
		card.Tap();
		Assert.Equal(Localization.Get("22021002"), transcend.InfoLable_1.text);
		Assert.Equal("3", transcend.CharTranscendCost.text);
		Tap(transcend.CharTranscend);
		GenericPopup box = GlobalUIRoot.Instant.objCenterAnchor.GetComponentsInChildren<GenericPopup>(true).Last();
		// The expected text is formatted with the cost of 3 and a localized character name.
		Assert.Equal(string.Format(Localization.Get("22045003"), 3, Localization.Get("90040001")), box.PopupText.text);
		box.AcceptButton.Tap();
		Assert.Equal(7005, Sent<rq_char_transcend>().charSerial);
		Assert.Empty(UnityHost.Errors);
	}

	[Fact]
	public void SellingCharactersSumsTheirPriceWarnsForGrownOnesAndSendsTheChosen()
	{
		// 7001 is equipped; 7002 (grade 2, level 5) and 7003 (grade 1, level 1) are the sellable
		// ones.
		UIControllerManager ui = EnterLobby(new[] { Cue(5001, 1, 1) }, new[] { Char(7001, 1, 1), Char(7002, 2, 5), Char(7003, 1, 1) });
		Connect();
		Tap(ui.MainLobbyVP.CenterLobbyVP.CharButton);
		Tap(ui.MyCharacterVP.transform.Find("SaleButton"));
		MyCharacterSalesPopupVP sales = ui.CharacterSalesVP;
		CharacterCardMiniVP[] cards = CharacterCards(sales.CharScroll);
		Assert.Equal(new long[] { 7002, 7003 }, cards.Select(c => c.CharData.charSerial).OrderBy(s => s));   // not the equipped one

		foreach (CharacterCardMiniVP card in cards)
			Tap(card.transform);
		Assert.Equal("410", sales.Gold_Amount.text);                   // grade 2 at level 5: 200 + 200*5/10; grade 1 at level 1: 100 + 10
		Tap(cards.First(c => c.CharData.charSerial == 7003).transform);
		// Deselecting 7003 removes its 110 of the 410, leaving 300 for 7002.
		Assert.Equal("300", sales.Gold_Amount.text);
		Tap(sales.transform.Find("AllCancelButton"));                           // none chosen
		Assert.Equal("0", sales.Gold_Amount.text);
		foreach (CharacterCardMiniVP card in cards)
			Tap(card.transform);

		Tap(sales.transform.Find("SaleButton"));                                 // 7002 has grown: a warning first
		GenericPopup warning = GlobalUIRoot.Instant.objCenterAnchor.GetComponentsInChildren<GenericPopup>(true).Last();
		Assert.Equal(Localization.Get("22220004"), warning.PopupText.text);
		warning.AcceptButton.Tap();
		GenericPopup confirm = GlobalUIRoot.Instant.objCenterAnchor.GetComponentsInChildren<GenericPopup>(true).Last();
		Assert.Equal(Localization.Get("22220005"), confirm.PopupText.text);
		confirm.AcceptButton.Tap();
		// Both chosen serials go in a single request after the two confirmations.
		Assert.Equal(new long[] { 7002, 7003 }, Sent<rq_char_deconstruct>().charSerial);

		// The answer has empty material lists; a toast follows, then the client asks for a
		// character reload.
		NetworkSession.Instant.On_rs_char_deconstruct(UiKitTests.Packet(new rs_char_deconstruct
			{ result = 0, charSerial = new List<long> { 7002, 7003 }, materialIndex = new List<int>(), materialAmount = new List<int>() }));
		Assert.Equal(Localization.Get("22220006"), Toast());
		Sent<rq_char_load>();
		LoadCharacters(Char(7001, 1, 1));
		UnityHost.RunFrames(30);
		Assert.False(sales.gameObject.activeSelf);
		// After the reload answer, only 7001 remains in MyCharacterData.
		Assert.Equal(new long[] { 7001 }, NetData.Instant.MyCharacterData.Keys);
		Assert.Empty(UnityHost.Errors);
	}

	// The middle experience cards alone take the character to its top level: no small card goes with them.
	[Fact]
	public void CharacterLevelUpSpendsNoSmallCardsWhenTheMiddleOnesSuffice()
	{
		// 7002 is at level 9, with two of material 2100 and ten of 2101.
		UIControllerManager ui = EnterLobby(new[] { Cue(5001, 1, 1) }, new[] { Char(7001, 1, 1), Char(7002, 1, 9) });
		LoadMaterials(2100, 2, 2101, 10);
		Connect();
		Tap(ui.MainLobbyVP.CenterLobbyVP.CharButton);
		MyCharacterVP vp = ui.MyCharacterVP;
		Tap(CharacterCards(vp.CharScrollView).First(c => c.CharData.charSerial == 7002).transform);
		Tap(vp.CanLevelUp.Find("LevelUpButton"));
		rq_char_enhance rq = Sent<rq_char_enhance>();
		Assert.Equal(new long[] { 11101 }, rq.materialSerial);     // 9 of 100 exp for the 900 to level 10
		Assert.Equal(new[] { 9 }, rq.materialAmount);
		Assert.Empty(UnityHost.Errors);
	}

}
