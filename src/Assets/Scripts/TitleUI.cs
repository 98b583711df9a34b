/*
 * Drives the title screen's login. Start subscribes Login_rs_device_info to the session's
 * device-info reply and, once connected, runs InitializeLogInProcess, which waits for the
 * handshake and then logs in automatically or shows the Kakao and Guest buttons. Each login path
 * calls ProcessLogin to record the login type and then requests device info. The reply handler
 * reads that type to choose between Facebook verification or login, UID login, and account
 * registration with optional restore prompts. isNetRecvWait is the shared flag that drives the
 * spinning connect mark in Update.
 */
using Facebook.Unity;
using System;
using System.Collections;
using UnityEngine;
using LordeTec;

// 타이틀 씬 관리 스크립트.
public class TitleUI : MonoBehaviour
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it is null before this object wakes and after it
	/// is destroyed.
	/// </summary>
	static TitleUI _Instant = null;
	public static TitleUI Instant {
		get { 
			return _Instant; 
		}
	}


	public GameObject IntroUI;
	public GameObject LoadingBall;

	// Login Objects
	[Header("LoginOBjects")]
	[SerializeField]
	public Transform objConnectMark = null;
	[SerializeField]
	public GameObject objKakaoLoginButton = null;
	[SerializeField]
	public GameObject objKakaoLogoutButton = null;
	[SerializeField]
	public GameObject objGuestLoginButton = null;
	[SerializeField]
	public UILabel uiConnectLabel = null;

	public Texture2D DefaultPicture = null;

	/// <summary>
	/// While true, Update spins objConnectMark; while false, Update snaps it back to no rotation.
	/// </summary>
	public bool isNetRecvWait = false;
	static Vector3 zero = new Vector3(0,0,0);
	static Vector3 rotation = new Vector3(0, 0, 0);

	/// <summary>
	/// Kept so a later run of InitializeLogInProcess can destroy a restore prompt that is still
	/// open.
	/// </summary>
	private GenericPopup RestorePopup = null;

	private void Awake() 
	{
		TitleUI._Instant = this;

		MonoSingleton<NetData>.Instant.defaultProfile = this.DefaultPicture;
		ShowAllButton(false);
		ShowConnectNotify(false);
	}

	private void Start() 
	{
		// OnDestroy checks the same activation before unsubscribing, which keeps the add and the
		// remove paired.
		if(MonoSingleton<NetworkSession>.Instant.isActivated())
			MonoSingleton<NetworkSession>.Instant.Event.rs_device_info_event += Login_rs_device_info;

		if (MonoSingleton<NetworkSession>.Instant.isActivated() && MonoSingleton<NetworkSession>.Instant.isConnected()) 
		{
			StartCoroutine (InitializeLogInProcess ());
		} 
		else 
		{
			// Nothing here starts the login steps; the screen only shows Connecting with the
			// spinner running.
			ShowConnectNotify (true);
			this.isNetRecvWait = true;
		}
	}

	private void Update() 
	{
		float delta = Time.deltaTime;

		if (objConnectMark != null && this.isNetRecvWait == true) 
		{
			// Turns the mark -360 degrees per second around Y; at a delta of about 0.0167 that is
			// roughly -6 degrees per frame.
			rotation.y = (-360)*delta;
			objConnectMark.Rotate (rotation);
		}

		if (objConnectMark != null && this.isNetRecvWait == false)
			objConnectMark.localRotation = Quaternion.Euler (zero);
	}

	private void OnDestroy() 
	{
		// Verify is checked first so that Instant is read only when it passes.
		if(MonoSingleton<NetworkSession>.Verify() && MonoSingleton<NetworkSession>.Instant.isActivated())
			MonoSingleton<NetworkSession>.Instant.Event.rs_device_info_event -= Login_rs_device_info;

		TitleUI._Instant = null;
	}

	private void ShowAllButton (bool show)
	{
		// 로그인 버튼.
		objKakaoLoginButton.SetActive (true && show);
		objGuestLoginButton.SetActive (true && show);
	}

	// "Connecting" 문구.
	public void ShowConnectNotify (bool show)
	{
		uiConnectLabel.gameObject.SetActive (show);

		if (show)
			uiConnectLabel.text = Localization.Get("20000004");
	}

	/// <summary>
	/// Must run before On_rq_device_info, because Login_rs_device_info reads the loginType set here
	/// to choose its path. Hiding the buttons stops a second press.
	/// </summary>
	private void ProcessLogin (LoginType type)
	{
		TableUtil.SortData ();
		UIModelManager.Load ();

		// 중복 호출 방지.
		ShowAllButton (false);
		ShowConnectNotify (true);
		isNetRecvWait = true;

		GlobalGameData.Instant.loginType = type;
	}

	public void ResetLogInProcess()
	{
		ShowAllButton (true);
		ShowConnectNotify (false);
		isNetRecvWait = false;
	}

	// 로그인 인증 단계 진행.
	public IEnumerator InitializeLogInProcess()
	{
		// A prompt left open from an earlier pass is removed before the flow starts again.
		if (RestorePopup != null)
		{
			Destroy(RestorePopup.gameObject);
		}

		// 서버와 핸드쉐이크 완료될 때까지 대기.
		while (!MonoSingleton<NetData>.Instant.IsReceiveHandShake)
			yield return new WaitForSeconds (0.5f);
		
		LogFile.Write(string.Format("LoginProcessStatus : {0}, {1}, {2}", MonoSingleton<FacebookPlatform>.Instant.IsInitialized
			, MonoSingleton<FacebookPlatform>.Instant.IsLoggedIn
			, true));

		if (MonoSingleton<FacebookPlatform>.Instant.IsInitialized)
		{
			// 페이스 북 로그인  상태이면 바로 서버와 인증 절차 진행.
			if (MonoSingleton<FacebookPlatform>.Instant.IsLoggedIn)
			{
				// A Facebook session that is already active skips the buttons and goes straight to
				// the device-info request.
				ProcessLogin (LoginType.Login_Kakao);
				MonoSingleton<NetworkSession>.Instant.On_rq_device_info();
			} 
			else if (GlobalGameData.Instant.kakaoLogOut)
			{
				// The logout flag is used once: the buttons appear and the flag is cleared.
				ShowAllButton (true);
				GlobalGameData.Instant.kakaoLogOut = false;
			}
			// 재접속 처리.
			else if(MonoSingleton<NetworkSession>.Instant.ConnectCount > 1 && GlobalGameData.Instant.ingame2reconnect)
			{
				// After a reconnect flagged from in-game, and only when the session has connected
				// more than once, the flow logs in as guest without any input.
				GlobalGameData.Instant.ingame2reconnect = false;
				OnGuestLogin();
			}
			else
			{
				bool toGuest = false;
				// An inactive title object has no visible buttons to press, so the flow falls back
				// to a guest login.
				if (!this.gameObject.activeSelf)
					toGuest = true;
				else 
					ShowAllButton (true);

				if (toGuest == true)
					OnGuestLogin ();
			}
		} 
		else 
		{
			LogFile.Write("Facebook Initialize Fail!");

			// If platform setup failed, the spinner stops and the buttons are offered.
			this.ShowConnectNotify (false);
			this.isNetRecvWait = false;
			ShowAllButton (true);
		}
	}

	public void NetworkReconnect()
	{
		// Only shows waiting state for a logged-in Facebook session; no request is sent from here.
		if (MonoSingleton<FacebookPlatform>.Instant.IsInitialized && MonoSingleton<FacebookPlatform>.Instant.IsLoggedIn) {
			ShowConnectNotify (true);
			isNetRecvWait = true;
		}
	}

	public void OnKakaoLogin()
	{
		ProcessLogin (LoginType.Login_Kakao);
		MonoSingleton<NetworkSession>.Instant.On_rq_device_info();
	}

	public void OnKakaoLogout()
	{
		MonoSingleton<FacebookPlatform>.Instant.Logout();
	}

	public void OnGuestLogin()
	{
		ProcessLogin (LoginType.Login_Guest);
		MonoSingleton<NetworkSession>.Instant.On_rq_device_info();
	}

	public void OnNewLoginSuccess()
	{
		// Saves the account, then hands over to IntroUI. Deactivating this object also stops
		// Update's spinner.
		MonoSingleton<NetData>.Instant.SerializeAccount(true);

		this.IntroUI.SetActive (true);
		LoadingBall.SetActive (false);
		this.gameObject.SetActive (false);
	}

	private void OnFacebookLoginCallBack(IResult result)
	{
		// Success needs a result that is not cancelled and has no error. The device-info request
		// is sent again, and its reply then finds IsLoggedIn true and goes to verification.
		if (result != null && !result.Cancelled && string.IsNullOrEmpty (result.Error))
		{
			LogFile.Write("FB Login Callback : " + result.RawResult);
			MonoSingleton<NetworkSession>.Instant.On_rq_device_info();
		}
		else
		{
			// A toast is shown only for real failures; a cancel or a null result resets the
			// buttons silently.
			if (result != null && !result.Cancelled)
				MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("20000005"));

			ResetLogInProcess();
		}
	}

	private void Login_rs_device_info(rs_device_info Protocol)
	{
		if(GlobalGameData.Instant.loginType == LoginType.Login_Kakao)
		{
			if (MonoSingleton<FacebookPlatform>.Instant.IsLoggedIn)
			{
				MonoSingleton<NetworkSession>.Instant.RQ_FACEBOOK_VERIFY();
			}
			else
			{
				// A stored email, where the default " " means none, prompts the user with that
				// address before calling Facebook Login.
				string FacebookEmail = PlayerPrefsX.GetString("FacebookEmail", " ");
				if(FacebookEmail.Equals(" ") == false)
				{
					MonoSingleton<PopupManager>.Instant.AddMsgBoxOk(()=> {
						MonoSingleton<FacebookPlatform>.Instant.Login(this.OnFacebookLoginCallBack);
					}, string.Format(Localization.Get("31000000"), FacebookEmail), Localization.Get("22020132"), false, true);
				}
				else
				{
					MonoSingleton<FacebookPlatform>.Instant.Login(this.OnFacebookLoginCallBack);
				}
			}
		}
		else
		{
			// A guest with both stored IDs present logs in by UID using the encrypted forms.
			if (MonoSingleton<NetData>.Instant.publicId.Count > 0 && MonoSingleton<NetData>.Instant.privateId.Count > 0)
			{
				MonoSingleton<NetworkSession>.Instant.On_rq_uid_login (MonoSingleton<NetData>.Instant.GetEncryptedPublicID (), MonoSingleton<NetData>.Instant.GetEncryptedPrivateID ());
			}
			else
			{
                // With restore enabled and a Facebook account reported, OK restarts as a Kakao
                // login and Cancel creates a new account.
                if (PAM.Instant.isEnableAccountRestore() && (Protocol.result == 1 && Protocol.accountType == (sbyte)AccountType.FACEBOOK))
                {
					RestorePopup = MonoSingleton<PopupManager>.Instant.AddMsgBoxOkCancel(
					() => {
						OnKakaoLogin();
					},
					() => {
						MonoSingleton<NetworkSession>.Instant.On_rq_regist_account(AccountState.NEW_ACCOUNT_CREATION);
					},
					Localization.Get("22020065"), Localization.Get("22020066"), Localization.Get("22020067"), false, true);
				}
                else if (PAM.Instant.isEnableAccountRestore() && (Protocol.result == 1 && Protocol.accountType == (sbyte)AccountType.UID))
                {
					RestorePopup = MonoSingleton<PopupManager>.Instant.AddMsgBoxOkCancel(
					() => {
						// OK re-registers using the account type the server reported.
						MonoSingleton<NetworkSession>.Instant.On_rq_regist_account((sbyte)Protocol.accountType);
					},
					() => {
						MonoSingleton<NetworkSession>.Instant.On_rq_regist_account(AccountState.NEW_ACCOUNT_CREATION);
					},
					Localization.Get("22020068"), Localization.Get("22020069"), Localization.Get("22020067"), false, true);
				}
				else
				{
					MonoSingleton<NetworkSession>.Instant.On_rq_regist_account(AccountState.NEW_ACCOUNT_CREATION);
				}
			}
		}

		// Analytics are sent on every device-info reply for these two types, whatever the outcome
		// above; other types send nothing.
		switch (GlobalGameData.Instant.loginType)
		{
		case LoginType.Login_Kakao:
			FlurryEvent.SendFlurryEvent(GAME_START.EventName, GAME_START.Name.Account.ToString(), "Facebook");
			ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(GAME_START.EventName, GAME_START.Name.Account.ToString(), "Facebook");
			break;
		case LoginType.Login_Guest:
			FlurryEvent.SendFlurryEvent(GAME_START.EventName, GAME_START.Name.Account.ToString(), "Guest");
			ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(GAME_START.EventName, GAME_START.Name.Account.ToString(), "Guest");
			break;
		}
	}


}
