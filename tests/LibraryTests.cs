/*
 * Round-trips game data through the libraries the client code relies on and checks that each value
 * comes back intact. Shot, chat, club-score and cue-move records go through JSON, and a shared
 * clip goes through the record manager's private compressor and its network receive path. A patch
 * file goes through the splash screen's CRC check, and an obscured field goes through the
 * anti-cheat watch. Private steps are reached by reflection, so renaming those members breaks
 * these tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using GameServerStandIn;
using LordeTec;
using SimpleJSON;
using UnityEngine;
using Xunit;

// The outside libraries the game's own code rests on: SimpleJSON for shot records, SharpZipLib for the shared
// clip, the patch CRC the splash screen checks, the obscured values of the anti-cheat watch.
public class LibraryTests
{
	readonly string src;

	/// <summary>
	/// xUnit builds a new instance for each test, so this runs before every test: it resets the
	/// world, then gives the test its own temporary data root named from a GUID and no log sink,
	/// and finds the source root that the patch test reads assets from.
	/// </summary>
	public LibraryTests()
	{
		TestWorld.Reset();
		UnityHost.DataRoot = Path.Combine(Path.GetTempPath(), "lib-" + Guid.NewGuid().ToString("N"));
		UnityHost.Log = null;
		src = FrameworkTests.FindSrc();
	}

	/// <summary>
	/// Uses list lengths that differ, a byte list holding 0, 128 and 255, an empty list and a
	/// serial beyond int range, so a round trip that truncated, reordered or dropped values would
	/// not match.
	/// </summary>
	static GameRecordUnit Shot()
	{
		return new GameRecordUnit
		{
			currMatchTime = 12.5f,
			currShotStateTime = 3.25f,
			xp = new rs_pvp_shot_b
			{
				userSerial = 1234567890123L,
				hitPointX = new List<byte> { 1, 200 },
				hitPointY = new List<byte> { 7 },
				cueBallPosX = new List<byte> { 0, 128, 255 },
				cueBallPosY = new List<byte> { 9, 8 },
				cueDir = new List<byte> { 3, 4, 5, 6 },
				cuePower = new List<byte> { 99 },
				shotParam = new List<byte> { 2 },
				lineParam = new List<byte>(),
				additionalParam1 = new List<byte> { 11 },
				additionalParam2 = new List<byte> { 12, 13 },
				remainTime = 15000L,
			},
		};
	}

	/// <summary>
	/// Compares field by field; lineParam is only checked for emptiness because it is always sent
	/// empty.
	/// </summary>
	static void AssertSameShot(GameRecordUnit sent, GameRecordUnit read)
	{
		Assert.Equal(sent.currMatchTime, read.currMatchTime);
		Assert.Equal(sent.currShotStateTime, read.currShotStateTime);
		var a = (rs_pvp_shot_b)sent.xp;
		// IsType both proves the record came back as the same class and returns it typed for the
		// field checks.
		var b = Assert.IsType<rs_pvp_shot_b>(read.xp);
		Assert.Equal(a.userSerial, b.userSerial);
		Assert.Equal(a.hitPointX, b.hitPointX);
		Assert.Equal(a.hitPointY, b.hitPointY);
		Assert.Equal(a.cueBallPosX, b.cueBallPosX);
		Assert.Equal(a.cueBallPosY, b.cueBallPosY);
		Assert.Equal(a.cueDir, b.cueDir);
		Assert.Equal(a.cuePower, b.cuePower);
		Assert.Equal(a.shotParam, b.shotParam);
		Assert.Empty(b.lineParam);
		Assert.Equal(a.additionalParam1, b.additionalParam1);
		Assert.Equal(a.additionalParam2, b.additionalParam2);
		Assert.Equal(a.remainTime, b.remainTime);
	}

	[Fact]
	public void ShotRecordWrittenAsJsonIsReadBackEqual()
	{
		GameRecordUnit sent = Shot();
		var read = new GameRecordUnit();
		// MakeJson writes text, JSON.Parse turns it into a node, and ParseJson fills the fresh
		// unit from that node.
		read.ParseJson(JSON.Parse(sent.MakeJson()));
		AssertSameShot(sent, read);
	}

	[Fact]
	public void ChatClubScoreAndCueMoveRecordsAreReadBackEqual()
	{
		// The chat strings hold an escaped quote and a comma, which exercises string escaping in
		// both writer and parser.
		var chat = new GameRecordUnit { xp = new rs_send_chat { chatIndex = 3, intArgs = new List<int> { 5 }, strArgs = new List<string> { "Good shot, \"pro\"", "Kim Lee" } } };
		var read = new GameRecordUnit();
		read.ParseJson(JSON.Parse(chat.MakeJson()));
		Assert.Equal(new List<string> { "Good shot, \"pro\"", "Kim Lee" }, Assert.IsType<rs_send_chat>(read.xp).strArgs);

		var score = new GameRecordUnit { xp = new rs_clubtm_pre_score { myName = "Blue Cue", record = new List<long> { 900 }, rank = new List<int> { 1 }, level = new List<int> { 2 }, grade = new List<int> { 3 }, name = new List<string> { "Blue Cue" }, nickname = new List<string> { "Kim Lee" }, totalRanker = 7 } };
		// The same unit is reused, and each parse replaces xp with the new record's type, as the
		// IsType checks show.
		read.ParseJson(JSON.Parse(score.MakeJson()));
		var x = Assert.IsType<rs_clubtm_pre_score>(read.xp);
		Assert.Equal("Blue Cue", x.myName);
		Assert.Equal(new List<string> { "Blue Cue" }, x.name);
		Assert.Equal(new List<string> { "Kim Lee" }, x.nickname);
		Assert.Equal(7, x.totalRanker);

		var move = new GameRecordUnit { xp = new rs_pvp_cue_move_b { userSerial = 1234567890123L, cueDir = new List<byte> { 4 } } };
		read.ParseJson(JSON.Parse(move.MakeJson()));
		Assert.Equal(1234567890123L, Assert.IsType<rs_pvp_cue_move_b>(read.xp).userSerial);
	}

	[Fact]
	public void SharedClipSurvivesCompressionAndIsParsedByTheRecordManager()
	{
		GameRecordManager manager = GameRecordManager.Instant;
		// Empties the shared singleton's queue so the head after receiving is this test's shot.
		while (manager.GetHeadUnit() != null)
			manager.RemoveHeadUnit();

		GameRecordUnit sent = Shot();
		// Hand-built clip text: a match_info object and an events array holding a single shot.
		string json = "{\n\"match_info\" : {\"room_index\" : 77, \"random_seed\" : 5},\n\"events\" : [" + sent.MakeJson() + "\n]\n}";
		var zip = typeof(GameRecordManager).GetMethod("ZipListToList", BindingFlags.NonPublic | BindingFlags.Instance);
		var compressed = (List<byte>)zip.Invoke(manager, new object[] { new List<byte>(Encoding.UTF8.GetBytes(json)) });
		// A shorter result shows the bytes were really compressed and not passed through
		// unchanged.
		Assert.True(compressed.Count < json.Length);

		// The receive path decompresses and parses the clip, filling the match info and queueing
		// the event.
		manager.RecvNetworkRecordData(compressed);
		Assert.Equal(77, manager.GetMatchInfo().roomIndex);
		Assert.Equal(5, manager.GetMatchInfo().randomSeed);
		AssertSameShot(sent, manager.GetHeadUnit());
		manager.RemoveHeadUnit();
		// After one removal the queue is empty, so exactly one event was queued.
		Assert.Null(manager.GetHeadUnit());
	}

	static uint FileCrc(SplashUI splash, string path)
	{
		// SplashUI's own CheckCrc32 over the file on disk
		return (uint)typeof(SplashUI).GetMethod("CheckCrc32", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(splash, new object[] { path });
	}

	[Fact]
	public void SplashAcceptsTheServedPatchOnlyWhenItsCrcMatches()
	{
		var server = new GameServer("{}", Path.Combine(src, "Assets", "[Main]"), null);
		// Cloned so that flipping a byte later leaves the server's own copy untouched.
		byte[] patch = (byte[])server.Patch().Clone();
		uint served = server.PatchCrc();
		SplashUI splash = ScreenTests.EnterSplash();
		var check = typeof(SplashUI).GetMethod("CheckCRCExistPatchFile", BindingFlags.NonPublic | BindingFlags.Instance);
		string path = (string)typeof(SplashUI).GetMethod("GetPatchFilePath", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(splash, null);

		// no patch downloaded yet
		Assert.False((bool)check.Invoke(splash, new object[] { served }));

		File.WriteAllBytes(path, patch);
		Assert.Equal(served, FileCrc(splash, path));
		// CalcCrc32 can resume: seeding it with the CRC of the first 100 bytes and then feeding
		// the rest gives the whole-file value.
		Assert.Equal(served, splash.CalcCrc32(splash.CalcCrc32(0, patch, 100), patch.Skip(100).ToArray(), patch.Length - 100));
		Assert.True((bool)check.Invoke(splash, new object[] { served }));

		// a damaged download is not taken
		patch[patch.Length / 2] ^= 0x01;
		// A single flipped bit changes the CRC, so the check refuses the file.
		File.WriteAllBytes(path, patch);
		Assert.False((bool)check.Invoke(splash, new object[] { served }));
	}

	[Fact]
	public void AntiCheatWatchCatchesAnAlteredValueAndKeepsItsTimerInRange()
	{
		MonoSingleton<NetworkSession>.Instant.Initialize();
		ATCkManager watch = ATCkManager.Instant;

		watch.checkTime = 120f;
		Assert.Equal(120f, (float)watch.checkTime);
		// 120 is kept but 301 reads back as 0, so an out-of-range timer resets to zero; the limit
		// lies somewhere between these two values.
		watch.checkTime = 301f;
		Assert.Equal(0f, (float)watch.checkTime);
		Assert.False((bool)watch.isCheater);

		// a memory editor changes the level's stored copy: the next read reports it and the watch marks the cheater
		FieldInfo levelField = typeof(ATCkManager).GetField("_watchLevel", BindingFlags.NonPublic | BindingFlags.Instance);
		object level = levelField.GetValue(watch);
		FieldInfo fake = level.GetType().GetField("fakeValue", BindingFlags.NonPublic | BindingFlags.Instance);
		fake.SetValue(level, (int)fake.GetValue(level) + 1);
		// If the field type is a struct, GetValue returns a boxed copy, so the change only reaches
		// the watch once it is written back.
		levelField.SetValue(watch, level);
		// Reading the property is what runs the comparison that flags the cheater; the value
		// itself is discarded.
		int unused = watch.watchLevel;
		Assert.True((bool)watch.isCheater);
	}
}
