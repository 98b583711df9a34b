/*
 * Tracks the current and previous scene and loads scenes by name. Initialize fills a lookup from
 * every SceneType value to its name, and it must run first, or every ChangeScene returns
 * FindNotScene. ChangeScene checks the target, clears popups, may unload assets and pauses the
 * network timeout for lobby and game. It then loads the level and records the transition.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LordeTec;

public class AGSceneManager : ScriptSingleton<AGSceneManager>
{
	public enum SceneType
	{
		ApplicationStartScene,
		SplashScene,
		TitleScene,
		LobbyScene,
		GameScene
	}

	public enum SceneChangeResult
	{
		Success,
		FindNotScene,
		EqualScene
	}

	/// <summary>
	/// Both fields start as ApplicationStartScene. They only ever receive keys found in dicScene,
	/// which are boxed SceneType values, so the casts in the properties below hold.
	/// </summary>
	private object prevScene = SceneType.ApplicationStartScene;

	private object currScene = SceneType.ApplicationStartScene;

	/// <summary>
	/// Keys are boxed SceneType values, so passing a string scene name never matches and yields
	/// FindNotScene.
	/// </summary>
	private Dictionary<object, string> dicScene = new Dictionary<object, string>();

	public SceneType PrevScene
	{
		get
		{
			return (SceneType)prevScene;
		}
	}

	public SceneType CurrScene
	{
		get
		{
			return (SceneType)currScene;
		}
	}

	private void RegisterScene()
	{
		foreach (SceneType value in Enum.GetValues(typeof(SceneType)))
		{
			dicScene.Add(value, value.ToString());
		}
	}

	/// <summary>
	/// Returns true only when scene equals the current one; the log line is written on the
	/// not-equal path.
	/// </summary>
	private bool isEqualCurrent(object scene)
	{
		if (currScene == null || !currScene.Equals(scene))
		{
			LogFile.Write(this, "Can not scene change : current scene is " + scene.ToString());
			return false;
		}
		return true;
	}

	public bool Initialize()
	{
		RegisterScene();
		return true;
	}

	public void UpdateFrame(float fElapsed)
	{
	}

	public SceneChangeResult ChangeSceneWithFadeOut(object sceneName)
	{
		return ChangeScene(sceneName);
	}

	/// <summary>
	/// Fades the GUI blind only if GlobalGUI exists and waits delay seconds before changing scene;
	/// the ChangeScene result is discarded.
	/// </summary>
	public IEnumerator ChangeSceneWithFadeOut(object sceneName, float delay)
	{
		if (MonoSingleton<GlobalGUI>.Verify())
		{
			MonoSingleton<GlobalGUI>.Instant.GuiBlind.FadeOut(delay);
			yield return new WaitForSeconds(delay);
		}
		ChangeScene(sceneName);
	}

	public SceneChangeResult ChangeScene(object scene)
	{
		if (isEqualCurrent(scene))
		{
			return SceneChangeResult.EqualScene;
		}
		if (!dicScene.ContainsKey(scene))
		{
			return SceneChangeResult.FindNotScene;
		}
		if (MonoSingleton<PopupManager>.Verify())
		{
			MonoSingleton<PopupManager>.Instant.DestroyAllChildren();
		}
		if (ScriptSingleton<ResourceManager>.Instant.isResourceUnloadUnusedAssets(scene))
		{
			ScriptSingleton<AssetFiles>.Instant.ClearAssetAll(false);
			ScriptSingleton<AssetFiles>.Instant.ClearAssetBundle(scene);
			Resources.UnloadUnusedAssets();
		}
		if (MonoSingleton<NetworkSession>.Verify() && (scene.ToString().Equals(AGSceneManager.SceneType.LobbyScene.ToString()) || scene.ToString().Equals(AGSceneManager.SceneType.GameScene.ToString())))
		{
			MonoSingleton<NetworkSession>.Instant.PauseTimeOut(true);
		}
		Application.LoadLevel(scene.ToString());
		// The transition is recorded right after the load is requested, so code reading CurrScene
		// after this call already sees the new scene.
		prevScene = currScene;
		currScene = scene;
		return SceneChangeResult.Success;
	}
}
