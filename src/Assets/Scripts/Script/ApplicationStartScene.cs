using System;
using UnityEngine;
using LordeTec;

// 첫 씬의 루트 스크립트 : 앱(에셋 경로, 테이블, 네트워크)과 GUI 를 초기화하고 스플래시 씬으로 넘어간다.
public class ApplicationStartScene : MonoSingleton<ApplicationStartScene>
{
	public Action onGetEmailFinished;

	private void Start()
	{
		MonoSingleton<AppInstance>.Instant.Initialize();
		MonoSingleton<GlobalGUI>.Instant.Initialize();
		ScriptSingleton<AGSceneManager>.Instant.ChangeScene(AGSceneManager.SceneType.SplashScene);
	}
}
