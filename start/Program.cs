// The host example: it does the Unity player's part. It reads the settings, starts the game server stand-in, creates the
// first scene, registers a builder for each later scene, runs frames, makes the taps a new player makes (agree to the
// terms, guest login; a new player's intro: nickname, area, reward) through the controls, and prints each scene change and
// what the screen shows.
//   dotnet run --project start -- [--script server-script.json] [--new-player] [--data folder] [--seconds 120]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.Json.Nodes;
using GameServerStandIn;
using LordeTec;
using UnityEngine;

namespace Start
{
	public static class Program
	{
		/// <summary>
		/// Maps a label's path to the text last printed for it, so a label is printed again only
		/// when its text changes.
		/// </summary>
		static readonly Dictionary<string, string> shown = new Dictionary<string, string>();
		static DateTime lastOutput;
		/// <summary>
		/// introStep is the next intro step to tap (0 to 4, then done). loginTaps counts the guest
		/// login taps.
		/// </summary>
		static int introStep, loginTaps;
		const string Nickname = "Newcomer";

		public static int Main(string[] args)
		{
			string script = Option(args, "--script", Path.Combine(AppContext.BaseDirectory, "default-script.json"));
			string data = Option(args, "--data", Environment.GetEnvironmentVariable("UNITY_DATA_PATH"));
			double seconds = double.Parse(Option(args, "--seconds", "120"));
			string src = FindSource();
			string scriptText = File.ReadAllText(script);
			// The script is changed before the server parses it, so the login answer reports
			// location 0.
			if (Array.IndexOf(args, "--new-player") >= 0)
				scriptText = NewPlayer(scriptText);

			// settings: the player's data folder, the asset root (src/), the server stand-in on this machine
			if (data != null)
				UnityHost.DataRoot = data;
			UnityHost.AssetRoots.Add(src);
			// Any set value of BILLIARDS_LOG sends the host's log to standard error.
			UnityHost.Log = Environment.GetEnvironmentVariable("BILLIARDS_LOG") == null ? null : Console.Error;
			UnityHost.Realtime = true;
			var server = new GameServer(scriptText, Path.Combine(src, "Assets", "[Main]"), Console.Out);
			// the default ports, or free ones while another start holds them (the client is told which below)
			bool defaults = Free(GameServer.DefaultPort) && Free(GameServer.DefaultHttpPort);
			// Port 0 lets the system pick a free port. Both ports are read back from the bound
			// listeners afterwards.
			server.Start(defaults ? GameServer.DefaultPort : 0, defaults ? GameServer.DefaultHttpPort : 0);
			// These are set only after Start, because with port 0 the real ports are known only
			// once the listeners are bound.
			Environment.SetEnvironmentVariable("BILLIARDS_SERVER_IP", "127.0.0.1");
			Environment.SetEnvironmentVariable("BILLIARDS_SERVER_PORT", server.Port.ToString());
			Environment.SetEnvironmentVariable("HTTP_PROXY", "http://127.0.0.1:" + server.HttpPort);
			Console.WriteLine("player data: " + Application.persistentDataPath);

			Scenes.Register();
			Console.WriteLine("== scene: ApplicationStartScene");
			// The builders are registered first, so a scene loaded from this one finds its
			// builder.
			new GameObject("ApplicationStartScene").AddComponent<ApplicationStartScene>();

			int result = Run(server, seconds);
			UnityHost.SendApplicationQuit();	// the player closes the game: OnApplicationQuit, PlayerPrefs written
			server.Stop();
			return result;
		}

		static string Option(string[] args, string name, string fallback)
		{
			int i = Array.IndexOf(args, name);
			// A name given last, with no value after it, falls back as if it were absent.
			return i >= 0 && i + 1 < args.Length ? args[i + 1] : fallback;
		}

		// Whether nothing on this machine listens on the port yet.
		static bool Free(int port)
		{
			var probe = new TcpListener(IPAddress.Loopback, port);
			try
			{
				probe.Start();
				probe.Stop();
				return true;
			}
			catch (SocketException)
			{
				return false;
			}
		}

		// The server's login answer for a player who has not been through the intro yet (no area: location 0).
		static string NewPlayer(string scriptText)
		{
			JsonNode node = JsonNode.Parse(scriptText);
			// Throws if the script has no rq_uid_login array whose first answer holds rs_login.
			node["rq_uid_login"][0]["rs_login"]["location"] = 0;
			return node.ToJsonString();
		}

		static string FindSource()
		{
			// The working folder is searched first, then the build output, each up to the file
			// system root.
			foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
				for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
					if (Directory.Exists(Path.Combine(dir.FullName, "src", "Assets", "[Main]")))
						return Path.Combine(dir.FullName, "src");
			throw new DirectoryNotFoundException("src/Assets/[Main] not found above " + Directory.GetCurrentDirectory());
		}

