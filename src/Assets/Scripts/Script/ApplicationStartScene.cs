using System;
using UnityEngine;
using LordeTec;

// 첫 씬의 루트 스크립트 : GUI, 앱(테이블, 네트워크)을 초기화하고 스플래시 씬으로 넘어간다.
public class ApplicationStartScene : MonoSingleton<ApplicationStartScene>
{
	public Action onGetEmailFinished;

	private void Start()
	{
		MonoSingleton<GlobalGUI>.Instant.Initialize();
		MonoSingleton<AppInstance>.Instant.Initialize();
		ScriptSingleton<AGSceneManager>.Instant.ChangeScene(AGSceneManager.SceneType.SplashScene);
	}
}
