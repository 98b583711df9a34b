/*
 * Bridges the game to a Java class on Android. C# calls go out as static Java calls through the
 * lazily loaded NORDEVEX property, and the Java side reports back by invoking the public
 * NORDEVEXAndroid_ methods with '&'-separated strings. Those callbacks parse the strings and pass
 * the values to PlayerSetting, NetworkSession, NetData and other singletons. StartService must run
 * on Android before any Java call works, and the NORDEVEX property runs it on first use. Purchase
 * results pass between the notify callbacks and OnRqConfirmInApp through saveIAPSuccessMessage,
 * and location callbacks are stored by the Start and Get methods and fired by the matching notify
 * methods.
 */
using System;
using UnityEngine;
using Facebook.Unity;
using LordeTec;
    
public class NORDEVEXAndroidManager : MonoSingleton<NORDEVEXAndroidManager>
{    
    const int ANDROID_MARKET_GOOGLE = 1;
    const int ANDROID_MARKET_TSTORE = 2;
    const int ANDROID_MARKET_NSTORE = 3;
    
    /// <summary>
    /// Read by GetOSType; NORDEVEXAndroid_NotifyMarketType sets it to the Google value.
    /// </summary>
    static int marketType = ANDROID_MARKET_GOOGLE;
    public static string GoogleOauthToken = string.Empty;
    
    // android java
    static AndroidJavaClass nordevexJava;
    /// <summary>
    /// Static, so the setup in StartService runs at most once per process. It is set before the
    /// Java class is loaded, so a load that throws is not retried.
    /// </summary>
    static bool _serviceStarted;
    string AndroidJavaNORDEVEXClass = "com.lannodex.billiardsgod.NORDEVEX";
    
    /// <summary>
    /// Set by StartLocationService and GetAddressFromGeoCode, cleared by StopLocationService, and
    /// invoked by the location and address notify callbacks.
    /// </summary>
    EventDelegate.Callback _onLocationCallback;
    EventDelegate.Callback _onAddressCallback;  
    
    /// <summary>
    /// Maps the market to an OS code: ANDROID_MARKET_TSTORE gives 102, ANDROID_MARKET_NSTORE gives
    /// 103, and anything else, including Google, gives 100.
    /// </summary>
    public int GetOSType()
    {
        if(marketType == ANDROID_MARKET_TSTORE)
            return 102;
        else if(marketType == ANDROID_MARKET_NSTORE)
            return 103;
        return 100;
    }

    /// <summary>
    /// Filled in StartService from the Java IsOnline result.
    /// </summary>
    public bool IsNetworkConnected { get; set; }

    public void StartService()
    {
        if (Application.platform != RuntimePlatform.Android)
            return;

        if (_serviceStarted)
            return;

        _serviceStarted = true;

        if (nordevexJava == null)
        {
            // nordevexJava must be assigned before RegisterPushAlarm and CancelAllLocalAlarms run.
            // Both go through the NORDEVEX property, which would otherwise call back into
            // StartService, return early because _serviceStarted is already set, and hand back
            // null.
            nordevexJava = new AndroidJavaClass(AndroidJavaNORDEVEXClass);
            if (nordevexJava == null)
                throw new MissingReferenceException(string.Format("NORDEVEXAndroidManager failed to load {0} class", AndroidJavaNORDEVEXClass));

            RegisterPushAlarm();
            CancelAllLocalAlarms();

            IsNetworkConnected = nordevexJava.CallStatic<bool>("IsOnline");
            LogFile.Write("StartService - IsOnline - " + IsNetworkConnected.ToString());
        }
    }

   
    /// <summary>
    /// Java callback that only logs the message.
    /// </summary>
    public void NORDEVEXAndroid_NotifyStartServiceDone(string message)
    {                       
        LogFile.Write("NotifyStartServiceDone: " + message);        
    }
    
    
    // android interface
    AndroidJavaClass NORDEVEX
    {
        get
        {            
            // The first access runs StartService. Off Android, or after a load that threw,
            // StartService returns without loading and this getter returns null, so the wrappers
            // below can only work on Android.
            if (nordevexJava == null)
            {
                LogFile.Write("NORDEVEXAndroidManager: calling StartService through NORDEVEX");
                StartService();
            }
            return nordevexJava;
        }
    }
    
