/*
 * These tests exercise the game framework against the real asset folder, which is found by walking
 * up from the test binary's directory. Each test starts from a reset test world and a fresh
 * temporary data root, so saved preferences and written files start empty for every test.
 * Singletons reached through Instant keep their state for the whole test. That shared state is why
 * the receipt test can compare the live singleton with a newly built instance that reads the same
 * stored data.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using LordeTec;
using UnityEngine;
using Xunit;

// The framework the game starts on: the shipped tables and language table, the singletons, the receipt store,
// the memory guard, and the prop file helper.
public class FrameworkTests
{
	readonly string src;
	readonly string dataRoot;

	/// <summary>
	/// Reset runs first and DataRoot is set next, so anything that reads saved data afterwards sees
	/// the empty temporary folder. The Contains check stops the source root from being added again
	/// when AssetRoots already holds it.
	/// </summary>
	public FrameworkTests()
	{
		TestWorld.Reset();
		dataRoot = Path.Combine(Path.GetTempPath(), "frame-" + Guid.NewGuid().ToString("N"));
		UnityHost.DataRoot = dataRoot;
		UnityHost.Log = null;
		src = FindSrc();
		if (!UnityHost.AssetRoots.Contains(src))
			UnityHost.AssetRoots.Add(src);
		ScriptSingleton<AssetFiles>.Instant.SetAssetFilesPath("Assets/[Main]");
	}

	/// <summary>
	/// Walks from the build directory up to the file-system root and returns the first ancestor's
	/// src folder that holds Assets/[Main]. It throws if no ancestor has one.
	/// </summary>
	internal static string FindSrc()
	{
		for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
			if (Directory.Exists(Path.Combine(dir.FullName, "src", "Assets", "[Main]")))
				return Path.Combine(dir.FullName, "src");
		throw new DirectoryNotFoundException("src/Assets/[Main]");
	}

	[Fact]
	public void DocumentLoadsEveryShippedTableAndTheShopFindsItsRows()
	{
		MonoSingleton<Document>.Instant.Initialize();
		DocumentTable table = Document.Instant.Table;
		Assert.True(table.IsReady);

		// every table file becomes a sheet, and no row of any file is dropped by its reader
		var sheets = (IDictionary)typeof(DocumentTable).GetField("sheets", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(table);
		// Only .bytes files count, so the sheet count must equal this file count, one sheet per
		// file.
		string[] files = Directory.GetFiles(Path.Combine(src, "Assets", "[Main]", "Table"), "*.bytes");
		Assert.Equal(files.Length, sheets.Count);
		Assert.All(sheets.Values.Cast<object>(), s => Assert.NotNull(s));
		// Lines that are blank after trimming, and lines whose first character is '#', are not
		// counted as rows.
		int rows = files.Sum(f => File.ReadAllLines(f).Count(l => l.Trim().Length > 0 && !l.StartsWith("#")));
		Assert.Equal(rows, sheets.Values.Cast<IList>().Sum(l => l.Count));

		// the shop builds its products from the Shop sheet: row 201 of Shop.bytes is 60 gems for real money, 1200
		ScriptSingleton<ShopProducts>.Instant.Initialize();
		ShopProductsData gems = ScriptSingleton<ShopProducts>.Instant.GetData(201);
		Assert.NotNull(gems);
		Assert.Equal("보석 60", gems.data.shop_Memo);
		Assert.Equal(BS_DATA.ESHOP_SHOP_GROUP.NORMAL, gems.data.shop_Group);
		Assert.Equal(60, gems.data.shop_GemValue);
		Assert.Equal(BS_DATA.ESHOP_PAYMENT_TYPE.REALMONEY, gems.data.shop_PaymentType);
		Assert.Equal(1200f, gems.CurrentSaleCost);
		// Same means the product holds the table's own row object, not a copy of it.
		Assert.Same(gems.data, TableUtil.shopTable(201));
		// An id with no row in the Shop sheet gives null rather than an empty product.
		Assert.Null(ScriptSingleton<ShopProducts>.Instant.GetData(999));
	}

	[Fact]
	public void LanguageTableGivesTheLobbyItsText()
	{
		// The asset name is the current system language, looked up under the Table folder.
		var asset = (TextAsset)ScriptSingleton<AssetFiles>.Instant.LoadAsset("Table/" + ScriptSingleton<PlayerSetting>.Instant.GetSystemLanguage());
		Assert.NotNull(asset);
		Localization.Load(asset);
		// CenterLobbyController's locked-content label
		Assert.Equal("미션 클리어 후 이용 가능합니다", Localization.Get("22000262"));
		Assert.Equal("준비 중인 기능입니다.", Localization.Get("11500008"));
	}

	[Fact]
	public void NetDataIsOneObjectWhicheverWayItIsReached()
	{
		NetData viaLordeTec = LordeTec.MonoSingleton<NetData>.Instant;
		Assert.NotNull(viaLordeTec);
		Assert.Same(viaLordeTec, global::MonoSingleton<NetData>.Instant);
		Assert.Same(viaLordeTec, NetData.Instant);
		Assert.True(NetData.Verify());
		// A single live NetData object shows that the three access paths did not each create their
		// own.
		Assert.Single(UnityEngine.Object.FindObjectsOfType<NetData>());
	}

	/// <summary>
	/// Take(Size) keeps only the bytes the packet wrote, because the buffer can be longer than the
	/// data in it.
	/// </summary>
	static byte[] ConfirmResult(byte result, int tranid)
	{
		var packet = new MDPacket();
		new rs_confirm_inapp_result { result = result, tranid = tranid, marketpid = "gem_60" }.ProcessPacket(packet);
		return packet.GetBuffer().Take(packet.Size).ToArray();
	}

	/// <summary>
	/// Passing true lets Activator use a non-public constructor, so this instance bypasses the
	/// singleton and can only learn of a receipt from stored data.
	/// </summary>
	static bool PendingAfterRestart(string dataRoot)
	{
		UnityHost.DataRoot = dataRoot;   // PlayerPrefs read again from the file
		var fresh = (IAPReceiptSafe)Activator.CreateInstance(typeof(IAPReceiptSafe), true);
		return fresh.CheckPendingReceipt();
	}

	[Fact]
	public void ReceiptStaysPendingUntilTheServerConfirmsIt()
	{
		ScriptSingleton<IAPReceiptSafe>.Instant.Confirm();
		// Transaction id 4242 matches the id in the confirm packets below, so those results apply
		// to this receipt.
		ScriptSingleton<IAPReceiptSafe>.Instant.Save(1, 4242, "gem_60", "receipt-data", "signature");
		Assert.True(PendingAfterRestart(dataRoot));

		NetworkSession session = MonoSingleton<NetworkSession>.Instant;
		session.Initialize();
		// the server refuses the item (2): the receipt is kept to be sent again
		session.On_rs_confirm_inapp_result(new MDPacket(ConfirmResult(2, 4242)));
		Assert.True(ScriptSingleton<IAPReceiptSafe>.Instant.CheckPendingReceipt());
		Assert.True(PendingAfterRestart(dataRoot));

		// the server has handled it (0): it is gone, also after a restart
		session.On_rs_confirm_inapp_result(new MDPacket(ConfirmResult(0, 4242)));
		Assert.False(ScriptSingleton<IAPReceiptSafe>.Instant.CheckPendingReceipt());
		Assert.False(PendingAfterRestart(dataRoot));
	}

	[Fact]
	public void MemoryCheckerReportsOnlyAnAlteredGuardBlock()
	{
		MemoryChecker checker = ScriptSingleton<MemoryChecker>.Instant;
		Assert.False(checker.CheckCRC());
		// A second check still reports nothing, so a check that passes does not change what later
		// checks compare against.
		Assert.False(checker.CheckCRC());

		var guard = (int[])typeof(MemoryChecker).GetField("guardBlock", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(checker);
		// XOR with 0x100 flips one bit, and the second XOR restores it exactly. The false result
		// after the restore shows the check compares current contents each time rather than
		// latching a failure.
		guard[10] ^= 0x100;
		Assert.True(checker.CheckCRC());
		guard[10] ^= 0x100;
		Assert.False(checker.CheckCRC());
	}

	[Fact]
	public void PropFileValuesAreReadBackFromTheWrittenFile()
	{
		string path = FilesReadWrite.PathForFile("prop.ini");
		File.Delete(path);

		// no file yet: nothing found, and an empty one is made
		Assert.Equal(string.Empty, FilesReadWrite.ReadStringFromPropFile("port"));
		Assert.True(File.Exists(path));

		// Create truncates the file. This first line starts with ';' and must be ignored, or port
		// would read as 1.
		FilesReadWrite.WriteStringToFile("; port : 1", "prop.ini", FileMode.Create);
		FilesReadWrite.WriteStringToFile("port : 17000 ;", "prop.ini", FileMode.Append);
		FilesReadWrite.WriteStringToFile("name:cue", "prop.ini", FileMode.Append);
		// Spaces around ':' and the trailing ';' are stripped from the value.
		Assert.Equal("17000", FilesReadWrite.ReadStringFromPropFile("port"));
		Assert.Equal("cue", FilesReadWrite.ReadStringFromPropFile("name"));
		Assert.Equal(string.Empty, FilesReadWrite.ReadStringFromPropFile("server"));
	}
}
