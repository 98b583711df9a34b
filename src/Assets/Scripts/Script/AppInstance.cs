/*
 * App-wide MonoBehaviour that drives per-frame global updates and owns network recovery.
 * Initialize subscribes to session events once, and OnDestroy removes them. Failures are not
 * handled at once: they are queued as PopupWork entries, which Update ages by deltaTime and runs
 * when their delay ends. After a reconnect, ReLoginProcess waits for the handshake and then logs
 * in again or leaves recovery to the title scene, while CheckWebServer compares the server's patch
 * CRC with the local one. Pause and resume measure time spent in the background, and that time
 * decides whether recovery can continue in place.
 */
using SimpleJSON;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace LordeTec
{
	public class AppInstance : MonoSingleton<AppInstance>
	{
		public enum PopupWorkID
		{
			NetworkError,
			RegistAccountFail,
			KakaoVerifyFail,
			LoginFail
		}

		public class PopupWork
		{
			public PopupWorkID workId;

			public float delayTime;

			public float currTime;
		}

		/// <summary>
		/// Guards Initialize so event subscription and the first connect happen once; later calls
		/// return true and do nothing.
		/// </summary>
		private bool once = true;

		/// <summary>
		/// True while the disconnect message box is shown, so CreateNetDisconnectMsgBox never
		/// stacks a second one; cleared when the box is clicked.
		/// </summary>
		private bool netShowMsgBox;

		/// <summary>
		/// Download budget shared for the app's lifetime: each failed info download spends one, and
		/// at zero CheckWebServer does nothing.
		/// </summary>
		private int remainWebCount = 3;

		/// <summary>
		/// Counts automatic reconnect attempts and is reset only by a successful login. It picks
		/// the retry delay in AddPopupWork and the toast and loading behaviour in UpdatePopupWork.
		/// </summary>
		private int currReconnectCount;

		/// <summary>
		/// Pending failure handlers, at most one per PopupWorkID because AddPopupWork skips ids
		/// already queued.
		/// </summary>
		private List<PopupWork> reservedPopupWorkList = new List<PopupWork>();

		/// <summary>
		/// Set once the server CRC has matched the local one; after that, a later mismatch ends the
		/// check without asking for a patch refresh.
		/// </summary>
		private bool downloadWebSuccess;

		private DateTime enterBackgroundTime = DateTime.Now;

		/// <summary>
		/// Set on resume after 30 or more minutes in the background. While it is set,
		/// isNeedAutoReconnect refuses to reconnect and isNeedTitleScene forces the title scene and
		/// clears it.
		/// </summary>
		private bool isTimeOver30Minute;

		private IEnumerator CheckWebServer()
		{
			if (remainWebCount > 0)
			{
				WWW www = null;
				// The iPhone player reads a separate path segment; every other platform adds none.
				string iOS = (Application.platform != RuntimePlatform.IPhonePlayer) ? string.Empty : "-ios";
				string infoUrl = "http://billiardweb.example/billiard";
				string suffix = string.Format("{0}.{1}", ScriptSingleton<PlayerSetting>.Instant.MajorVersion, ScriptSingleton<PlayerSetting>.Instant.MinorVersion);
				// Real servers read from the gameinfo folder and every other server type from its
				// -test twin; the file name carries MajorVersion.MinorVersion, so 1.4 gives
				// fileInfo.1.4.php.
				if (ScriptSingleton<PlayerSetting>.Instant.ServerType == PlayerSetting.E_SERVER_TYPE.Real)
				{
					infoUrl += string.Format("/gameinfo{0}/fileInfo.{1}.php", iOS, suffix);
				}
				else
				{
					infoUrl += string.Format("/gameinfo{0}-test/fileInfo.{1}.php", iOS, suffix);
				}
				LogFile.Write(infoUrl);
				www = new WWW(infoUrl);
				yield return www;
				if (string.IsNullOrEmpty(www.error))
				{
					JSONNode jSON = JSON.Parse(www.text);
					// The crc field must parse as an unsigned integer. A mismatch with the local
					// patch CRC asks NetData for a patch refresh, unless a match was already seen.
					if (uint.Parse((string)jSON["crc"]) != MonoSingleton<NetData>.Instant.localCrcPatchValue)
					{
						if (downloadWebSuccess)
						{
							yield break;
						}
						MonoSingleton<NetData>.Instant.PatchRefreshNeeded();
					}
					else
					{
						downloadWebSuccess = true;
					}
				}
				else
				{
					LogFile.Write("InfoWeb Download Error");
					// Starting from a budget of 3, this retry path allows at most three downloads
					// before CheckWebServer stops fetching.
					RestartPatch();
				}
			}
		}

		/// <summary>
		/// Spends one unit of the download budget and runs CheckWebServer again as a new coroutine.
		/// </summary>
		private void RestartPatch()
		{
			LogFile.Write("Patch Restart(" + (remainWebCount - 1) + ")");
			remainWebCount--;
			StartCoroutine("CheckWebServer");
		}

		private void Awake()
		{
		}

		private void Start()
		{
		}

		/// <summary>
		/// Each frame first acts on the maintenance and forced-update flags, then advances global
		/// systems, then ages queued failure work by the same deltaTime.
		/// </summary>
		private void Update()
		{
			float deltaTime = UnityEngine.Time.deltaTime;
			NetworkServerMaintenance();
			GlobalInstance.Instant.UpdateFrame(deltaTime);
			UpdatePopupWork(deltaTime);
		}

		private void OnDestroy()
		{
			// Handlers are removed under the same condition Initialize used to add them: the
			// session exists and is active.
			if (MonoSingleton<NetworkSession>.Verify() && MonoSingleton<NetworkSession>.Instant.isActivated())
			{
				MonoSingleton<NetworkSession>.Instant.Event.rs_regist_account_event -= Login_rs_regist_account;
				MonoSingleton<NetworkSession>.Instant.Event.rs_login_event -= Login_rs_login;
				MonoSingleton<NetworkSession>.Instant.Event.rs_facebook_verify_event -= Login_rs_facebook_verify;
				MonoSingleton<NetworkSession>.Instant.EventConnected -= Network_Connected;
				MonoSingleton<NetworkSession>.Instant.EventDisconnected -= Network_Disconnected;
			}
		}

		private void OnApplicationPause(bool pauseStatus)
		{
			// On resume: keep the screen awake while a game scene is alive (-1 is Unity's
			// NeverSleep), measure background time and notify the session. Queue a network error
			// if a session that connected at least once is now down.
			if (!pauseStatus)
			{
				if (GameScene.Instant != null)
				{
					Screen.sleepTimeout = -1;
				}
				TimeSpan timeSpan = DateTime.Now - enterBackgroundTime;
				isTimeOver30Minute = timeSpan.TotalMinutes >= 30.0;
				MonoSingleton<NetworkSession>.Instant.On_rq_enter_foreground();
				bool isActivated = MonoSingleton<NetworkSession>.Instant.isActivated();
				int connectCount = MonoSingleton<NetworkSession>.Instant.ConnectCount;
				if (isActivated && connectCount != 0 && !MonoSingleton<NetworkSession>.Instant.isConnected())
				{
					AddPopupWork(PopupWorkID.NetworkError);
				}
			}
			else
			{
				// -2 is Unity's SystemSetting timeout. The background entry time is kept for the
				// 30-minute check on resume, and chat messages are saved before the app may be
				// stopped.
				Screen.sleepTimeout = -2;
				MonoSingleton<NetworkSession>.Instant.On_rq_enter_background();
				enterBackgroundTime = DateTime.Now;
				if (ScriptSingleton<GlobalChattingManager>.Verify())
				{
					ScriptSingleton<GlobalChattingManager>.Instant.SaveMessageListAll();
				}
			}
		}

		private void NetworkSessionConnect()
		{
			MonoSingleton<NetData>.Instant.versionState = 0;
			MonoSingleton<NetworkSession>.Instant.Connect();
		}

		private void NetworkServerMaintenance()
		{
			// CurrScene 0 is ApplicationStartScene, so nothing is checked before the first scene
			// change. versionState -1 starts the app-update flow, and NetworkSessionConnect resets
			// it to 0 before each connect.
			if (ScriptSingleton<AGSceneManager>.Instant.CurrScene != 0)
			{
				if (MonoSingleton<NetData>.Instant.maintenancePacketReceived)
				{
					MonoSingleton<NetData>.Instant.MaintenancePopup();
				}
				if (MonoSingleton<NetData>.Instant.versionState == -1)
				{
					MonoSingleton<NetData>.Instant.UpdateGameApp();
				}
			}
		}

		private void UpdatePopupWork(float fElapsed)
		{
			// Walks backwards so removing the current entry does not shift entries still to be
			// visited.
			for (int num = reservedPopupWorkList.Count - 1; num >= 0; num--)
			{
				reservedPopupWorkList[num].currTime += fElapsed;
				if (!(reservedPopupWorkList[num].currTime >= reservedPopupWorkList[num].delayTime))
				{
					continue;
				}
				// flag stays true when the work is done, and the entry is then removed. It is
				// false only when reconnecting is not yet possible: the entry is kept and its
				// timer restarts, so it is tried again after another full delay.
				bool flag = true;
				switch (reservedPopupWorkList[num].workId)
				{
				case PopupWorkID.NetworkError:
					MonoSingleton<PopupManager>.Instant.HideLoadingScreen();
					if (isReconnectPossible())
					{
						// Trace in an exercise or mission match: attempt 1 reconnects silently,
						// attempt 2 adds the toast and loading screen, and attempt 3 shows only
						// the loading screen. At the next error the count is 3, so the message box
						// appears instead.
						if (isNeedAutoReconnect())
						{
							currReconnectCount++;
							if (!MonoSingleton<NetworkSession>.Instant.isConnected())
							{
								if (currReconnectCount >= 2)
								{
									if (currReconnectCount == 2)
									{
										MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("11110007"));
									}
									MonoSingleton<PopupManager>.Instant.AddLoadingScreen(true);
								}
								NetworkSessionConnect();
							}
						}
						else
						{
							CreateNetDisconnectMsgBox();
						}
					}
					else
					{
						flag = false;
						reservedPopupWorkList[num].currTime = 0f;
					}
					break;
				// Registration and login failures share one toast and restart the title screen's
				// login flow when that screen exists.
				case PopupWorkID.RegistAccountFail:
				case PopupWorkID.LoginFail:
					MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("11110008"));
					if (TitleUI.Instant != null)
					{
						TitleUI.Instant.ResetLogInProcess();
					}
					break;
				case PopupWorkID.KakaoVerifyFail:
					MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("20000000"));
					MonoSingleton<FacebookPlatform>.Instant.Logout();
					if (TitleUI.Instant != null)
					{
						TitleUI.Instant.ResetLogInProcess();
					}
					break;
				}
				if (flag)
				{
					reservedPopupWorkList.Remove(reservedPopupWorkList[num]);
				}
			}
		}

		/// <summary>
		/// Skips an id that is already queued. NetworkError waits 1 s on a first failure and 0.2 s
		/// once reconnects have begun; other ids keep delay 0 and run on the next UpdatePopupWork.
		/// </summary>
		private void AddPopupWork(PopupWorkID workId)
		{
			foreach (PopupWork reservedPopupWork in reservedPopupWorkList)
			{
				if (reservedPopupWork.workId == workId)
				{
					return;
				}
			}
			PopupWork popupWork = new PopupWork();
			popupWork.workId = workId;
			popupWork.currTime = 0f;
			PopupWorkID popupWorkID = workId;
			if (popupWorkID == PopupWorkID.NetworkError)
			{
				if (currReconnectCount > 0)
				{
					popupWork.delayTime = 0.2f;
				}
				else
				{
					popupWork.delayTime = 1f;
				}
			}
			reservedPopupWorkList.Add(popupWork);
		}

		/// <summary>
		/// Reconnecting is always allowed outside the game scene and in exercise matches; in other
		/// matches MatchHelper decides.
		/// </summary>
		private bool isReconnectPossible()
		{
			if (ScriptSingleton<AGSceneManager>.Instant.CurrScene != AGSceneManager.SceneType.GameScene)
			{
				return true;
			}
			if (MatchHelper.CurrMatchType() == MatchType.Exercise)
			{
				return true;
			}
			return MatchHelper.isNetReconnectPossible();
		}

		/// <summary>
		/// Auto-reconnect needs fewer than three attempts, no long background stay, and the game
		/// scene in an Exercise or MissionStage match. A long stay also cancels an open pause-quit
		/// popup.
		/// </summary>
		private bool isNeedAutoReconnect()
		{
			if (currReconnectCount >= 3)
			{
				return false;
			}
			if (isTimeOver30Minute)
			{
				if (PauseUI.Instant != null)
				{
					PauseUI.Instant.OnQuitPopupCancel();
				}
				return false;
			}
			bool flag = false;
			if (ScriptSingleton<AGSceneManager>.Instant.CurrScene == AGSceneManager.SceneType.GameScene)
			{
				MatchType matchType = MatchHelper.CurrMatchType();
				if (matchType == MatchType.Exercise || matchType == MatchType.MissionStage)
				{
					flag = true;
				}
			}
			return flag;
		}

		/// <summary>
		/// Decides whether recovery must restart from the title scene. A long background stay
		/// always does, clears its flag and ends tutorial mode. Otherwise the lobby, start and
		/// splash scenes and exercise or mission matches stay put, while other matches go to title
		/// and mark guest players for in-game reconnect. The title scene also returns true.
		/// </summary>
		private bool isNeedTitleScene()
		{
			if (isTimeOver30Minute)
			{
				isTimeOver30Minute = false;
				if (TutorialManager.IsTutorialMode)
				{
					QueueManager.IterateAfterLoginQueueClear();
					MonoSingleton<TutorialManager>.Instant.TutorialEndProcess();
				}
				return true;
			}
			bool result = true;
			if (ScriptSingleton<AGSceneManager>.Instant.CurrScene == AGSceneManager.SceneType.GameScene)
			{
				if (MatchHelper.CurrMatchType() == MatchType.Exercise || MatchHelper.CurrMatchType() == MatchType.MissionStage)
				{
					result = false;
				}
				else if (GlobalGameData.Instant.loginType == LoginType.Login_Guest)
				{
					GlobalGameData.Instant.ingame2reconnect = true;
				}
			}
			else if (ScriptSingleton<AGSceneManager>.Instant.CurrScene == AGSceneManager.SceneType.LobbyScene)
			{
				result = false;
			}
			else if (ScriptSingleton<AGSceneManager>.Instant.CurrScene == AGSceneManager.SceneType.ApplicationStartScene || ScriptSingleton<AGSceneManager>.Instant.CurrScene == AGSceneManager.SceneType.SplashScene)
			{
				result = false;
			}
			return result;
		}

		private void CreateNetDisconnectMsgBox()
		{
			if (!netShowMsgBox)
			{
				string text = Localization.Get("11110009");
				// The flag is raised only when PopupManager returned a popup, so a refused popup
				// lets a later call try again.
				GenericPopup genericPopup = MonoSingleton<PopupManager>.Instant.AddMsgBoxOk(OnClickNetworkMsgBox, text, null, false, false);
				if (genericPopup != null)
				{
					netShowMsgBox = true;
				}
			}
		}

		/// <summary>
		/// The global instance is initialized on the first call whatever the session state, and its
		/// result is returned. Event subscription and the first connect need an active session.
		/// </summary>
		public bool Initialize()
		{
			if (once)
			{
				bool result = GlobalInstance.Instant.Initialize();
				if (MonoSingleton<NetworkSession>.Instant.isActivated())
				{
					MonoSingleton<NetworkSession>.Instant.EventConnected += Network_Connected;
					MonoSingleton<NetworkSession>.Instant.EventDisconnected += Network_Disconnected;
					MonoSingleton<NetworkSession>.Instant.Event.rs_regist_account_event += Login_rs_regist_account;
					MonoSingleton<NetworkSession>.Instant.Event.rs_login_event += Login_rs_login;
					MonoSingleton<NetworkSession>.Instant.Event.rs_facebook_verify_event += Login_rs_facebook_verify;
					if (!MonoSingleton<NetworkSession>.Instant.isConnected())
					{
						NetworkSessionConnect();
					}
				}
				once = false;
				return result;
			}
			return true;
		}

		public void Login_rs_regist_account(rs_regist_account Protocol)
		{
			// Result 1 means the account was created, so login follows at once by the current
			// login type; any other result queues RegistAccountFail.
			if (Protocol.result == 1)
			{
				if (GlobalGameData.Instant.loginType == LoginType.Login_Facebook)
				{
					MonoSingleton<NetworkSession>.Instant.RQ_FACEBOOK_LOGIN();
				}
				else
				{
					MonoSingleton<NetworkSession>.Instant.On_rq_uid_login(MonoSingleton<NetData>.Instant.GetEncryptedPublicID(), MonoSingleton<NetData>.Instant.GetEncryptedPrivateID());
				}
			}
			else
			{
				AddPopupWork(PopupWorkID.RegistAccountFail);
			}
			string text = string.Empty;
			text += "Protocol : RS_REGIST_ACCOUNT";
			text += "\n";
			text = text + "Result : " + Protocol.result;
			text += "\n";
			text = text + "Login Type : " + GlobalGameData.Instant.loginType;
			ScriptSingleton<DebugAlert>.Instant.ShowAlertMessage(text);
		}

		public void Login_rs_facebook_verify(rs_facebook_verify Protocol)
		{
			// Result 0 is success. With the friend menu open for a guest, an existing account is
			// refused with logout and a toast; otherwise the app returns to title. Elsewhere an
			// existing account logs in directly, and a new one converts the stored guest IDs
			// (setting the guest conversion flag) or registers a fresh account.
			if (Protocol.result == 0)
			{
				if (UIControllerManager.Instant != null && UIControllerManager.Instant.FriendMenuVP.IsActive && GlobalGameData.Instant.loginType == LoginType.Login_Guest)
				{
					if (Protocol.accountExist > 0)
					{
						MonoSingleton<FacebookPlatform>.Instant.Logout();
						MonoSingleton<PopupManager>.Instant.AddToastMsg(null, "이미 사용한 계정 입니다.");
					}
					else
					{
						if (ScriptSingleton<GlobalChattingManager>.Verify())
						{
							ScriptSingleton<GlobalChattingManager>.Instant.Close();
						}
						ScriptSingleton<AGSceneManager>.Instant.ChangeScene(AGSceneManager.SceneType.TitleScene);
					}
				}
				else if (Protocol.accountExist > 0)
				{
					MonoSingleton<NetworkSession>.Instant.RQ_FACEBOOK_LOGIN();
				}
				else
				{
					List<sbyte> encryptedPublicID = MonoSingleton<NetData>.Instant.GetEncryptedPublicID();
					List<sbyte> encryptedPrivateID = MonoSingleton<NetData>.Instant.GetEncryptedPrivateID();
					if (encryptedPublicID != null && encryptedPublicID.Count > 0 && encryptedPrivateID != null && encryptedPrivateID.Count > 0)
					{
						GlobalGameData.Instant.guest2facebook = true;
						MonoSingleton<NetworkSession>.Instant.On_rq_uid_login(encryptedPublicID, encryptedPrivateID);
					}
					else
					{
						MonoSingleton<NetworkSession>.Instant.On_rq_regist_account(0);
					}
				}
			}
			else
			{
				AddPopupWork(PopupWorkID.KakaoVerifyFail);
			}
		}

		public void Login_rs_login(rs_login Protocol)
		{
			MonoSingleton<PopupManager>.Instant.HideLoadingScreen();
			// 1 is success and resets the reconnect counter. 11 shows a quit-only box and blocks
			// all further popups. Every other code queues LoginFail.
			switch (Protocol.result)
			{
			case 1:
				currReconnectCount = 0;
				break;
			case 11:
				MonoSingleton<PopupManager>.Instant.AddMsgBoxOk(delegate
				{
					Application.Quit();
				}, Localization.Get("22000267"), Localization.Get("10200006"), true, true);
				MonoSingleton<PopupManager>.Instant.BlockCreatePopup = true;
				break;
			default:
				AddPopupWork(PopupWorkID.LoginFail);
				break;
			}
		}

		public void Network_Connected(bool connected)
		{
			// A failed connect queues a network error. On success, scenes past splash restart
			// login and the patch CRC check, while start and splash only hide the loading screen;
			// lobby and game also send device info.
			if (!connected)
			{
				AddPopupWork(PopupWorkID.NetworkError);
			}
			else
			{
				if (ScriptSingleton<AGSceneManager>.Instant.CurrScene != 0 && ScriptSingleton<AGSceneManager>.Instant.CurrScene != AGSceneManager.SceneType.SplashScene)
				{
					StartCoroutine("ReLoginProcess");
					StartCoroutine("CheckWebServer");
				}
				else
				{
					MonoSingleton<PopupManager>.Instant.HideLoadingScreen();
				}
				if (ScriptSingleton<AGSceneManager>.Instant.CurrScene == AGSceneManager.SceneType.LobbyScene || ScriptSingleton<AGSceneManager>.Instant.CurrScene == AGSceneManager.SceneType.GameScene)
				{
					MonoSingleton<NetworkSession>.Instant.On_rq_device_info();
				}
			}
		}

		private IEnumerator ReLoginProcess()
		{
			// Polls every 0.5 s with no timeout; login is only sent after the handshake arrives.
			while (!MonoSingleton<NetData>.Instant.IsReceiveHandShake)
			{
				yield return new WaitForSeconds(0.5f);
			}
			if (isNeedTitleScene())
			{
				yield break;
			}
			// Re-login follows the same order as first login: platform verify, then stored-ID
			// login when both ID lists are non-empty, otherwise a new registration.
			if (GlobalGameData.Instant.loginType == LoginType.Login_Facebook)
			{
				MonoSingleton<NetworkSession>.Instant.RQ_FACEBOOK_VERIFY();
			}
			else if (MonoSingleton<NetData>.Instant.publicId.Count > 0 && MonoSingleton<NetData>.Instant.privateId.Count > 0)
			{
				MonoSingleton<NetworkSession>.Instant.On_rq_uid_login(MonoSingleton<NetData>.Instant.GetEncryptedPublicID(), MonoSingleton<NetData>.Instant.GetEncryptedPrivateID());
			}
			else
			{
				MonoSingleton<NetworkSession>.Instant.On_rq_regist_account(0);
			}
		}

		public void Network_Disconnected()
		{
			AddPopupWork(PopupWorkID.NetworkError);
		}

		/// <summary>
		/// Reconnects if needed, then either goes to title or shows a loading screen. If title is
		/// already current, ChangeScene returns EqualScene and the title UI reconnects in place.
		/// netShowMsgBox is cleared last so a new box can appear.
		/// </summary>
		public void OnClickNetworkMsgBox()
		{
			if (!MonoSingleton<NetworkSession>.Instant.isConnected())
			{
				NetworkSessionConnect();
			}
			if (isNeedTitleScene())
			{
				if (ScriptSingleton<GlobalChattingManager>.Verify())
				{
					ScriptSingleton<GlobalChattingManager>.Instant.Close();
				}
				AGSceneManager.SceneChangeResult sceneChangeResult = ScriptSingleton<AGSceneManager>.Instant.ChangeScene(AGSceneManager.SceneType.TitleScene);
				if (sceneChangeResult == AGSceneManager.SceneChangeResult.EqualScene)
				{
					TitleUI.Instant.NetworkReconnect();
				}
			}
			else
			{
				MonoSingleton<PopupManager>.Instant.AddLoadingScreen(true);
			}
			netShowMsgBox = false;
		}

		public void NativeNetstatusChange(string result)
		{
			JSONNode jSONNode = JSON.Parse(result);
			int num = Convert.ToInt32(jSONNode["OldState"].Value.ToString());
			int num2 = Convert.ToInt32(jSONNode["CurrState"].Value.ToString());
			// Only CurrState decides: a value of 0 or less while connected forces a disconnect.
			if (num2 <= 0 && MonoSingleton<NetworkSession>.Verify() && MonoSingleton<NetworkSession>.Instant.isConnected())
			{
				MonoSingleton<NetworkSession>.Instant.Disconnect();
			}
		}
	}
}