    public static NORDEVEXAndroidManager Instance
    {
        get { return MonoSingleton<NORDEVEXAndroidManager>.Instant; }        
    }
    
        
    public void CallJavaFunc(string name)
    {
        NORDEVEX.CallStatic(name);
    }
    public void CallJavaFunc<T>(string name, params System.Object[] list)
    {
        NORDEVEX.CallStatic<T>(name, list);
    }

    public void InitBillingService(string inappKey)
    {    
        // The log line runs before the platform check, so off Android this method only logs.
        LogFile.Write("NORDEVEXAndroidManager: InitBillingService, inappKey = " + inappKey);

        if (Application.platform != RuntimePlatform.Android)
            return;

        NORDEVEX.CallStatic("InitBillingService", inappKey);

        LogFile.Write("NORDEVEXAndroidManager: InitBillingService done");
    }
    
    public void RegisterPushAlarm()
    {
        LogFile.Write("NORDEVEXAndroidManager: RegisterPushAlarm");
        NORDEVEX.CallStatic("RegisterPushAlarm");
    }
    
    public void UnregisterPushAlarm()
    {
        LogFile.Write("NORDEVEXAndroidManager: UnregisterPushAlarm");
        NORDEVEX.CallStatic("UnregisterPushAlarm");
    }
    
    public void PurchaseItem(int tranid, string itemcode)
    {
        LogFile.Write("NORDEVEXAndroidManager: PurchaseItem = " + itemcode);
        NORDEVEX.CallStatic("PurchaseItem", tranid, itemcode);
    }
    
    public void ConfirmPurchase(string signeddata)
    {
        LogFile.Write("NORDEVEXAndroidManager: ConfirmPurchase = " + signeddata);     
        NORDEVEX.CallStatic("ConfirmPurchase", signeddata);
    }

    public void CloseIAP()
    {
        NORDEVEX.CallStatic("CloseInApp");
    }

    
    public void SetLocalAlarm(int index, int remainsec, string message, string picture, string soundname, bool vibrate)
    {                
        NORDEVEX.CallStatic("SetLocalAlarm", index, remainsec, message, picture, soundname, vibrate);
    }
    
    public void CancelLocalAlarm(int index)
    {
        NORDEVEX.CallStatic("CancelLocalAlarm", index);
    }
    
    public void CancelAllLocalAlarms()
    {        
        NORDEVEX.CallStatic("CancelAllLocalAlarms");                
    }    
    
    public void UpdateDeviceCapacity()
    {                      
        NORDEVEX.CallStatic("UpdateDeviceCapacity");                              
    }
    
    public void SetImmersiveModeByUnity(bool hasFocus)
    {
        NORDEVEX.CallStatic("SetImmersiveModeByUnity", hasFocus);
    }   
   
   
    public void SendCSMail()
    {
        // Builds a mail body with labelled lines for the account's user ID and nickname, followed
        // by an empty content line, then asks Java to open a mail intent. NetData's AccountProfile
        // must already be loaded.
        String emailAddr = "cs.support@mail.example";
        
        String cText = string.Format(
            "고객번호: {0}\n"+
            "닉네임: {1}\n"+
            "내용:"
            , NetData.Instant.AccountProfile.account.userID
            , NetData.Instant.AccountProfile.account.nickName
            );
        
        NORDEVEX.CallStatic("SendIntentMail", emailAddr, cText);
        
        LogFile.Write("Call Send CS :\n" + cText);
    }

    public bool SearchInstalledApp(string packageName)
    {
        return NORDEVEX.CallStatic<bool>("SearchInstalledApp", packageName);       
    }
    public void ExcuteInstalledApp(string packageName)
    {
        NORDEVEX.CallStatic("ExcuteInstalledApp", packageName);       
    }  
    
     
    public void GPG_SignIn()
    {
        NORDEVEX.CallStatic("GPGSignIn");
    }

    public void GPG_SignOut()
    {
        NORDEVEX.CallStatic("GPGSignOut");
    }

    public bool GPG_IsSigned()
    {
        return NORDEVEX.CallStatic<bool>("GPGIsSigned");
    }

    public void GPG_UnlockAchievement(string tag)
    {
        NORDEVEX.CallStatic("GPGUnlockAchievement", tag);
    }

    public void GPG_AddAchievementScore(string tag, int score)
    {
        NORDEVEX.CallStatic("GPGAddAchievementScore", tag, score);
    }

    public void GPG_SubmitLeaderBoardScore(string tag, int score)
    {
        NORDEVEX.CallStatic("GPGSubmitLeaderBoardScore", tag, score);
    }

