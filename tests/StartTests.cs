/*
 * Runs the start program as a separate dotnet process against a data folder, then checks its
 * combined output and exit code. Run launches start.dll from the test output directory with
 * --data, --seconds 100 and any extra options. TempFolder gives each test its own fresh folder.
 * The guest test runs twice on one folder, so the second run sees what the first left behind.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

// The start as a user runs it: the host example in its own process, against the server stand-in.
public class StartTests
{
	static string Run(string data, string options, out int exitCode)
	{
		string dir = AppContext.BaseDirectory;
		var info = new ProcessStartInfo("dotnet", string.Format("\"{0}\" --data \"{1}\" --seconds 100 {2}",
			Path.Combine(dir, "start.dll"), data, options))
		{ RedirectStandardOutput = true, RedirectStandardError = true, WorkingDirectory = dir };
		using (Process p = Process.Start(info))
		{
			// Stderr is read asynchronously while stdout is read to the end, so neither pipe can
			// fill and stall the child process.
			var error = p.StandardError.ReadToEndAsync();
			string output = p.StandardOutput.ReadToEnd();
			p.WaitForExit();
			exitCode = p.ExitCode;
			// Errors follow the normal output, so a failed assertion shows both.
			return output + error.Result;
		}
	}

	static string TempFolder()
	{
		// The "N" GUID format makes each folder name unique, so runs never share saved state.
		string path = Path.Combine(Path.GetTempPath(), "billiards-start-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(path);
		return path;
	}

	[Fact]
	public void NewGuestReachesTheLobbyAndComesBackWithoutRegistering()
	{
		string data = TempFolder();
		int exit;
		string first = Run(data, null, out exit);
		Assert.True(exit == 0, first);
		Assert.Contains("tap: agree to the terms", first);
		Assert.Contains("<- rq_regist_account", first);
		Assert.Contains("Reached the lobby as Guest1001 (serial 1001)", first);
		Assert.Contains("rq_post_count", first);
		Assert.Contains("SeasonEndPopupVP/CurrentLeagueLabel] 브론즈 리그", first);   // the last season's end, in the league of my grade
		Assert.DoesNotContain("script error", first);

		// The same folder is used again, so this run must skip the terms and registration.
		string second = Run(data, null, out exit);
		Assert.True(exit == 0, second);
		Assert.DoesNotContain("tap: agree to the terms", second);
		Assert.DoesNotContain("<- rq_regist_account", second);
		Assert.Contains("Reached the lobby as Guest1001", second);
	}

	// From the start: the server's login says the player has no area yet; the start goes through the intro by its controls.
	[Fact]
	public void NewPlayerGoesThroughTheIntroToTheLobby()
	{
		int exit;
		string output = Run(TempFolder(), "--new-player", out exit);
		Assert.True(exit == 0, output);
		Assert.Contains("type: nickname Newcomer", output);
		Assert.Contains("<- rq_create_nickname", output);
		Assert.Contains("<- rq_set_location", output);
		Assert.Contains("[IntroUI/Reward/RewardLocationLabel]", output);
		Assert.Contains("tap: take the reward", output);
		Assert.Contains("Reached the lobby as Newcomer (serial 1001)", output);
	}

	[Fact]
	public void ClientOlderThanTheServerStopsAtTheUpdateMessage()
	{
		string dir = AppContext.BaseDirectory, data = TempFolder();
		string script = Path.Combine(data, "newer-version.json");
		// The Replace changes the script only if default-script.json holds exactly this text;
		// otherwise the copy is the same as the original.
		File.WriteAllText(script, File.ReadAllText(Path.Combine(dir, "default-script.json"))
			.Replace("\"clientMajorVer\": [ 0, 0 ]", "\"clientMajorVer\": [ 9, 9 ]"));
		int exit;
		string output = Run(data, "--script \"" + script + "\"", out exit);
		Assert.NotEqual(0, exit);
		Assert.Contains("GenericUpdatePopup/PopupText", output);
		Assert.DoesNotContain("<- rq_uid_login", output);
		Assert.DoesNotContain("Reached the lobby", output);
	}
}
