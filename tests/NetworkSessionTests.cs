using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text.Json.Nodes;
using GameServerStandIn;
using LordeTec;
using UnityEngine;
using Xunit;

// The client's own session over TCP: requests go out framed through ClientSocket/MDSocket, answers come back through the
// frame loop to the handlers NetworkSession registered; and the guest login against the game server stand-in.
public class NetworkSessionTests : IDisposable
{
	/// <summary>
	/// Searched once for the whole class.
	/// </summary>
	static readonly string Repo = FindRepo();
	GameServer server;

	public NetworkSessionTests()
	{
		TestWorld.Reset();
		// A new directory for each test instance.
		UnityHost.DataRoot = Path.Combine(Path.GetTempPath(), "netsession-" + Guid.NewGuid().ToString("N"));
		UnityHost.Log = null;
		// Realtime holds only for these tests. Dispose turns it back off.
		UnityHost.Realtime = true;
		// AssetRoots outlives a test, so the source root is added only once.
		if (!UnityHost.AssetRoots.Contains(Path.Combine(Repo, "src")))
			UnityHost.AssetRoots.Add(Path.Combine(Repo, "src"));
		Environment.SetEnvironmentVariable("BILLIARDS_SERVER_IP", "127.0.0.1");
	}

	public void Dispose()
	{
		// Null when the test used its own listener rather than GuestLogin.
		if (server != null)
			server.Stop();
		TestWorld.Reset();
		UnityHost.Realtime = false;
	}

	static string FindRepo()
	{
		// Walks up from the build output to the first directory holding both src/Assets and stubs.
		for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
			if (Directory.Exists(Path.Combine(dir.FullName, "src", "Assets")) && Directory.Exists(Path.Combine(dir.FullName, "stubs")))
				return dir.FullName;
		throw new DirectoryNotFoundException("repository root not found");
	}

	static void PointAt(int port)
	{
		Environment.SetEnvironmentVariable("BILLIARDS_SERVER_PORT", port.ToString());
		ScriptSingleton<PlayerSetting>.Instant.ToString(); // NetworkSession takes the address from PlayerSetting once it exists
	}

	[Fact]
	public void RequestGoesOutFramedAndTheAnswerReachesItsRegisteredEvent()
	{
		// Port 0 lets the system pick a free port, which is read back from LocalEndpoint.
		var listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		try
		{
			PointAt(((IPEndPoint)listener.LocalEndpoint).Port);
			NetworkSession session = MonoSingleton<NetworkSession>.Instant;
			session.Initialize();
			bool connected = false;
			session.EventConnected += c => connected = c;
			session.Connect();
			Assert.True(UnityHost.RunUntil(() => connected, 150));
			// Called only after the client reports connected, so the connection is already
			// pending.
			TcpClient peer = listener.AcceptTcpClient();
			NetworkStream stream = peer.GetStream();
			// A frame that never comes fails the read after 5 s instead of hanging the test.
			stream.ReadTimeout = 5000;
			var reader = new BinaryReader(stream);

			session.On_rq_uid_login(new List<sbyte> { 1, -2, 3, 4 }, new List<sbyte> { -128, 127 });
			// Each frame is a 4-byte length followed by that many bytes. A 20-byte body goes out
			// as 20, 0, 0, 0 and then the body.
			byte[] frame = reader.ReadBytes(reader.ReadInt32());
			// rq_uid_login goes out as command -255.
			Assert.Equal((short)-255, new MDProtocol(frame).Cmd);
			var rq = new rq_uid_login();
			rq.ProcessPacket(new MDPacket(frame));
			Assert.Equal(new sbyte[] { 1, -2, 3, 4 }, rq.publicId);
			Assert.Equal(new sbyte[] { -128, 127 }, rq.privateId);
			Assert.Equal(ScriptSingleton<PlayerSetting>.Instant.GetDeviceModel(), rq.deviceModel);
			Assert.Equal(ScriptSingleton<PlayerSetting>.Instant.MinorVersion, rq.clientMinorVer);

			rs_version received = null;
			session.Event.rs_version_event += rs => received = rs;
			var answer = new MDPacket();
			// 40000 is above a 16-bit short's 32767, so an answer cut to 16 bits would fail the
			// check below.
			new rs_version { clientMajorVer = new List<int> { 1, 2 }, clientMinorVer = new List<int> { 3, 40000 } }.ProcessPacket(answer);
			// Framed the same way as the request: length first, then the packet.
			stream.Write(BitConverter.GetBytes(answer.Size), 0, 4);
			stream.Write(answer.GetBuffer(), 0, answer.Size);
			Assert.True(UnityHost.RunUntil(() => received != null, 150));
			Assert.Equal(new[] { 1, 2 }, received.clientMajorVer);
			Assert.Equal(new[] { 3, 40000 }, received.clientMinorVer);

			bool lost = false;
			session.EventDisconnected += () => lost = true;
			// Closing the peer's end must reach the session as a disconnection.
			peer.Close();
			Assert.True(UnityHost.RunUntil(() => lost, 150));
			Assert.False(session.isConnected());
		}
		finally
		{
			listener.Stop();
		}
	}