    public void GPG_OpenAchievements()
    {
        NORDEVEX.CallStatic("GPGOpenAchievements");
    }

    public void GPG_OpenLeaderBoards()
    {
        NORDEVEX.CallStatic("GPGOpenLeaderBoards");
    }
    
    public void ToggleGoogleAccountSave()
    {
        // The toggle is sent first and the new mode is read afterwards, so SaveAccount runs only
        // when the mode reads 1 after the toggle.
        NORDEVEX.CallStatic("ToggleGPGAccountSync");
        
        if(GPG_GetAccountSyncMode() == 1)
        {
            SaveAccount();
        }
    }

    public int GPG_GetAccountSyncMode()
    {
        return NORDEVEX.CallStatic<int>("getGPGAccountSync");
    }

    public string GPG_GetSavedAccount()
    {
        return NORDEVEX.CallStatic<string>("loadAccount");
    }
    
    public string GetMacAddress()
    {
        return NORDEVEX.CallStatic<string>("GetMacAddress");
    }
    
    public void NORDEVEXAndroid_NotifyAccount(string account)
    {                       
        // Expects exactly two fields. For example, 'a&b' logs a and b, while 'a&b&c' or a message
        // with no '&' is logged as a parse error.
        String[] split= account.Split('&');
        if(split.Length == 2)
        {
            LogFile.Write(string.Format("NORDEVEXAndroidManager: NotifyAccount - {0}, {1}", split[0], split[1]));
        }
        else
        {
            LogFile.Write(string.Format("NORDEVEXAndroidManager: NotifyAccount - parse error {0}", account));   
        }
    }

    public void SaveAccount()
    {
    }   

    public void NORDEVEXAndroid_NotifyGPGSignResult(string result)
    {
        // Resets InApp_enterBackgroundParam to 0; NORDEVEXAndroid_NextProcessByPermission sets it
        // to 1 when all permissions are held.
        NetworkSession.Instant.InApp_enterBackgroundParam = 0;
        LogFile.Write("GPG : " + result);
    }
    
    public void NORDEVEXAndroid_NotifyMarketType(string market)
    {
        marketType = ANDROID_MARKET_GOOGLE;
        
        LogFile.Write("NORDEVEXAndroidManager: NotifyMarketType, market = " + market);
        
    }

    public void NORDEVEXAndroid_NotifyPushAlarmState(string message)
    {
        LogFile.Write("NORDEVEXAndroidManager: NotifyPushAlarmState, result = " + message);     
        
        // An empty message turns the state off with an empty value. Any other value, including
        // null, turns it on and passes the message along.
        if(message == string.Empty)
            NetworkSession.Instant.ChangePushAlarmState(false, string.Empty);
        else
            NetworkSession.Instant.ChangePushAlarmState(true, message);                        
    }

    public void NORDEVEXAndroid_NotifyEmailAddress(string message)
    {                                       
        LogFile.Write("NORDEVEXAndroidManager: NotifyEmailAddress, result = " + message);
        
        // The address is stored first, and then the start scene's onGetEmailFinished handler is
        // invoked if one is set.
        ScriptSingleton<PlayerSetting>.Instant.SetMailAddress(message);
               
        if(MonoSingleton<ApplicationStartScene>.Instant.onGetEmailFinished!= null)
        {
            MonoSingleton<ApplicationStartScene>.Instant.onGetEmailFinished();
        }
    }
    
    public void NORDEVEXAndroid_NotifyPhoneNumber(string message)
    {                                       
        LogFile.Write("NORDEVEXAndroidManager: NotifyPhoneNumber, result = " + message);     
        ScriptSingleton<PlayerSetting>.Instant.SetPhoneNumber(message);
    }
    
    public void NORDEVEXAndroid_NotifyLanguageCode(string message)
    {                                       
        LogFile.Write("NORDEVEXAndroidManager: NotifyLanguageCode, result = " + message);
        ScriptSingleton<PlayerSetting>.Instant.SetLanguageCodeShort(message);        
    }   

    public void NORDEVEXAndroid_NotifyISOCountryCode(string code)
    {                                       
        LogFile.Write("NORDEVEXAndroidManager: NotifyISOCountryCode, result = " + code);
        ScriptSingleton<PlayerSetting>.Instant.SetISOCountryCode(code);     
    }    
    
    
    public void NORDEVEXAndroid_NotifyDeviceCapacity(string message)
    {                                       
        LogFile.Write("NORDEVEXAndroidManager: NotifyDeviceCapacity, result = " + message);
        ScriptSingleton<PlayerSetting>.Instant.SetDeviceCapacity(message);        
    }    
    
