/*
 * Drives the game options popup. When shown, it copies the on/off states held in LordeTec.NetData
 * into switch sprites and fills in the version, user ID, update button and Facebook label. A tap
 * on a switch flips one entry in Model.BasicOptionState or Model.CommunityOptionState and applies
 * it to audio, vibration, screen rotation or the server. Some switches also send analytics, and
 * each tap saves the four-value array through PlayerPrefsX. A shared OptionBlock flag, cleared by
 * UnityUpdate after half a second, drops further taps on any switch or button in that time. The
 * other buttons open mail, coupon, terms, store, Facebook or account-deletion dialogs, but only
 * outside the game scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameOptionVP : PopupVP
{
    [Header("Basic Option Group")]
    public Transform[]  BasicOptions;

    [Header("Community Option Group")]
    public Transform[]  CommunityOptions;

    [Header("Other Button Group")]
    public Transform PublicCafe;
    public Transform CoService;
    public Transform Coupon;
    public Transform Terms;

    [Header("Important Button Group")]
    public UIGrid    OtherButtonGrid;
    public Transform Recommand;
    public Transform Facebook;
    public Transform LeaveGame;

    [Header("Version And Serial")]
    public UIGrid    VersionAndSerial;
    public Transform RecommandUpdate;
    public UILabel   DeviceVersion;
    public UILabel   UserSerial;

    /// <summary>
    /// OptionDelay, OptionPassTime and OptionBlock form one shared tap lock. A tap sets
    /// OptionBlock, UnityUpdate adds each frame's time, and at 0.5 s or more it clears both; at 60
    /// fps that is about 30 frames.
    /// </summary>
    const float OptionDelay = 0.5f;
    float OptionPassTime    = 0f;
    bool OptionBlock        = false;

    /// <summary>
    /// Model is taken from LordeTec.NetData.Instant on the first Show. Every toggle method reads
    /// and writes its state arrays through Model, so none of them may run before
    /// Init_GameOptionPage has set it.
    /// </summary>
    LordeTec.NetData Model;
    /// <summary>
    /// Sprite names written onto each row's child named "switch": true maps to OnSprite and false
    /// to OffSprite.
    /// </summary>
    string OnSprite  = "btn_switch_on";
    string OffSprite = "btn_switch_off";

    static Dictionary<string, int> sn;

    public override void Show()
    {
        base.Show();

        // The page is rebuilt on every Show, so the switches match the model even if it changed
        // while the popup was hidden.
        Init_GameOptionPage();
    }

    public override void Hide()
    {
        base.Hide();
    }

    protected override void UnityUpdate()
    {
        base.UnityUpdate();

        // The timer advances only while the lock is held. Once it reaches OptionDelay, the lock
        // and timer both reset, so the next tap starts a fresh 0.5 s window.
        if(OptionBlock)
        {
            OptionPassTime += Time.deltaTime;

            if(OptionPassTime >= OptionDelay)
            {
                OptionBlock    = false;
                OptionPassTime = 0f;
            }
        }
    }

    void Init_GameOptionPage()
    {
        if(Model == null) 
        {
            Model = LordeTec.NetData.Instant;
        }

        //Basic
        for(int i=0; i<BasicOptions.Length; ++i)
        {
            // Row i shows state i, so BasicOptions must be ordered music, sound, vibration,
            // auto-rotation to match indices 0 to 3 used by the tap handlers. The state array must
            // be at least as long as the row array.
            BasicOptions[i].Find("switch").GetComponent<UISprite>().spriteName
                = (Model.BasicOptionState[i] == true) ? OnSprite : OffSprite;
        }

        //Community
        for(int i=0; i<CommunityOptions.Length; ++i)
        {
            // The same index pairing applies to community rows: 0 push, 1 night push, 2 add
            // friend, 3 game chat.
            CommunityOptions[i].Find("switch").GetComponent<UISprite>().spriteName
                = (Model.CommunityOptionState[i] == true) ? OnSprite : OffSprite;
        }

        //Recommand..
        RecommandUpdate.gameObject.SetActive(LordeTec.NetData.Instant.recommendUpgrade);

        // Reposition runs after the update button is shown or hidden, so the grid can lay out its
        // children again for the changed visibility.
        VersionAndSerial.Reposition();

        //Version And Serial
        DeviceVersion.text   = string.Format("{0}.{1}.{2}",
            PlayerSetting.Instant.MajorVersion, PlayerSetting.Instant.MinorVersion, PlayerSetting.Instant.RevisionVersion);
        UserSerial.text      = LordeTec.NetData.Instant.AccountProfile.account.userID.ToString();

        // The Facebook label depends on the login state at show time; it is not refreshed while
        // the popup stays open.
        if (FacebookPlatform.Instant.IsLoggedIn)
        {
            Facebook.Find("Label").GetComponent<UILabel>().text = Localization.Get( "11600023" );
        }
        else
        {
            Facebook.Find("Label").GetComponent<UILabel>().text = Localization.Get( "11600022" );
        }
    }

    public void OnClick_BasicGameOptionSwitch(Transform target)
    {
        // A blocked tap is dropped, not queued. Otherwise the lock is taken before the toggle, so
        // a second tap within 0.5 s cannot flip the same switch back.
        if(OptionBlock) return;
        OptionBlock = true;

        // Each case passes the negation of the current state, so a tap toggles it. An unknown
        // target name still takes the lock and still saves the unchanged array.
        switch(target.name)
        {
        case "BackMusic":
            BackMusic_Option(!Model.BasicOptionState[0]);
            break;

        case "GameSound":
            GameSound_Option(!Model.BasicOptionState[1]);
            break;

        case "Vibration":
            Vibration_Option(!Model.BasicOptionState[2]);
            break;

        case "AutoRotation":
            AutoRotation_Option(!Model.BasicOptionState[3]);
            break;
        }

        Save_BasicGameOption();
    }

    public void OnClick_CommunityOptionSwitch(Transform target)
    {
        if(OptionBlock) return;
        OptionBlock = true;

        switch(target.name)
        {
        case "PushAlram":
            PushAlram_Option(!Model.CommunityOptionState[0]);
            // This check reads the state after PushAlram_Option has written it, so "On" is logged
            // when push was just turned on.
            if(Model.CommunityOptionState[0])
            {
                FlurryEvent.SendFlurryEvent(LOBBY.Setting.EventName, LOBBY.Setting.Name.Setting_Push.ToString(), "On");
                FirebaseManager.Instant.Get().SendLogEvent(LOBBY.Setting.EventName, LOBBY.Setting.Name.Setting_Push.ToString(), "On");
            }
            else
            {
                FlurryEvent.SendFlurryEvent(LOBBY.Setting.EventName, LOBBY.Setting.Name.Setting_Push.ToString(), "Off");
                FirebaseManager.Instant.Get().SendLogEvent(LOBBY.Setting.EventName, LOBBY.Setting.Name.Setting_Push.ToString(), "Off");
            }
            break;

        case "NightPush":
            NightPush_Option(!Model.CommunityOptionState[1]);
            break;

        case "AddFriend":
            AddFriend_Option(!Model.CommunityOptionState[2]);
            break;

        case "GameChat":
            GameChat_Option(!Model.CommunityOptionState[3]);
            // In the lobby the chat toggle logs under the settings event, and in the game scene
            // under the in-game event. In any other scene nothing is logged, but the toggle still
            // applies.
            switch (AGSceneManager.Instant.CurrScene)
            {
                case AGSceneManager.SceneType.LobbyScene:
                    if (Model.CommunityOptionState[3])
                    {
                        FlurryEvent.SendFlurryEvent(LOBBY.Setting.EventName, LOBBY.Setting.Name.Setting_Chatting.ToString(), "On");
                        FirebaseManager.Instant.Get().SendLogEvent(LOBBY.Setting.EventName, LOBBY.Setting.Name.Setting_Chatting.ToString(), "On");
                    }
                    else
                    {
                        FlurryEvent.SendFlurryEvent(LOBBY.Setting.EventName, LOBBY.Setting.Name.Setting_Chatting.ToString(), "Off");
                        FirebaseManager.Instant.Get().SendLogEvent(LOBBY.Setting.EventName, LOBBY.Setting.Name.Setting_Chatting.ToString(), "Off");
                    }
                    break;

                case AGSceneManager.SceneType.GameScene:
                    if (Model.CommunityOptionState[3])
                    {
                        FlurryEvent.SendFlurryEvent(IN_GAME.EventName, IN_GAME.Name.Option_Chatting.ToString(), "On");
                        FirebaseManager.Instant.Get().SendLogEvent(IN_GAME.EventName, IN_GAME.Name.Option_Chatting.ToString(), "On");
                    }
                    else
                    {
                        FlurryEvent.SendFlurryEvent(IN_GAME.EventName, IN_GAME.Name.Option_Chatting.ToString(), "Off");
                        FirebaseManager.Instant.Get().SendLogEvent(IN_GAME.EventName, IN_GAME.Name.Option_Chatting.ToString(), "Off");
                    }
                    break;
            }
            break;
        }

        Save_CommunityOption();
    }

    public void OnClick_OtherButtonSwitch(Transform target)
    {
        // Unlike the switches, these buttons are refused in the game scene with a toast, and that
        // refusal returns before the lock is taken.
        if(OptionBlock) return;

        if( AGSceneManager.Instant.CurrScene == AGSceneManager.SceneType.GameScene )
        {
            PopupManager.Instant.AddToastMsg( null, Localization.Get( "11600026" ) );
            return;
        }

        // No save follows in this method, because these buttons change no option state.
        OptionBlock = true;

        switch(target.name)
        {
        case "PublicCafe":
            Click_GotoPublicCafe();
            break;

        case "CoService":
            Click_CoService();
            break;

        case "Coupon":
            Click_Coupon();
            break;

        case "Terms":
            Click_Terms();
            break;

        case "RecommandUpdate":
            Click_ApplicationUpdate();
            break;

        case "Facebook":
            Click_Facebook();
            break;

        case "LeaveGame":
            Click_LeaveGame();
            break;
        }
    }

    void BackMusic_Option(bool isTrue)
    {
        Model.BasicOptionState[0] = isTrue;
        BasicOptions[0].Find("switch").GetComponent<UISprite>().spriteName
            = (isTrue == true) ? OnSprite : OffSprite;


        // In the game scene the state and sprite change, but the music player is left untouched.
        if( AGSceneManager.Instant.CurrScene == AGSceneManager.SceneType.GameScene ) return;

        // Turning music on starts BGM_01 before OptionBgm(true) is applied; turning it off only
        // calls OptionBgm(false).
        if(isTrue == true) JukeBox.Instant.PlayBgm("BGM_01", true);

        JukeBox.Instant.OptionBgm(isTrue);
    }

    void GameSound_Option(bool isTrue)
    {
        Model.BasicOptionState[1] = isTrue;
        BasicOptions[1].Find("switch").GetComponent<UISprite>().spriteName
            = (isTrue == true) ? OnSprite : OffSprite;

        // Sound effects follow the new state at once, in every scene.
        JukeBox.Instant.OptionEff(isTrue);
    }

    void Vibration_Option(bool isTrue)
    {
        Model.BasicOptionState[2] = isTrue;
        BasicOptions[2].Find("switch").GetComponent<UISprite>().spriteName
            = (isTrue == true) ? OnSprite : OffSprite;

        // A single vibration fires only when the option is turned on.
        if(isTrue == true)
        {
            GlobalUtility.HandHeldVibration();
        }
    }

    void AutoRotation_Option(bool isTrue)
    {
        Model.BasicOptionState[3] = isTrue;
        BasicOptions[3].Find("switch").GetComponent<UISprite>().spriteName
            = (isTrue == true) ? OnSprite : OffSprite;

        // When auto-rotation is turned off, the screen is locked to whichever landscape side the
        // device is held in. For any other device orientation, such as portrait, face up or
        // unknown, Screen.orientation is left as it was and only the two autorotate flags below
        // change.
        if(isTrue == true)
        {
            Screen.orientation = ScreenOrientation.AutoRotation;
        }
        else
        {
            if(Input.deviceOrientation == DeviceOrientation.LandscapeLeft)
            {
                Screen.orientation = ScreenOrientation.LandscapeLeft;
            }
            else if(Input.deviceOrientation == DeviceOrientation.LandscapeRight)
            {
                Screen.orientation = ScreenOrientation.LandscapeRight;
            }
        }

        // Both landscape autorotate flags always follow the new option value.
        Screen.autorotateToLandscapeLeft  = isTrue;
        Screen.autorotateToLandscapeRight = isTrue;
    }

    void PushAlram_Option(bool isTrue)
    {
        Model.CommunityOptionState[0] = isTrue;
        CommunityOptions[0].Find("switch").GetComponent<UISprite>().spriteName
            = (isTrue == true) ? OnSprite : OffSprite;

        //Default NightPush
        Model.CommunityOptionState[1] = isTrue;
        CommunityOptions[1].Find("switch").GetComponent<UISprite>().spriteName
            = (isTrue == true) ? OnSprite : OffSprite;

        // Toggling push also sets night push to the same value, so both go on or off together.
        // Only the push value is sent to the server.
        LordeTec.NetworkSession.Instant.ChangePushAlarmSetting(isTrue);
    }

    void NightPush_Option(bool isTrue)
    {
        // Night push changes only the local state and sprite; it is not sent to the server, only
        // saved with the community array.
        Model.CommunityOptionState[1] = isTrue;
        CommunityOptions[1].Find("switch").GetComponent<UISprite>().spriteName
            = (isTrue == true) ? OnSprite : OffSprite;
    }

    void AddFriend_Option(bool isTrue)
    {
        Model.CommunityOptionState[2] = isTrue;
        CommunityOptions[2].Find("switch").GetComponent<UISprite>().spriteName
            = (isTrue == true) ? OnSprite : OffSprite;

        // Convert.ToSByte maps true to 1 and false to 0; the second argument is always 0.
        sbyte t1 = System.Convert.ToSByte(isTrue);
        sbyte t2 = System.Convert.ToSByte(0);

        LordeTec.NetworkSession.Instant.On_rq_option(t1, t2);
    }

    void GameChat_Option(bool isTrue)
    {
        // Game chat is local state only, saved with the community array by the caller.
        Model.CommunityOptionState[3] = isTrue;
        CommunityOptions[3].Find("switch").GetComponent<UISprite>().spriteName
            = (isTrue == true) ? OnSprite : OffSprite;
    }

    void Click_GotoPublicCafe()
    {
        NCSDK_Manager.Instant.ExecuteNotice();
    }

    //고객센터
    void Click_CoService()
    {
        FlurryEvent.SendFlurryEvent(LOBBY.Setting.EventName, LOBBY.Setting.Name.Setting_Question.ToString(), "Click");
        FirebaseManager.Instant.Get().SendLogEvent(LOBBY.Setting.EventName, LOBBY.Setting.Name.Setting_Question.ToString(), "Click");

        string strMailDest = "support@mail.example";
        string strMailSubject = Localization.Get("22020133");
        // The body is a localized format string filled with the user ID and nickname.
        string strMailContent = string.Format(Localization.Get("22020029"), LordeTec.NetData.Instant.AccountProfile.account.userID, LordeTec.NetData.Instant.AccountProfile.account.nickName);

        // EscapeURL encodes spaces as '+', which a mailto body shows literally, so each '+' is
        // replaced by %20. A real '+' in the text is already encoded as %2B, so only spaces are
        // affected.
        string esc_subject = WWW.EscapeURL(strMailSubject).Replace("+", "%20");
        string esc_content = WWW.EscapeURL(strMailContent).Replace("+", "%20");

        Application.OpenURL("mailto:" + strMailDest + "?subject=" + esc_subject + "&body=" + esc_content);
    }

    //쿠폰등록
    void Click_Coupon()
    {
        ReferenceManager.ShowCouponRegisterPopup();

        FlurryEvent.SendFlurryEvent(LOBBY.Setting.EventName, LOBBY.Setting.Name.Setting_Coupon.ToString(), "Click");
        FirebaseManager.Instant.Get().SendLogEvent(LOBBY.Setting.EventName, LOBBY.Setting.Name.Setting_Coupon.ToString(), "Click");
    }

    //약관
    void Click_Terms()
    {
        ReferenceManager.ShowTermsPopup();
    }

    //앱업데이트
    void Click_ApplicationUpdate()
    {
        // The store address comes from PlayerSetting and is opened through the platform.
        Application.OpenURL(PlayerSetting.Instant.GetMarketUrl());
    }

    void Click_Facebook()
    {
        // Both branches only ask for confirmation; the chosen action runs from the OK callback.
        if (FacebookPlatform.Instant.IsLoggedIn)
        {
            PopupManager.Instant.AddMsgBoxOkCancel(FacebookLogoutSuccess, null, Localization.Get( "22000385" ),
                                                    Localization.Get( "20000007" ),
                                                    Localization.Get( "30000007" ), false, false);
        }
        else
        {
            PopupManager.Instant.AddMsgBoxOkCancel(Facebook_Login, null, Localization.Get( "11600025" ),
                                                   Localization.Get( "20000007" ),
                                                   Localization.Get( "30000007" ), false, false);
        }
    }

    //페이스북로그아웃
    void FacebookLogoutSuccess()
    {
        LogFile.Write("FB Logout Btn Click!");
        FacebookPlatform.Instant.Logout();
        // After logout the application quits rather than returning to the title scene.
        Application.Quit();
    }

    void Facebook_Login()
    {
        // Login is not done here; the title scene is loaded instead.
        AGSceneManager.Instant.ChangeScene(AGSceneManager.SceneType.TitleScene);
    }

    //계정탈퇴
    void Click_LeaveGame()
    {
        // Deletion runs only from the OK callback of this confirmation box.
        PopupManager.Instant.AddMsgBoxOkCancel(DeleteUserInfo, null, Localization.Get( "22000387" ), Localization.Get( "20000007" ), Localization.Get( "30000007" ), false, false);
    }

    void DeleteUserInfo()
    {
        // The loading screen goes up before the unregister request is sent.
        PopupManager.Instant.AddLoadingScreen(false);
        //여기서 계정탈퇴 프로토콜 보냄.
        LordeTec.NetworkSession.Instant.On_rq_unregist_account();
    }

    void Save_BasicGameOption()
    {
        // Indices 0 to 3 are copied, so BasicOptionState needs at least four entries. The array is
        // stored under the key BasicGameOption; the community array below is stored the same way
        // under CommunityOption.
        bool[] BasicGameOption = {
            Model.BasicOptionState[0], Model.BasicOptionState[1], Model.BasicOptionState[2], Model.BasicOptionState[3],
        };

        PlayerPrefsX.SetBoolArray("BasicGameOption", BasicGameOption);
    }

    void Save_CommunityOption()
    {
        bool[] CommunityOption = {
            Model.CommunityOptionState[0], Model.CommunityOptionState[1],
            Model.CommunityOptionState[2], Model.CommunityOptionState[3],
        };

        PlayerPrefsX.SetBoolArray("CommunityOption", CommunityOption);
    }
}