		// Frames until the lobby stands, the game quits, or nothing new happens for a while.
		static int Run(GameServer server, double seconds)
		{
			DateTime end = DateTime.Now.AddSeconds(seconds);
			lastOutput = DateTime.Now;
			int lobbyFrames = 0;
			while (DateTime.Now < end)
			{
				UnityHost.RunFrames(1);
				Show();
				try
				{
					// A tap that throws is printed and the frames go on. Stop lists the host's
					// errors.
					Tap();
				}
				catch (Exception e)
				{
					Console.WriteLine("  script error: " + (e.InnerException ?? e));
				}
				if (UnityHost.QuitRequested)
					return Stop("the game quit");
				// The count rises only while the lobby is current and is never reset, so the 60th
				// lobby frame ends the run.
				if (ScriptSingleton<AGSceneManager>.Instant.CurrScene == AGSceneManager.SceneType.LobbyScene && ++lobbyFrames == 60)
				{
					NetData net = MonoSingleton<NetData>.Instant;
					string sent;
					// Server threads add to Received while the client runs.
					lock (server.Received)
						sent = string.Join(", ", server.Received.Distinct());
					Console.WriteLine("requests the server got: " + sent);
					Console.WriteLine("Reached the lobby as {0} (serial {1})", net.AccountProfile.account.nickName, net.AccountProfile.account.serialID);
					return 0;
				}
				// Only a new label text or a tap moves lastOutput; frames alone don't.
				if (DateTime.Now - lastOutput > TimeSpan.FromSeconds(20))
					return Stop("nothing happened for 20 seconds");
			}
			return Stop("out of time");
		}

		static int Stop(string reason)
		{
			Console.WriteLine("Stopped in {0}: {1}", ScriptSingleton<AGSceneManager>.Instant.CurrScene, reason);
			foreach (Exception e in UnityHost.Errors.Take(5))
				Console.WriteLine("  script error: " + e.GetType().Name + ": " + e.Message);
			return 1;
		}

		// What the screen shows: every label's new text (message boxes and toasts are labels too).
		static void Show()
		{
			foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>())
			{
				// Skipped labels keep their entry, so a label that is hidden and then shown again
				// with the same text prints nothing.
				if (!label.gameObject.activeInHierarchy || string.IsNullOrEmpty(label.text))
					continue;
				string path = PathOf(label.transform), text = label.text.Replace("\n", " ");
				string old;
				if (shown.TryGetValue(path, out old) && old == text)
					continue;
				shown[path] = text;
				// Texts over 100 characters print as their first 100 and an ellipsis.
				Console.WriteLine("  [{0}] {1}", path, text.Length > 100 ? text.Substring(0, 100) + "…" : text);
				lastOutput = DateTime.Now;
			}
		}

		static string PathOf(Transform t)
		{
			// For example "UI Root/Panel/Label". Labels with the same path share one entry in
			// shown.
			return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
		}

		// The taps a new player makes, through the controls' own delegates.
		static void Tap()
		{
			// One round of taps every 15 frames, so the UI has frames to react between taps.
			if (Time.frameCount % 15 != 0)
				return;
			AreementUI terms = UnityEngine.Object.FindObjectOfType<AreementUI>();
			if (terms != null && terms.gameObject.activeInHierarchy && terms.SAButton.gameObject.activeInHierarchy)
			{
				Tap("agree to the terms of service", terms.SAButton);
				Tap("agree to the privacy policy", terms.PPButton);
			}
			TitleUI title = TitleUI.Instant;
			// loginTaps rises only while the button is shown and no answer is awaited, so taps
			// happen at counts 0, 1 and 2.
			if (title != null && title.objGuestLoginButton.activeInHierarchy && !title.isNetRecvWait && loginTaps++ < 3)
				Tap("guest login", title.objGuestLoginButton.GetComponent<UIButton>());   // tried again after a failed login, three times at most
			IntroUI intro = IntroUI.Instant;
			if (intro != null && intro.gameObject.activeInHierarchy)
				TapIntro(intro);
		}

		// The intro, a step a tap: start, type a nickname and register it, once its card has closed pick an area and register
		// it, then take the reward once its effect shows.
		static void TapIntro(IntroUI intro)
		{
			// The iOS form is used when it is active, else the other one.
			GameObject form = intro.NicknameRegister_iOS.activeSelf ? intro.NicknameRegister_iOS : intro.NicknameRegister;
			if (introStep == 0 && intro.IntroButton.gameObject.activeInHierarchy)
				Tap("start", intro.IntroButton);
			else if (introStep == 1 && form.activeSelf)
			{
				Console.WriteLine("type: nickname " + Nickname);
				form.GetComponentInChildren<UIInput>().value = Nickname;
				Tap("register the nickname", form.GetComponentInChildren<UIButtonX>());
			}
			else if (introStep == 2 && form.transform.localScale == Vector3.zero)
				Tap("area 서울", intro.LocationButtons.transform.Find("서울").GetComponent<UIButton>());
			else if (introStep == 3)
				Tap("register the area", intro.SelectLocationButton);
			else if (introStep == 4 && intro.RewardFX.gameObject.activeInHierarchy)
				Tap("take the reward", intro.RewardButton);
			else
				return;
			introStep++;
		}

		static void Tap(string what, UIButton button)
		{
			Console.WriteLine("tap: " + what);
			// Calls the button's handler directly; no input event is made.
			button.OnClick();
			lastOutput = DateTime.Now;
		}
	}
}