    /// <summary>
    /// Holds the latest purchase success message between a notify callback and OnRqConfirmInApp.
    /// The success callbacks set it, and they or NORDEVEXAndroid_NotifyIAPFail clear it.
    /// </summary>
    string saveIAPSuccessMessage = string.Empty;
    public void OnRqConfirmInApp(string rqType)
    {        
        // A stored message without the text 'orderId' is treated as a promotion purchase. Only the
        // first two '&' fields are sent to the server, and with fewer than two the failure is
        // logged; rqType appears only in that log. Example: 'payload&sig' has no orderId, so
        // On_rq_confirm_inapp_promotion receives 'payload' and 'sig'.
        if (!string.IsNullOrEmpty(saveIAPSuccessMessage))
        {
            bool isPromotion = (saveIAPSuccessMessage.Contains("orderId") == false);
            String[] split = saveIAPSuccessMessage.Split('&');            
            if (split.Length > 1)
            {
                if (isPromotion)
                {
                    NetworkSession.Instant.On_rq_confirm_inapp_promotion(1, 0, string.Empty, split[0], split[1]);
                }
                else
                {
                    NetworkSession.Instant.On_rq_confirm_inapp(1, 0, string.Empty, split[0], split[1]);
                }
            }
            else
            {
                LogFile.Write(string.Format("NORDEVEXAndroidManager: NotifyIAPSuccess{0}, split failed, length = {1}", rqType, split.Length));
            }
        }
    }
    
    public void NORDEVEXAndroid_NotifyIAPSuccess(string message)
    {                                       
        LogFile.Write("NORDEVEXAndroidManager: NotifyIAPSuccess, result = " + message);
        // The message lives only for this call: it is stored, confirmed and then cleared.
        saveIAPSuccessMessage = message;

        OnRqConfirmInApp(string.Empty);

        saveIAPSuccessMessage = string.Empty;
    }
    
    public void NORDEVEXAndroid_NotifyIAPSuccessRestore(string message)
    {                                       
        LogFile.Write("NORDEVEXAndroidManager: NotifyIAPSuccessRestore, result = " + message);

        saveIAPSuccessMessage = message;
        String[] split = saveIAPSuccessMessage.Split('&');

        // Confirms only when there are exactly three fields and the third is 'true' in any letter
        // case, for example 'data&sig&True'. Otherwise the message stays stored until a later
        // success or fail callback replaces or clears it.
        if ((split.Length == 3) && (split[2].ToLower().Equals("true")))
        {
            OnRqConfirmInApp("CallFromReceiver");
            saveIAPSuccessMessage = string.Empty;
        }   
    }     
    
    public void NORDEVEXAndroid_NotifyIAPFail(string message)
    {                                       
        // The timeout and inappCost are reset before parsing, so they are cleared even when the
        // message is malformed.
        MonoSingleton<NetworkSession>.Instant.ClearTimeOut();
        NetworkSession.inappCost = 0;

        LogFile.Write("NORDEVEXAndroidManager: NotifyIAPFail, result = " + message);   
        
        String[] split = message.Split('&');              
        
        // Needs at least three fields: the first is the transaction id, and a third field of 1
        // means cancel while anything else means fail. For example, '17&x&1' closes transaction 17
        // as Cancel and '17&x&0' closes it as Fail. A non-numeric field makes Convert.ToInt32
        // throw, and then the stored success message is not cleared.
        if (split.Length > 2)
        {   
            int cancel = Convert.ToInt32(split[2]);
            MonoSingleton<NetworkSession>.Instant.On_rq_close_transaction(Convert.ToInt32(split[0]), (cancel == 1) ? GameDefine.TransResultType.Cancel : GameDefine.TransResultType.Fail);
        }
        else
        {
            LogFile.Write("NORDEVEXAndroidManager: NotifyIAPFail, split failed, length = " + split.Length);   
        }
        
        saveIAPSuccessMessage = string.Empty;
    }

    public void NORDEVEXAndroid_IAPCallback(string message)
    {
        LogFile.Write("NORDEVEXAndroidManager: IAPCallback, message = " + message);
    }


