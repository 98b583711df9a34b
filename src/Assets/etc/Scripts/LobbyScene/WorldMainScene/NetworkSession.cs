using UnityEngine;
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
#if !UNITY_STANDALONE && (UNITY_IPHONE || UNITY_IOS || UNITY_ANDROID)
using Facebook.Unity;
#endif

namespace LordeTec
{
// ========================================================================
//
// NetworkSession
//
// ========================================================================
public sealed partial class NetworkSession : MonoSingleton<NetworkSession>,
									 NetworkSocketManager
{
	//--------------------------------------------------------------------
	// Event
	//--------------------------------------------------------------------
	public delegate void DelegateConnected(bool connected);
	public event DelegateConnected EventConnected;

	public delegate void DelegateDisonnected();
	public event DelegateDisonnected EventDisconnected;

	//--------------------------------------------------------------------
	// Field
	//--------------------------------------------------------------------
	private NetworkSocket networkSocket;
	private static float _inappCost;
	private bool isIAPurchasing;
	public int InApp_enterBackgroundParam;
	private bool isMemoryCheckLoop;
	private bool bPendingPushEnabled;
	private bool bUpdatePushStateOnLogin;
	private string pendingPushDeviceId = string.Empty;

	//--------------------------------------------------------------------
	// Property
	//-------------------------------------------------------------------- 
	public NetworkEvent Event { get; set; }

	public bool UID_Login { get; private set; }
	public bool IsLogin { get; private set; }	

	public void ClearTimeOut()
	{
		if( networkSocket != null )
			networkSocket.ClearTimeOut();
	}

	public void PauseTimeOut( bool pause )
	{
		if( networkSocket != null )
			networkSocket.Simple_PauseTimeOut( pause );
	}

	//--------------------------------------------------------------------
	// Method
	//-------------------------------------------------------------------- 	
	public void Disconnect()
	{
		if( networkSocket != null )			
			networkSocket.Disconnect();

	}

	public void Connect()
	{
		if( networkSocket == null )
			return;

		LogFile.Write( string.Format("ip = {0}, port = {1}", ip, port) );

		networkSocket.Connect( this, ip, port );
	}

	//--------------------------------------------------------------------
	//
	//-------------------------------------------------------------------- 
 	public void Initialize()	
	{
		Event = new NetworkEvent();

		networkSocket = AssetObject.InsertComponent<ClientSocket>( gameObject );

		RegisterFunction();

		string strtest = AndroidADID;
	}

	public void Reset()
	{		
		networkSocket = AssetObject.InsertComponent<ClientSocket>( gameObject );

		RegisterFunction();		
	}

	//--------------------------------------------------------------------
	//
	//-------------------------------------------------------------------- 
	public void SendPacket( MDPacket packet )
	{
		if( packet != null )
		if( networkSocket != null )
		if( networkSocket.Send( packet ) == true )
		{
		}
	}

	public bool isActivated()
	{
		if( Event == null || networkSocket == null )
			return false;
		return true;
	}

	public bool isConnected()
	{
		if( networkSocket != null )
			return networkSocket.IsConnected;
		return false;
	}

	public int ConnectCount { get; private set; }

	public void Connected( bool connected )
	{
		DisconnectBtnActive = connected;

		if( EventConnected != null )
			EventConnected(connected);

		++ConnectCount;
	}

	public void Disconnected()
	{
		if( EventDisconnected != null )
			EventDisconnected();
	}	

	//--------------------------------------------------------------------
	//
	//--------------------------------------------------------------------
	private short port
	{
		get
		{
			short serverPort = 20450;
			if (ScriptSingleton<PlayerSetting>.Verify())
				serverPort = ScriptSingleton<PlayerSetting>.Instant.GetServerPort();
			
			return serverPort;
		}
	}

	private string ip
	{
		get
		{
			string serverIp = "203.0.113.10";
			if (ScriptSingleton<PlayerSetting>.Verify())
				serverIp = ScriptSingleton<PlayerSetting>.Instant.GetServerIp();
			
			return serverIp; 
		}
	}

	//--------------------------------------------------------------------
	private readonly float MemoryCheckTime = 2.0f;
	private SimpleTimer memoryTimer = new SimpleTimer();
	
	//--------------------------------------------------------------------
	//
	//--------------------------------------------------------------------
	private void Update()
	{		
		if( aliveSend )
			latencyValue += Time.deltaTime;
	}

	private float latencyValue = 0;
	//--------------------------------------------------------------------
	private bool aliveSend = false;
	
	//--------------------------------------------------------------------
	// 알람 설정
	//--------------------------------------------------------------------		
	private void OnApplicationPause( bool pauseStatus )
	{
		if( isActivated() == false )
			return;
		if( ConnectCount == 0 )
			return;

		if( pauseStatus == false )
		{
			ClearLocalAlarms();
		}
		else
		{
			SaveLocalAlarms();
		}
	}

	private void OnApplicationQuit()
	{
		SaveLocalAlarms();

		Screen.sleepTimeout = SleepTimeout.SystemSetting;
	}
	//--------------------------------------------------------------------		
	private int alarmNo = 0;
	private int AlarmNo
	{ get { return ++alarmNo; } }
	
	//--------------------------------------------------------------------
	// 
	//--------------------------------------------------------------------
	private void SaveLocalAlarms()
	{					
		if( MonoSingleton<NetData>.Instant.CommunityOptionState[(int)NetData.CommunityOption.TYPE_ANNOUNCEMENT] == false )
			return;
	
	#if UNITY_ANDROID
		SaveUnityADS_Alarm();
	#endif
	}


	private void ClearLocalAlarms()
	{		
	#if UNITY_ANDROID
		MonoSingleton<NORDEVEXAndroidManager>.Instant.CancelAllLocalAlarms();
	#endif
	}

	private void SaveGachaAlarm()
	{
		if( ScriptSingleton<ShopProducts>.Verify() == false )
			return;

		// 일반 무료 충전 : DisplayGachaList[0].remainPeriodTime
		if( ScriptSingleton<ShopProducts>.Instant.VerifyFreeGachaTimer == true )
		{
			TimeSpan difftime = GeneralUtils.Parse2TimeSpan
				( ScriptSingleton<ShopProducts>.Instant.DisplayGachaList[0].remainPeriodTime );

			if( difftime.TotalSeconds > 0 )
			{				
				NORDEVEXAndroidManager.Instance.SetLocalAlarm
					( AlarmNo, (int)difftime.TotalSeconds, "일반 무료 충전이 완료 되었습니다.", null, "default", true );

				LogFile.Write( "Save Alarms : 일반 무료 충전 - " + difftime.TotalSeconds );
			}
		}

		// 고급 무료 충전 : DisplayGachaList[1].remainPeriodTime
		if( ScriptSingleton<ShopProducts>.Instant.VerifyNonFreeGachaTimer == true )
		{
			TimeSpan difftime = GeneralUtils.Parse2TimeSpan
				( ScriptSingleton<ShopProducts>.Instant.DisplayGachaList[1].remainPeriodTime );

			if( difftime.TotalSeconds > 0 )
			{				
				NORDEVEXAndroidManager.Instance.SetLocalAlarm
					( AlarmNo, (int)difftime.TotalSeconds, "고급 무료 충전이 완료 되었습니다.", null, "default", true );

				LogFile.Write( "Save Alarms : 고급 무료 충전 - " + difftime.TotalSeconds );
			}
		}
	}

	private void SaveUnityADS_Alarm()
	{
		if( UnityADSManager.Verify() == false )
			return;

		if( UnityADSManager.Instant.unityState == UnityADSManager.UnityADS_State.DONE ||
			UnityADSManager.Instant.unityState == UnityADSManager.UnityADS_State.INIT )
			return;

		const int defaultWaitTime = 1800;

		int second = defaultWaitTime;

		if( UnityADSManager.Instant.unityState == UnityADSManager.UnityADS_State.CHARGE )
		{
			TimeSpan timediff = UnityADSManager.Instant.watchTime - DateTime.Now;
			
			if( timediff.TotalSeconds > 0 )
				second = ((int)timediff.TotalSeconds) + (600);
		}
		
		if( MonoSingleton<NetData>.Instant.CommunityOptionState[(int)NetData.CommunityOption.TYPE_AD3TIMES] == true )
		{
			NORDEVEXAndroidManager.Instance.SetLocalAlarm( AlarmNo, second,
				Localization.Get("22041005"), null, "default", true );
		}
		else
		{
			DateTime resultTime_1 = DateTime.Now.AddSeconds( second );
			if(resultTime_1.Hour >= 22 || resultTime_1.Hour <= 8)
				return;
			
			NORDEVEXAndroidManager.Instance.SetLocalAlarm( AlarmNo, second,
				Localization.Get("22041005"), null, "default", true );
		}
	}

	//--------------------------------------------------------------------
	//
	//--------------------------------------------------------------------
	public void On_rs_error( MDPacket Packet )
	{
		rs_error rs = new rs_error();
		rs.ProcessPacket( Packet );

		LogFile.Write("Received Packet : RS_ERROR(Cmd=" + rs.cmd );

		if( MonoSingleton<PopupManager>.Verify() )
			MonoSingleton<PopupManager>.Instant.HideLoadingScreen();

		Event.Call_rs_error( rs );
	}

	public void On_rs_force_disconnect( MDPacket Packet )
	{
		rs_force_disconnect rs = new rs_force_disconnect();
		rs.ProcessPacket( Packet );

		LogFile.Write( string.Format( "Received Packet : rs_force_disconnect(reason={0} -> {1})", rs.reason, (NetworkSession.DisconnectReason)rs.reason) );

		Event.Call_rs_force_disconnect( rs );		

		IsLogin = false;

		Disconnect();

		
		switch( rs.reason )
		{
		case (int)DisconnectReason.DUPLICATE_LOGIN:
			MonoSingleton<PopupManager>.Instant.AddMsgBoxOk
				( delegate() { Application.Quit(); }
				, Localization.Get("22000265")
				, Localization.Get("10200006")
				, true
				, true );

			MonoSingleton<PopupManager>.Instant.BlockCreatePopup = true;
			
			networkSocket = null;
			break;

		case (int)DisconnectReason.VERSION_IS_OLD:
			MonoSingleton<PopupManager>.Instant.AddMsgBoxOk
				( delegate() {
					Application.Quit(); 
				}
				, Localization.Get("22000267")
				, Localization.Get("10200006")
				, true
				, true );

			MonoSingleton<PopupManager>.Instant.BlockCreatePopup = true;
			
			networkSocket = null;
			break;

		case (int)DisconnectReason.DUPLICATE_ACCOUNT:
			MonoSingleton<PopupManager>.Instant.AddMsgBoxOk
				( delegate() { 
					Application.Quit();
				}
				, Localization.Get("22000268")
				, Localization.Get("10200006")
				, true
				, true );

			MonoSingleton<PopupManager>.Instant.BlockCreatePopup = true;
			
			networkSocket = null;
			break;
		
		case (int)DisconnectReason.KICK_PUNISH01:
		case (int)DisconnectReason.KICK_PUNISH02:
			MonoSingleton<PopupManager>.Instant.AddMsgBoxOk
				( delegate() {
					Application.Quit();
				}
				, Localization.Get("22000266")
				, Localization.Get("10200006")
				, true
				, true );

			MonoSingleton<PopupManager>.Instant.BlockCreatePopup = true;
			
			networkSocket = null;
			break;

		case (int)DisconnectReason.AUTO_LOGOUT:
				break;

		case (int)DisconnectReason.USER_INIT:
		case (int)DisconnectReason.DUPLICATE_STATUS:
				break;

		case (int)DisconnectReason.KR_SHUTDOWN:
			MonoSingleton<PopupManager>.Instant.AddMsgBoxOk
				( delegate() { 
					Application.Quit();
				}
				, Localization.Get("22000291")
				, Localization.Get("10200006")
				, true
				, true );

			MonoSingleton<PopupManager>.Instant.BlockCreatePopup = true;
			
			networkSocket = null;
			break;
		}
	}

	//--------------------------------------------------------------------
	//
	//--------------------------------------------------------------------
	public void On_rq_memory_hack( int index )
	{
		if( networkSocket == null )
			return;

		rq_memory_hack rq = new rq_memory_hack();
		MDPacket packet = new MDPacket();

		{
			rq.hackidx = (short)index;
		}
		rq.ProcessPacket( packet );
		if( networkSocket.Send( packet ) == true )
		{		
		}
		LogFile.Write("Send Packet : RQ_MEMORY_HACK");
	}

	//--------------------------------------------------------------------
	//
	//--------------------------------------------------------------------
	public void On_rq_handshake()
	{
		if( networkSocket == null )
			return;		

		rq_handshake rq = new rq_handshake();
		MDPacket packet = new MDPacket();
		{
		}
		rq.ProcessPacket( packet );
		if( networkSocket.Send( packet ) == true)
		{
		}		
		LogFile.Write("Send Packet : RQ_HANDSHAKE");
	}

	public void On_rs_handshake( MDPacket Packet )
	{
		rs_handshake rs = new rs_handshake();
		rs.ProcessPacket( Packet );

		LogFile.Write( string.Format( "Received Packet : RS_HANDSHAKE -> Key1={0}, Key2={1}", rs.key[0], rs.key[1] ) );
		Event.Call_rs_handshake( rs );
	}

	//--------------------------------------------------------------------
	//
	//--------------------------------------------------------------------
	public void On_rq_account_create( string account, string pw )
	{
		if( networkSocket == null )
			return;

		rq_account_create rq = new rq_account_create();
		MDPacket packet = new MDPacket();

		rq.account = account;
		rq.pw = pw;
		rq.ProcessPacket( packet );

		if( networkSocket.Send( packet ) == true )
		{
		}
		LogFile.Write("Send Packet : RQ_ACCOUNT_CREATE");
	}

	public void On_rs_account_create(MDPacket Packet)
	{
		rs_account_create rs = new rs_account_create();
		rs.ProcessPacket( Packet );

		LogFile.Write("Received Packet : RS_ACCOUNT_CREATE(Result=" + rs.result );
		Event.Call_rs_account_create( rs );
	}
	//--------------------------------------------------------------------
	//
	//--------------------------------------------------------------------	
	public void On_rs_login( MDPacket Packet )
	{
		rs_login rs = new rs_login();
		rs.ProcessPacket( Packet );		

		if( rs.result == 1 )
		{
			IsLogin = true;
			
			if( Application.platform == RuntimePlatform.Android )
			{
				//로그인 성공했을 경우 인앱 코드 새로 불러오기
				On_rq_inappcode();
			}

			if ( bUpdatePushStateOnLogin &&
			     MonoSingleton<NetData>.Instant.CommunityOptionState[(int)NetData.CommunityOption.TYPE_ANNOUNCEMENT] == true )
			{
				ChangePushAlarmState( bPendingPushEnabled, pendingPushDeviceId );
			}
			
			TutorialManager.IsTutorialClear = EventCheckMask( rs.eventMask, (int)TutorialManager.TutorialEvent.RECEIVE_GIFT_BOX_ITEM ) || EventCheckMask( rs.eventMask, (int)TutorialManager.TutorialEvent.FINISH_MILESTONE_TUTORIAL );
			bool characterTutorialTempStorage = EventCheckMask( rs.eventMask, (int)TutorialManager.TutorialEvent.PHASE_UP_CHARACTER );			
			TutorialManager.IsTutorialCharacterClear = EventCheckMask( rs.eventMask, (int)TutorialManager.TutorialEvent.COMPLETETUTORAIL_NORMAL );

			if( !TutorialManager.IsTutorialCharacterClear && characterTutorialTempStorage )
			{
				TutorialManager.IsTutorialCharacterClear = true;
				On_rq_set_event( (int)TutorialManager.TutorialEvent.COMPLETETUTORAIL_NORMAL );
			}

			if ( PAM.Instant.isNicknameChangeOnceFree () )	//닉네임 최초 튜토리얼 중 무료 변경 여부
				MonoSingleton<NetData>.Instant.AccountProfile.account.nicknameFree = !EventCheckMask( rs.eventMask, (int)EventMaskBits.NICKNAME_CHANGED );

            LogFile.Write( "Received Packet : RS_LOGIN ok" );
		}
		else
		{	    
		    LogFile.Write( "Received Packet : RS_LOGIN failed" );
		}

		Event.Call_rs_login( rs );	
	}
	

	//--------------------------------------------------------------------
	//
	//--------------------------------------------------------------------
	public void On_rq_pvp_rejoinable_match()
	{
		if( MatchHelper.isGameReplay() == true )
		{
			GameReplay replay = MatchHelper.GetGameReplay();
			if( replay != null )
			{
				replay.SendPacket( (int)ProtocolManager.rq_pvp_rejoinable_match );
			}

			return;
		}

		if( networkSocket == null )
			return;

		rq_pvp_rejoinable_match rq = new rq_pvp_rejoinable_match();
		MDPacket packet = new MDPacket();

		{
		}
		rq.ProcessPacket( packet );
		if( networkSocket.Send( packet ) == true)
		{
		}
		LogFile.Write("Send Packet : RQ_PVP_REJOINABLE_MATCH");
	}

	public void On_rs_pvp_rejoinable_match( MDPacket Packet )
	{
		rs_pvp_rejoinable_match rs = new rs_pvp_rejoinable_match();
		rs.ProcessPacket( Packet );

		LogFile.Write("Received Packet : RS_PVP_REJOINABLE_MATCH");

		On_rq_item_sale_data();
	
		Event.Call_rs_pvp_rejoinable_match( rs );
	}

	//--------------------------------------------------------------------
	//
	//--------------------------------------------------------------------	
	public void On_rq_pvp_rejoin_match()
	{
		if( MatchHelper.isGameReplay() == true )
		{
			GameReplay replay = MatchHelper.GetGameReplay();
			if( replay != null )
			{
				replay.SendPacket( (int)ProtocolManager.rq_pvp_rejoin_match );
			}

			return;
		}

		if( MatchHelper.isVideoOrGameReplay() == true )
			return;
		
		if( networkSocket == null )
			return;

		rq_pvp_rejoin_match rq = new rq_pvp_rejoin_match();
		MDPacket packet = new MDPacket();

		{
		}
		rq.ProcessPacket( packet );
		if( networkSocket.Send( packet ) == true)
		{
		}
		LogFile.Write("Send Packet : RQ_PVP_REJOIN_MATCH");
	}
	
	public void On_rs_pvp_rejoin_match( MDPacket Packet )
	{
		rs_pvp_rejoin_match rs = new rs_pvp_rejoin_match();
		rs.ProcessPacket( Packet );

		LogFile.Write("Received Packet : RS_PVP_REJOIN_MATCH");

		Event.Call_rs_pvp_rejoin_match( rs );
	}

	public void On_rs_pvp_rejoin_match_b( MDPacket Packet )
	{
		rs_pvp_rejoin_match_b rs = new rs_pvp_rejoin_match_b();
		rs.ProcessPacket( Packet );

		LogFile.Write("Received Packet : RS_PVP_REJOIN_MATCH_B");

		Event.Call_rs_pvp_rejoin_match_b( rs );
	}

#region android v2 새롭게 등록
	//--------------------------------------------------------------------		
	private string AndroidADID
	{
		get
		{
			string deviceID = PlayerPrefsX.GetString("AndroidADID_Key", string.Empty);
			if( string.IsNullOrEmpty( deviceID ) == true )
			{
				Application.RequestAdvertisingIdentifierAsync( 
					delegate( string advertisingId, bool trackingEnabled, string error ) 
					{
						if( string.IsNullOrEmpty( error ) == true )
						{	
							PlayerPrefsX.SetString("AndroidADID_Key", advertisingId);
						}
						else
						{
							LogFile.Write( "Async Get : advertisingId " + advertisingId + " " + trackingEnabled + " " + error );
						}
						
					} );
			}		

			return deviceID;
		}
	}
		
	public void On_rq_device_info()
	{
		rq_device_info rq = new rq_device_info();
		MDPacket packet = new MDPacket();

		rq.OSType = ScriptSingleton<PlayerSetting>.Instant.OperatingSystem;
		rq.clientMajorVer = ScriptSingleton<PlayerSetting>.Instant.MajorVersion;
		rq.clientMinorVer = ScriptSingleton<PlayerSetting>.Instant.MinorVersion;
		rq.deviceModel = ScriptSingleton<PlayerSetting>.Instant.GetDeviceModel();
		rq.deviceID =  AndroidADID;

		LogFile.Write( "Android ADID : " + AndroidADID );
		
		rq.email = ScriptSingleton<PlayerSetting>.Instant.GetMailAddress();
		rq.phoneNumber = ScriptSingleton<PlayerSetting>.Instant.GetPhoneNumber();
		rq.OSVersion = string.Format( "{0}", ScriptSingleton<PlayerSetting>.Instant.OperatingSystem );
		rq.ProcessPacket( packet );
		networkSocket.Send( packet );
		LogFile.Write("Send Packet : RQ_DEVICE_INFO");
	}

	public void On_rs_device_info( MDPacket Packet )
	{
		rs_device_info rs = new rs_device_info();
		rs.ProcessPacket( Packet );		

		LogFile.Write( "Received Packet : RS_DEVICE_INFO" + " - "  + "Result:" + rs.result + " " + "Status:" + rs.accountType );
		Event.Call_rs_device_info( rs );
	}

	public void On_rq_regist_account(sbyte recovery = 0)
	{
		if( networkSocket == null )
			return;

		rq_regist_account rq = new rq_regist_account();
		MDPacket packet = new MDPacket();

		rq.OSType = ScriptSingleton<PlayerSetting>.Instant.OperatingSystem;
		rq.clientMajorVer = ScriptSingleton<PlayerSetting>.Instant.MajorVersion;
		rq.clientMinorVer = ScriptSingleton<PlayerSetting>.Instant.MinorVersion;		

		rq.deviceModel = AESENC.AES.AESEncrypt256( ScriptSingleton<PlayerSetting>.Instant.GetDeviceModel(), null );
		rq.email = AESENC.AES.AESEncrypt256( ScriptSingleton<PlayerSetting>.Instant.GetMailAddress(), null );
		rq.phoneNo = AESENC.AES.AESEncrypt256( ScriptSingleton<PlayerSetting>.Instant.GetPhoneNumber(), null );
		rq.recovery = recovery;
		
		rq.ProcessPacket( packet );
		networkSocket.Send( packet );
		if( recovery != 0 )
		{
			FlurryEvent.SendFlurryEvent (GAME_START.EventName, GAME_START.Name.Account.ToString (), "Restore");
			ScriptSingleton<FirebaseManager>.Instant.Get ().SendLogEvent ( GAME_START.EventName, GAME_START.Name.Account.ToString (), "Restore");
		}
	}

	public void On_rs_regist_account( MDPacket Packet )
	{
		rs_regist_account rs = new rs_regist_account();
		rs.ProcessPacket( Packet );

		LogFile.PushBuffer(string.Format( "Received Packet : RS_REGIST_ACCOUNT -> Result={0},(", rs.result ));
		foreach( sbyte data in rs.publicId )
			LogFile.PushBuffer(string.Format( "{0}" ,data ));
		LogFile.PushBuffer(")");
		LogFile.PushBuffer("-(");
		LogFile.PushBuffer("***");
		LogFile.PushBuffer(")");
		LogFile.WriteBuffer();

		Event.Call_rs_regist_account( rs );
	}

	//--------------------------------------------------------------------
	//
	//--------------------------------------------------------------------
	public void On_rq_uid_login( List<sbyte> publicId, List<sbyte> privateId )
	{
		if( networkSocket == null )
			return;

		rq_uid_login rq = new rq_uid_login();
		MDPacket packet = new MDPacket();

		rq.publicId = new List<sbyte>( publicId );
		rq.privateId = new List<sbyte>( privateId );
		rq.reLogin = 0;
		rq.OSType = (sbyte)ScriptSingleton<PlayerSetting>.Instant.OperatingSystem;
		rq.deviceModel = ScriptSingleton<PlayerSetting>.Instant.GetDeviceModel();
		rq.clientMajorVer = ScriptSingleton<PlayerSetting>.Instant.MajorVersion;
		rq.clientMinorVer = ScriptSingleton<PlayerSetting>.Instant.MinorVersion;
		LogFile.Write( rq.deviceModel );
		rq.ProcessPacket( packet );
		if( networkSocket.Send( packet ) == true)
		{
		}
		LogFile.Write("Send Packet : RQ_UID_LOGIN");

		UID_Login = true;
	}
#endregion
	//--------------------------------------------------------------------		
	public void On_rq_kakao_verify( string accessToken, long userID, string profileURL, string nickName )
	{
		if( networkSocket == null )
			return;

		rq_kakao_verify rq = new rq_kakao_verify();
		rq.accessToken = accessToken;		
		rq.userID = userID;
		rq.profileURL = AESENC.AES.AESEncrypt256( profileURL, null );

		MDPacket packet = new MDPacket();
		rq.ProcessPacket( packet );
		if( networkSocket.Send( packet ) == true)
		{
		}
		LogFile.Write("Send Packet : RQ_KAKAO_VERIFY");

		string msg = string.Empty;
		msg += "RQ_KAKAO_VERIFY";
		msg += "\n";
		msg += "\n";

		ScriptSingleton<DebugAlert>.Instant.ShowAlertMessage( msg );

	}
	
	public void On_rs_kakao_verify( MDPacket Packet )
	{
		rs_kakao_verify rs = new rs_kakao_verify();
		rs.ProcessPacket( Packet );

		LogFile.Write("Received Packet : RS_KAKAO_VERIFY");

		Event.Call_rs_kakao_verify( rs );
	}

	public void On_rq_Kakao_login()
	{
		if( networkSocket == null )
			return;

		rq_kakao_login rq = new rq_kakao_login();
		rq.reLogin = 0;
		rq.OSType = (sbyte)ScriptSingleton<PlayerSetting>.Instant.OperatingSystem;
		rq.deviceModel = ScriptSingleton<PlayerSetting>.Instant.GetDeviceModel();
		rq.clientMajorVer = ScriptSingleton<PlayerSetting>.Instant.MajorVersion;
		rq.clientMinorVer = ScriptSingleton<PlayerSetting>.Instant.MinorVersion;
		
		MDPacket packet = new MDPacket();
		rq.ProcessPacket( packet );
		if( networkSocket.Send( packet ) == true)
		{
		}
		LogFile.Write("Send Packet : RQ_KAKAO_LOGIN");
	}

	//--------------------------------------------------------------------
	//
	//--------------------------------------------------------------------
	public void On_rq_alive()
	{
		if( networkSocket == null )
			return;

		rq_alive rq = new rq_alive();
		MDPacket packet = new MDPacket();
		rq.ProcessPacket( packet );
		if( networkSocket.Send( packet ) == true)
		{
		}

		aliveSend = true;
		latencyValue = 0;
	}

	public void On_rs_alive( MDPacket Packet )
	{
		rs_alive rs = new rs_alive();
		rs.ProcessPacket( Packet );

		aliveSend = false;
		latencyValue = 0;
	}


	public void On_rs_logout(MDPacket Packet)
	{
		rs_logout rs = new rs_logout();
		rs.ProcessPacket(Packet);

		LogFile.Write("Received Packet : RS_LOGOUT");
		
		IsLogin = false;

		Event.Call_rs_logout(rs);
	}

	//--------------------------------------------------------------------
	//
	//--------------------------------------------------------------------	
	public void On_rq_enter_foreground()
	{
		if( networkSocket == null )
			return;

		InApp_enterBackgroundParam = 0;
		MDPacket packet = new MDPacket();
		rq_enter_foreground rq = new rq_enter_foreground();
		rq.ProcessPacket( packet );
		if( networkSocket.Send( packet ) == true)
		{		
		}					
		LogFile.Write("Send Packet : RQ_ENTER_FOREGROUND : " );
	}

	public void On_rq_enter_background()
	{
		if( networkSocket == null )
			return;

		MDPacket packet = new MDPacket();
		rq_enter_background rq = new rq_enter_background();		
		rq.param = InApp_enterBackgroundParam;
		rq.ProcessPacket( packet );		
		if( networkSocket.Send( packet ) == true )
		{
		}		
		LogFile.Write("Send Packet : RQ_ENTER_BACKGROUND : " + InApp_enterBackgroundParam );
	}	

	//--------------------------------------------------------------------
	//
	//--------------------------------------------------------------------
	public void On_rq_pvp_register( int battleStage )
	{
		if( networkSocket == null )
			return;

		rq_pvp_register rq = new rq_pvp_register();
		MDPacket packet = new MDPacket();

		rq.battleStage = battleStage;

		rq.ProcessPacket( packet );
		if( networkSocket.Send( packet ) == true)
		{
		}
		LogFile.Write("Send Packet : RQ_PVP_REGISTER : " + battleStage );
	}

	public void On_rq_pvp_register( int battleStage, int eventStage )
	{
		if( networkSocket == null )
			return;

		rq_pvp_register_b rq = new rq_pvp_register_b();
		MDPacket packet = new MDPacket();

		rq.battleStage = battleStage;
		rq.eventStage = eventStage;

		rq.ProcessPacket( packet );
		if( networkSocket.Send( packet ) == true)
		{
		}
		LogFile.Write("Send Packet : RQ_PVP_REGISTER : " + battleStage + " eventStage: " + eventStage );
	}

	public void On_rq_pvp_register_geomatch( int battleStage )
	{
		if( networkSocket == null )
			return;

		rq_pvp_register_geomatch rq = new rq_pvp_register_geomatch();
		MDPacket packet = new MDPacket();

		rq.stageindex = battleStage;
		rq.gameparam = 0;
				
		rq.latitude = (float)ScriptSingleton<PlayerSetting>.Instant.GetGeoLatitude();
		rq.longitude = (float)ScriptSingleton<PlayerSetting>.Instant.GetGeoLongitude();

		rq.ProcessPacket( packet );
		if( networkSocket.Send( packet ) == true)
		{
		}

		LogFile.Write("Send Packet : RQ_PVP_REGISTER_GEOMATCH : " + battleStage );
	}
	//--------------------------------------------------------------------
	//
	//--------------------------------------------------------------------
	public void On_rq_pvp_unregister()
	{
		if( networkSocket == null )
			return;

		rq_pvp_unregister rq = new rq_pvp_unregister();
		MDPacket packet = new MDPacket();
		rq.ProcessPacket( packet );
		if( networkSocket.Send( packet ) == true)
		{
		}
		LogFile.Write("Send Packet : RQ_PVP_UNREGISTER");
	}

	public void On_rs_pvp_unregister( MDPacket Packet )
	{
		rs_pvp_unregister rs = new rs_pvp_unregister();
		rs.ProcessPacket( Packet );

		LogFile.Write("Received Packet : RS_PVP_UNREGISTER");
		
		Event.Call_rs_pvp_unregister( rs );
	}

	public void On_rs_pvp_register( MDPacket Packet )
	{
		rs_pvp_register rs = new rs_pvp_register();
		rs.ProcessPacket( Packet );

		LogFile.Write("Received Packet : RS_PVP_REGISTER => Result : " + rs.result );

		Event.Call_rs_pvp_register( rs );
	}

	public void On_rs_pvp_register_geomatch( MDPacket Packet )
	{
		rs_pvp_register_geomatch rs = new rs_pvp_register_geomatch();
		rs.ProcessPacket( Packet );

		LogFile.Write("Received Packet : RS_PVP_REGISTER_GEOMATCH => Result : " + rs.result );

		Event.Call_rs_pvp_register_geomatch( rs );
	}
	//--------------------------------------------------------------------
	//
	//--------------------------------------------------------------------
	public void On_rs_pvp_matched( MDPacket Packet)
	{
		rs_pvp_matched rs = new rs_pvp_matched();
		rs.ProcessPacket( Packet );
		
		LogFile.Write("Received Packet : RS_PVP_MATCHED");
		Event.Call_rs_pvp_matched( rs );

		//--------------
		string msg = string.Empty;

		msg += "RS_PVP_MATCHED";
		msg += "\n";
		ScriptSingleton<DebugAlert>.Instant.ShowAlertMessage( msg );		
		
	}	

	//--------------------------------------------------------------------
	//
	//--------------------------------------------------------------------
	public void On_rq_pvp_ready()
	{
		if( networkSocket == null )
			return;

		rq_pvp_ready rq = new rq_pvp_ready();
		MDPacket packet = new MDPacket();
		rq.ProcessPacket( packet );
		if( networkSocket.Send( packet ) == true)
		{
		}
		LogFile.Write("Send Packet : RQ_PVP_READY");

		string msg = string.Empty;
		msg += "RQ_PVP_READY";
		msg += "\n";

		ScriptSingleton<DebugAlert>.Instant.ShowAlertMessage( msg );
	}

	public void On_rs_pvp_ready( MDPacket Packet)
	{
		rs_pvp_ready rs = new rs_pvp_ready();
		rs.ProcessPacket( Packet );
		
		LogFile.Write("Received Packet : RS_PVP_READY");
		Event.Call_rs_pvp_ready( rs );

		//--------------
		string msg = string.Empty;
		msg += "RS_PVP_READY";
		msg += "\n";
		ScriptSingleton<DebugAlert>.Instant.ShowAlertMessage( msg );	
	}	

	public void On_rs_user_update( MDPacket Packet )
	{
		rs_user_update rs = new rs_user_update();
		rs.ProcessPacket( Packet );
		
		LogFile.Write("Received Packet : RS_USER_UPDATE" + " " + rs.battleCoin + " "
														 + rs.cash + " "
														 + rs.coin + " "
														 + rs.exp + " "
														 + rs.grade + " "
														 + rs.lv + " "
														 + rs.crystal );

		Event.Call_rs_user_update( rs );
	}


	//--------------------------------------------------------------------
	//
	//--------------------------------------------------------------------
	public void On_rs_pvp_match_info( MDPacket Packet)
	{
		rs_pvp_match_info rs = new rs_pvp_match_info();
		rs.ProcessPacket( Packet );
		
		LogFile.Write("Received Packet : RS_PVP_MATCH_INFO");
		
		Event.Call_rs_pvp_match_info( rs );
	}

	public void On_rs_pvp_match_info_b( MDPacket Packet)
	{
		rs_pvp_match_info_b rs = new rs_pvp_match_info_b();
		rs.ProcessPacket( Packet );
		
		LogFile.Write("Received Packet : RS_PVP_MATCH_INFO_B");
		
		Event.Call_rs_pvp_match_info_b( rs );
	}

	//--------------------------------------------------------------------
	//
	//--------------------------------------------------------------------
	public void On_rq_pvp_card_list()
	{
		rq_pvp_card_list rq = new rq_pvp_card_list();
		MDPacket packet = new MDPacket();
		rq.ProcessPacket( packet );
		if( networkSocket.Send( packet ) == true)
		{
		}
		LogFile.Write("Send Packet : RQ_PVP_CARD_LIST");
	}

	public void On_rs_pvp_card_list(MDPacket Packet)
	{
		rs_pvp_card_list rs = new rs_pvp_card_list();
		rs.ProcessPacket( Packet );

		LogFile.Write("Received Packet : RS_PVP_CARD_LIST");

		Event.Call_rs_pvp_card_list( rs );
	}
	
	//--------------------------------------------------------------------
	//
	//--------------------------------------------------------------------
	public void On_rq_pvp_start()
	{
		if( MatchHelper.isGameReplay() == true )
		{
			GameReplay replay = MatchHelper.GetGameReplay();
			if( replay != null )
			{
				replay.SendPacket( (int)ProtocolManager.rq_pvp_start );
			}

			return;
		}

		if( MatchHelper.isNetSendPossible() == false )
			return;

		if( networkSocket == null )
			return;

		rq_pvp_start rq = new rq_pvp_start();
		MDPacket packet = new MDPacket();
		rq.ProcessPacket( packet );
		if( networkSocket.Send( packet ) == true)
		{
		}
		LogFile.Write("Send Packet : RQ_PVP_START");
	}
}

}