	// What the first scene does (AppInstance.Initialize connects, GlobalGUI builds the UI root), the title scene as the start
	// builds it (Start.Scenes), and a new player's tap on guest login; the server stand-in answers from the given script.
	internal NetData GuestLogin(string script)
	{
		server = new GameServer(script, Path.Combine(Repo, "src", "Assets", "[Main]"), null);
		server.Start(0, 0);
		PointAt(server.Port);
		// each case is a new start of the app: the scene manager registers its scenes once per start
		typeof(ScriptSingleton<AGSceneManager>).GetField("_instant", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		MonoSingleton<AppInstance>.Instant.Initialize();
		MonoSingleton<GlobalGUI>.Instant.Initialize();
		NetData net = MonoSingleton<NetData>.Instant;
		// Title and login start only after the version check and the handshake are through.
		Assert.True(UnityHost.RunUntil(() => net.versionState == 1, 150));
		Assert.True(net.IsReceiveHandShake);

		Start.Scenes.Register();
		ScriptSingleton<AGSceneManager>.Instant.ChangeScene(AGSceneManager.SceneType.TitleScene);
		TapGuestLogin();
		return net;
	}

	static void TapGuestLogin()
	{
		GameObject button = TitleUI.Instant.objGuestLoginButton;
		Assert.True(UnityHost.RunUntil(() => button.activeInHierarchy, 150));
		button.GetComponent<UIButton>().Tap();
	}

	// Whether the screen shows the text (a message box, a toast or a screen's label).
	static bool Shows(string text)
	{
		return UnityEngine.Object.FindObjectsOfType<UILabel>().Any(l => l.gameObject.activeInHierarchy && l.text == text);
	}

	string[] Requests()
	{
		// A copy is taken under the lock so callers can read it afterwards.
		lock (server.Received)
			return server.Received.ToArray();
	}

	// The request of that class the client sent, as the server read it off the wire.
	internal T Sent<T>() where T : XProtocol
	{
		// Single throws when no request, or more than one, of that class was sent.
		lock (server.Received)
			return server.Requests.OfType<T>().Single();
	}

	internal static string DefaultScript()
	{
		return File.ReadAllText(Path.Combine(Repo, "stubs", "GameServer", "default-script.json"));
	}

	[Fact]
	public void NewGuestRegistersLogsInAndKeepsTheAccount()
	{
		NetData net = GuestLogin(DefaultScript());
		Assert.True(UnityHost.RunUntil(() => net.AccountProfile.account.serialID != 0, 150));
		Assert.Equal(1001, net.AccountProfile.account.serialID);
		Assert.Equal("Guest1001", net.AccountProfile.account.nickName);
		Assert.True(MonoSingleton<NetworkSession>.Instant.IsLogin);
		lock (server.Received)
			Assert.Equal(new[] { "rq_handshake", "rq_version", "rq_device_info", "rq_regist_account", "rq_uid_login" }, server.Received.Take(5));
		// the ids the server gave, decrypted with the handshake key and stored, are sent back encrypted as they came
		var given = JsonNode.Parse(DefaultScript())["rq_regist_account"][0]["rs_regist_account"];
		// Each JSON number is cast to int and then to sbyte. Outside a checked context this wraps,
		// so 200 would give -56.
		Assert.Equal(given["publicId"].AsArray().Select(n => (sbyte)(int)n), net.GetEncryptedPublicID());
		Assert.Equal(given["privateId"].AsArray().Select(n => (sbyte)(int)n), net.GetEncryptedPrivateID());
		Assert.True(PlayerPrefs.HasKey("public id"));
		Assert.Empty(UnityHost.Errors);
	}

	// A login in the silver league (grade 102): the lobby shows last season's end, and once it is closed the new season
	// in that league with its VIP benefits (LeagueVipInfo row 2).
	[Fact]
	public void SilverLeagueLoginShowsTheNewSeasonInItsLeague()
	{
		JsonNode script = JsonNode.Parse(DefaultScript());
		// Login and user info are set alike, so both answers agree on the league.
		script["rq_uid_login"][0]["rs_login"]["grade"] = 102;
		script["rq_user_info"][0]["rs_user_info"]["grade"] = 102;
		GuestLogin(script.ToJsonString());
		Assert.True(UnityHost.RunUntil(() => UIControllerManager.Instant != null && UIControllerManager.Instant.SeasonEndPopupVP.gameObject.activeSelf, 600));
		UIControllerManager.Instant.SeasonEndPopupVP.ExitButton.Tap();
		SeasonNewPopupVP season = UIControllerManager.Instant.SeasonNewPopupVP;
		Assert.True(UnityHost.RunUntil(() => season.gameObject.activeSelf, 150));
		Assert.Equal(GeneralUtils.LeagueName(102), season.NewLeagueName.text);
		Assert.Equal(Localization.Get("11100014") + " [FFCD00FF]100[-] " + Localization.Get("11100020"), season.VIPBenefit1.text);
		Assert.Empty(UnityHost.Errors);
	}

	[Fact]
	public void LoginAnsweredOldVersionShowsTheQuitMessageAndStoresNoLogin()
	{
		JsonNode script = JsonNode.Parse(DefaultScript());
		// Result 11 is the answer the test's name treats as an old version.
		script["rq_uid_login"] = JsonNode.Parse("[ { \"rs_login\": { \"result\": 11, \"userSerial\": 1001, \"nickName\": \"Guest1001\" } } ]");
		NetData net = GuestLogin(script.ToJsonString());
		PopupManager popups = MonoSingleton<PopupManager>.Instant;
		// The quit message blocks any further popups.
		Assert.True(UnityHost.RunUntil(() => popups.BlockCreatePopup, 150));
		GenericPopup box = UnityEngine.Object.FindObjectOfType<GenericPopup>();
		Assert.NotNull(box);
		Assert.Equal(Localization.Get("22000267"), box.PopupText.text);
		Assert.Equal(0, net.AccountProfile.account.serialID);
		Assert.False(MonoSingleton<NetworkSession>.Instant.IsLogin);
		box.ConfirmButton.Tap();
		Assert.True(UnityHost.QuitRequested);
		Assert.Empty(UnityHost.Errors);
	}

	// The server refuses the new account: the message says so, the login buttons come back and guest login can be tapped
	// again.
	[Fact]
	public void RefusedRegistrationShowsItsMessageAndGuestLoginCanBeTappedAgain()
	{
		JsonNode script = JsonNode.Parse(DefaultScript());
		// Result 0 refuses the account.
		script["rq_regist_account"][0]["rs_regist_account"]["result"] = 0;
		NetData net = GuestLogin(script.ToJsonString());
		Assert.True(UnityHost.RunUntil(() => Shows(Localization.Get("11110008")), 150));
		// The wait flag must be cleared, or the second tap below would not send again.
		Assert.False(TitleUI.Instant.isNetRecvWait);

		TapGuestLogin();
		// Both registrations go out, and no login follows a refused one.
		Assert.True(UnityHost.RunUntil(() => Requests().Count(r => r == "rq_regist_account") == 2, 150));
		Assert.DoesNotContain("rq_uid_login", Requests());
		Assert.Equal(0, net.AccountProfile.account.serialID);
		Assert.Empty(UnityHost.Errors);
	}

	// A new player (location 0) meets the intro after login: the nickname typed into its input is the one registered, an
	// area must be chosen (the code's own message otherwise) and is registered, and the reward leads on to the lobby.
	[Fact]
	public void NewPlayerRegistersANicknameAndAnAreaAndTakesTheRewardIntoTheLobby()
	{
		JsonNode script = JsonNode.Parse(DefaultScript());
		script["rq_uid_login"][0]["rs_login"]["location"] = 0;
		script["rq_create_nickname"][0]["rs_create_nickname"]["nickName"] = "Cue Master";   // the server takes the name sent
		NetData net = GuestLogin(script.ToJsonString());
		IntroUI intro = null;
		Assert.True(UnityHost.RunUntil(() => (intro = IntroUI.Instant) != null && intro.gameObject.activeInHierarchy, 300));
		Assert.False(TitleUI.Instant.gameObject.activeSelf);
		Assert.True(intro.SelectLocation.activeInHierarchy);
		Assert.False(intro.Reward.activeSelf);
		UnityHost.RunFrames(2);

		intro.IntroButton.Tap();
		Assert.True(intro.NicknameRegister_iOS.activeSelf);      // the server keeps the recommender off: the form without it
		Assert.False(intro.NicknameRegister.activeSelf);
		intro.NicknameRegister_iOS.GetComponentInChildren<UIInput>().value = " Cue Master ";
		intro.RegisterNicknameButton_iOS.Tap();
		Assert.True(UnityHost.RunUntil(() => Shows(Localization.Get("22000125")), 150));
		Assert.Equal("Cue Master", Sent<rq_create_nickname>().nickName);   // trimmed

		intro.SelectLocationButton.Tap();                       // no area chosen yet
		GenericPopup error = intro.GetComponentInChildren<GenericPopup>();
		Assert.Equal(Localization.Get("22000175"), error.PopupText.text);
		error.ConfirmButton.Tap();
		Assert.DoesNotContain("rq_set_location", Requests());

		// The area's button is found by its name under LocationButtons.
		intro.LocationButtons.transform.Find("부산").GetComponent<UIButton>().Tap();
		intro.SelectLocationButton.Tap();
		Assert.True(UnityHost.RunUntil(() => intro.Reward.activeInHierarchy, 150));
		Assert.Equal((int)WorldUserRankingAreaCode.BUSAN, Sent<rq_set_location>().location);
		Assert.Equal(GeneralUtils.ProcessLocation((int)WorldUserRankingAreaCode.BUSAN), intro.RewardLocationLabel.text);
		Assert.True(UnityHost.RunUntil(() => intro.RewardFX.gameObject.activeSelf, 60));
		intro.RewardButton.Tap();
		Assert.True(UnityHost.RunUntil(() => UIControllerManager.Instant != null, 150));
		Assert.Equal("Cue Master", net.AccountProfile.account.nickName);
		string[] sent = Requests();
		// The nickname must be registered before the area.
		Assert.True(Array.IndexOf(sent, "rq_create_nickname") < Array.IndexOf(sent, "rq_set_location"));
		Assert.Empty(UnityHost.Errors);
	}

	// With the recommender on (the server's features say so), the intro's form takes a recommender with the nickname:
	// both go to the server, and the toast says the nickname and the recommender are registered.
	[Fact]
	public void NewPlayerNamesARecommenderWithTheNickname()
	{
		JsonNode script = JsonNode.Parse(DefaultScript());
		script["rq_uid_login"][0]["rs_login"]["location"] = 0;
		// Here 0 makes the intro show NicknameRegister, the form with a recommender input, rather
		// than NicknameRegister_iOS.
		script["rq_uid_login"][1]["rs_server_features"]["recommenderRegister"] = 0;
		script["rq_register_recommender"] = JsonNode.Parse("[ { \"rs_register_recommender\": { \"result\": 1 } } ]");
		GuestLogin(script.ToJsonString());
		IntroUI intro = null;
		Assert.True(UnityHost.RunUntil(() => (intro = IntroUI.Instant) != null && intro.gameObject.activeInHierarchy, 300));
		UnityHost.RunFrames(2);

		intro.IntroButton.Tap();
		Assert.True(intro.NicknameRegister.activeSelf);
		intro.NicknameRegister.transform.Find("NicknameInput").GetComponent<UIInput>().value = "Cue Master";
		intro.NicknameRegister.transform.Find("RecommenderInput").GetComponent<UIInput>().value = "Kim";
		intro.RegisterNicknameButton.Tap();
		// The toast puts the two messages on separate lines.
		Assert.True(UnityHost.RunUntil(() => Shows(Localization.Get("22000125") + "\n" + Localization.Get("22000351")), 150));
		Assert.Equal("Kim", Sent<rq_register_recommender>().nickname);
		Assert.Empty(UnityHost.Errors);
	}

	// Register tapped before a nickname is typed, the input still showing its prompt, is refused with the code's own
	// message; the prompt is not sent as the nickname, the name typed then is.
	[Fact]
	public void NewPlayerTappingRegisterBeforeTypingANicknameIsAskedForOne()
	{
		JsonNode script = JsonNode.Parse(DefaultScript());
		script["rq_uid_login"][0]["rs_login"]["location"] = 0;
		script["rq_create_nickname"][0]["rs_create_nickname"]["nickName"] = "Cue Master";
		GuestLogin(script.ToJsonString());
		IntroUI intro = null;
		Assert.True(UnityHost.RunUntil(() => (intro = IntroUI.Instant) != null && intro.gameObject.activeInHierarchy, 300));
		UnityHost.RunFrames(2);

		intro.IntroButton.Tap();
		// Before any typing, the label shows prompt 22000121. That prompt must not be sent as a
		// name.
		Assert.Equal(Localization.Get("22000121"), intro.NicknameLabel_iOS.text);
		intro.RegisterNicknameButton_iOS.Tap();
		Assert.True(UnityHost.RunUntil(() => Shows(Localization.Get("22000124")), 30));
		intro.NicknameRegister_iOS.GetComponentInChildren<UIInput>().value = "Cue Master";
		intro.RegisterNicknameButton_iOS.Tap();
		Assert.True(UnityHost.RunUntil(() => Shows(Localization.Get("22000125")), 150));
		Assert.Equal("Cue Master", Sent<rq_create_nickname>().nickName);
		Assert.Empty(UnityHost.Errors);
	}
}