    // 위치정보 요청 및 로깅을 시작
    public void StartLocationService(EventDelegate.Callback onLocationCallback = null, EventDelegate.Callback onAddressCallback = null)
    {        
        // Each call replaces both callbacks, and calling with no arguments clears them.
        _onLocationCallback = onLocationCallback;
        _onAddressCallback = onAddressCallback;
        NORDEVEX.CallStatic("StartLocationService", 1000, true);
    }
    
    // 위치정보 요청 및 로깅 중지
    public void StopLocationService()
    {
        // The callbacks are dropped before the Java stop call, so any location notify handled
        // after this point fires none.
        _onLocationCallback = null;
        _onAddressCallback = null;
        NORDEVEX.CallStatic("StopLocationService");
    } 
    
    public void GetAddressFromGeoCode(double latitude, double longitude, EventDelegate.Callback onAddressCallback = null)
    {
        // Replaces only the address callback and leaves the location callback as it is.
        _onAddressCallback = onAddressCallback;
        NORDEVEX.CallStatic("GetAddressFromGeoCode", latitude, longitude);
    }

    public void NORDEVEXAndroid_NotifyGeoLocationChange(string message)
    {                                       
        LogFile.Write("NotifyGeoLocationChange: " + message);
        // Expects 'provider&latitude&longitude'. Fewer than three fields throw
        // IndexOutOfRangeException and non-numeric coordinates throw from double.Parse, so in
        // those cases nothing is stored and the callback is not reached.
        string[] split = message.Split('&');

        string provider = split[0];

        double latitude = double.Parse(split[1]);
        double longitude = double.Parse(split[2]);
    
        ScriptSingleton<PlayerSetting>.Instant.SetGeoPosition(latitude, longitude);

        // Distance in metres from fixed coordinates, used only in the log line below.
        int distance = (int)NORDEVEXAndroidManager.GetGeoDistance(37.483976, 126.89668, latitude, longitude);

        LogFile.Write(string.Format("NotifyGeoLocationChange: provider {2}, latitude {0}, longitude {1}, distance {3}m", latitude, longitude, provider, distance));
        
        if(_onLocationCallback != null)
        {
            _onLocationCallback();
        }
    }
    

    // 위경도를 통한 거리 구하기
    public static float GetGeoDistance(double lat1, double long1, double lat2, double long2)
    {
        // Great-circle distance by the spherical law of cosines on a 6371 km sphere, converted to
        // metres; RADIAN converts degrees to radians. Example: from (0,0) to (0,1), acos(cos
        // 0.01745) ≈ 0.01745 rad, and × 6371 ≈ 111.2 km, so about 111195 is returned.
        const double RADIAN = 0.01745329238474369;
        float R = 6371f; // Earth Radius (단위: ㎞)
        float distance = (float)(R * Math.Acos((Math.Sin(lat1 * RADIAN) * Math.Sin(lat2 * RADIAN)) + (Math.Cos(lat1 * RADIAN) * Math.Cos(lat2 * RADIAN) * (Math.Cos((long1 - long2) * RADIAN)))));

        return distance * 1000;
    }

    public void NORDEVEXAndroid_NotifyGeoAddressChange(string message)
    {
        LogFile.Write("NotifyGeoAddressChange: " + message);

        // 위도, 경도, 국가명, 행정주명, 주소지
        string[] split = message.Split('&');

        // Expects five fields; with fewer, an exception is thrown before anything is stored or the
        // callback runs.
        double latitude = double.Parse(split[0]);
        double longitude = double.Parse(split[1]);

        string country = split[2];
        string adminArea = split[3];
        string address = split[4];            

        ScriptSingleton<PlayerSetting>.Instant.SetGeoAddress(country, adminArea, address);

        LogFile.Write(string.Format("NotifyGeoAddressChange: Country {0}, adminarea {1}, address {2}", country, adminArea, address));

        if (_onAddressCallback != null)
        {
            _onAddressCallback();
        }
    }

    public void NORDEVEXAndroid_NotifyInstallReferrer(string message)
    {
        LogFile.Write("NotifyInstallReferrer: " + message);

        string[] split = message.Split('&');

        if (NetData.Verify())
        {
            // 리퍼 분석 데이터가 서버의 값으로 리퍼러 값이 넘어오므로 덮어준다.
            if (split.Length == 4)
            {
                NetData.Instant.linkKeyValue = split[1];
            }
        }
    }

