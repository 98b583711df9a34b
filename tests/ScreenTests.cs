using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// Screens driven through their NGUI buttons: the handlers run on click with UIButton.current set, labels and
// tweens carry what the screen shows.
public class ScreenTests
{
	public ScreenTests()
	{
		TestWorld.Reset();
		// xUnit makes a new instance per test. Each gets its own data root, so what one test
		// writes is not seen by the next.
		UnityHost.DataRoot = Path.Combine(Path.GetTempPath(), "screen-" + Guid.NewGuid().ToString("N"));
		UnityHost.Log = null;
		string src = FrameworkTests.FindSrc();
		// AssetRoots outlives the instance. The source root is added once, not per test.
		if (!UnityHost.AssetRoots.Contains(src))
			UnityHost.AssetRoots.Add(src);
		ScriptSingleton<AssetFiles>.Instant.SetAssetFilesPath("Assets/[Main]");
	}

	// The splash scene as the start builds it (start/SplashScene.view through Start.Scenes).
	internal static SplashUI EnterSplash()
	{
		// The scene manager is initialised before the scenes are registered, and both come before
		// the change to the splash.
		ScriptSingleton<AGSceneManager>.Instant.Initialize();
		Start.Scenes.Register();
		ScriptSingleton<AGSceneManager>.Instant.ChangeScene(AGSceneManager.SceneType.SplashScene);
		return UnityEngine.Object.FindObjectOfType<SplashUI>();
	}

	// The terms screen at the splash's end: both texts shown, each agreement can be taken back, and agreeing to both
	// keeps the choice and opens the title scene.
	[Fact]
	public void TermsScreenShowsTheTermsAndGoesToTitleWhenBothAreAgreed()
	{
		SplashUI splash = EnterSplash();
		// the splash ends once the patch is checked and the version answered (HTTP and the server: StartTests runs that way)
		typeof(SplashUI).GetMethod("OnZenvezaSplashFinish", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(splash, null);
		AreementUI ui = splash.AgreementUI.GetComponent<AreementUI>();
		Assert.True(ui.gameObject.activeInHierarchy);
		UnityHost.RunFrames(1);

		string src = FrameworkTests.FindSrc();
		Assert.Equal(File.ReadAllText(Path.Combine(src, "Assets", "[Main]", "Table", "Korean_Term.txt")), ui.SALabel.text);
		Assert.Equal(File.ReadAllText(Path.Combine(src, "Assets", "[Main]", "Table", "Korean_Private.txt")), ui.PALabel.text);

		// agree to the service terms, take it back, agree again: the pressed button stands in for the plain one
		ui.SAButton.Tap();
		Assert.False(ui.SAButton.gameObject.activeSelf);
		Assert.True(ui.SAButtonPressed.gameObject.activeSelf);
		ui.SAButtonPressed.Tap();
		Assert.True(ui.SAButton.gameObject.activeSelf);
		ui.SAButton.Tap();
		ui.LOButton.Tap();
		// Agreeing to the service terms alone neither keeps the choice nor opens the title.
		Assert.False(PlayerPrefsX.GetBool("agreement2", false));
		Assert.Null(TitleUI.Instant);

		// the privacy policy as well: the choice is kept and the title screen opens
		ui.PPButton.Tap();
		Assert.True(PlayerPrefsX.GetBool("agreement2", false));
		// Once both are agreed, the pressed service button no longer responds.
		Assert.False(ui.SAButtonPressed.enabled);
		Assert.NotNull(TitleUI.Instant);
		Assert.Equal(AGSceneManager.SceneType.TitleScene, ScriptSingleton<AGSceneManager>.Instant.CurrScene);
	}

	// A message pack card of the library's message tab turns over on its preview button and back on its message button.
	[Fact]
	public void ChatPackCardTurnsOverOnPreviewAndBackOnItsMessageButton()
	{
		UIControllerManager ui = TestWorld.EnterLobby();
		ui.MainLobbyVP.CenterLobbyVP.LibraryButton.Tap();
		UnityHost.RunFrames(30);
		ui.LibraryMenuVP.MessageButton.Tap();
		UnityHost.RunFrames(30);
		ChatPackCardVP card = ui.LibraryMenuVP.LibraryMessageVP.GridTransform.GetComponentInChildren<ChatPackCardVP>();
		Assert.True(card.Front.activeInHierarchy);
		Assert.False(card.Back.activeSelf);

		card.PreviewButton.Tap();
		Assert.True(UnityHost.RunUntil(() => card.Back.activeSelf, 30));   // half turned: the back shows
		// Because this tap is ignored, the card is still on its back after the 30 frames below.
		card.ChatPackMessageButton.Tap();   // ignored while the card turns
		UnityHost.RunFrames(30);
		Assert.False(card.Front.activeSelf);
		Assert.True(card.Back.activeSelf);
		// Compared to 3 decimal places.
		Assert.Equal(180f, card.MiddleToBack.transform.localEulerAngles.y, 3);

		card.ChatPackMessageButton.Tap();
		UnityHost.RunFrames(30);
		Assert.True(card.Front.activeSelf);
		Assert.False(card.Back.activeSelf);
		Assert.Equal(0f, card.FrontToMiddle.transform.localEulerAngles.y, 3);
		Assert.Empty(UnityHost.Errors);
	}
}