    public void NORDEVEXAndroid_NotifyCustomUrl(string message)
    {
        LogFile.Write("NotifyCustomUrl: " + message);

        string[] split = message.Split('&');

        if (NetData.Verify())
        {
            // 리퍼 분석 데이터가 서버의 값으로 리퍼러 값이 넘어오므로 덮어준다.
            if (split.Length == 4)
            {
                NetData.Instant.linkKeyValue = split[1];
            }
        }
    }

    public void CheckPermission()
    {
        NORDEVEX.CallStatic("CheckPermission");
    }

    public void NORDEVEXAndroid_NextProcessByPermission(string message)
    {
        if(!string.IsNullOrEmpty(message))
        {
            // Continues only on the exact text 'All_Permission_Have'. It sets
            // InApp_enterBackgroundParam to 1 and calls the Java StartService method, not this
            // class's StartService.
            if(message.Equals("All_Permission_Have"))
            {
                NetworkSession.Instant.InApp_enterBackgroundParam = 1;
                NORDEVEX.CallStatic("StartService");
            }
        }
    }

    public void Open_SNS_ShareLink(LordeTec.SNS_SHARELINK_TYPE type, string serverParam, string nickName)
    {
        string shareMsg = string.Empty;
        string inputStr = string.Empty;
        // SNS is indexed by (int)type, so the enum's integer values must match the order of this
        // array.
        string[] SNS = new string[]{ "all", "facebook", "twitter", "band", "google+", "kakaolink"};

        // 카카오 링크로 넘어갈 경우 별도 처리
        if(type != SNS_SHARELINK_TYPE.KakaoLink)
        {
            // For types other than KakaoLink, three '|'-joined fields are built: the localized
            // text with the nickname, the store link, and an install query carrying serverParam
            // and the account serialID. They are sent prefixed by the channel name, as
            // channel|text|link|query.
            inputStr = string.Format("action=shareinstall&param={0}&userkey={1}", serverParam, MonoSingleton<NetData>.Instant.AccountProfile.account.serialID);

            // String으로 공유내용 구성
            shareMsg = string.Format("{0}|{1}|{2}",Localization.Get("22000333") +"\n"+Localization.Get("22000349")+nickName,
                                                       "https://play.google.com/store/apps/details?id=com.lannodex.billiardsgod&referrer=lannodex%26",
                                                       inputStr);

            NORDEVEX.CallStatic("Open_SNS_ShareLink", string.Format("{0}|{1}", SNS[(int)type], shareMsg));
        }
        else  // 카카오일 경우
        {
            // KakaoLink path: six '|'-joined fields (text, a second localized label, an image
            // address, two numeric strings and an invite query) are sent to a separate Java method
            // with no channel prefix.
            inputStr = string.Format("action=inviteinstall&param={0}&userkey={1}", serverParam, MonoSingleton<NetData>.Instant.AccountProfile.account.serialID);
            shareMsg = string.Format("{0}|{1}|{2}|{3}|{4}|{5}",Localization.Get("22000334")+"\n "+Localization.Get("22000349")+nickName, 
                                                                Localization.Get("22000346"),
                                                                "https://images.example/event/billiard/facebook/billiard.jpg",
                                                                "800",
                                                                "450", 
                                                                inputStr);

            NORDEVEX.CallStatic("Open_KakaoLink", shareMsg);
        }
    }

    public void ResetInstallReferrer()
    {
        NORDEVEX.CallStatic("ResetInstallRefereer");
    }

    public string GetMoviesPath()
    {
        string path = string.Empty;
        path = NORDEVEX.CallStatic<string>("GetMoviesPath");
        return path;
    }

    public string GetExternalRootPath()
    {
        string ExternalPath = string.Empty;
        ExternalPath = NORDEVEX.CallStatic<string>("GetExternalPath");
        return ExternalPath;
    }

    public void NORDEVEXAndroid_GoogleOauthToken(string token)
    {
        // The token is kept in the public static field before the upload is started.
        GoogleOauthToken = token;
        
        MonoSingleton<FacebookPlatform>.Instant.UploadYoutube();
    }

    public void NORDEVEXAndroid_GoogleOauthUserCancel()
    {
        MonoSingleton<FacebookPlatform>.Instant.CancelUploadYoutube();
    }

    public void ShowInterstitialAd()
    {
        NORDEVEX.CallStatic("ShowInterstitialAd");
    }
    
    public void SendFlurryEvent(string EventName,string ParamName ,string ValueName)
    {
        NORDEVEX.CallStatic("FlurryEventParam_AND",EventName,ParamName,ValueName);
    }   
}
