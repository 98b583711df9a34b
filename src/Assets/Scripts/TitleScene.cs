/*
 * Runs the title screen. It scales the background for wide screens, attaches network response
 * handlers while the session is active, and starts ads, music and analytics. Seven login responses
 * each set a flag, and once all have arrived the flags are cleared and the player goes to
 * first-time setup or to the lobby, unless a match stage was reported. Rejoin responses send a
 * reconnecting player back into a match, and race types wait for group match user info first. The
 * handlers added in Start are removed in OnDestroy, under the same active-session condition.
 */
using LordeTec;
using UnityEngine;

public class TitleScene : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it refers to the most recently awakened title scene.
    /// </summary>
    private static TitleScene _Instant = null;
    public static TitleScene Instant { get { return _Instant; } }

    public Transform TitleBackground;

    /// <summary>
    /// Set by a rejoin response for a race or club race match, so that
    /// Reconnect_rs_group_match_user_info can perform the rejoin once user info arrives.
    /// </summary>
    bool isMatchRejoin;

    #region OnDataReceivedBeforeSceneDestroy
    /// <summary>
    /// Each flag marks one login response. ReceivedAllDataBeforeSceneChangeCheck acts only when
    /// every flag is true, and then resets them together.
    /// </summary>
    bool rejoinableMatchReceive;
    bool attendenceReceive;
    bool eventDataReceive;
    bool weekDataReceive;
    bool dailyDataReceive;
    bool crossPromotionDataReceive;
    bool guildDataReceive;
    #endregion

    /// <summary>
    /// Stage from the rejoinable-match response. It stays 0 until that response arrives; a value of
    /// 0 or below allows the normal scene change, and 10000 stops the non-race rejoin paths.
    /// </summary>
    int stageIndex;

    void Awake()
    {
        _Instant = this;

        if (BackButtonManager.Instant == null)
        {
           
        }
    }

    void Start()
    {
        // Worked example: the reference ratio 1.777777 is 1280/720. At 2400x1080 the screenRate is
        // about 2.222, so scale = 720 * 2.222 / 1280 = 1.25 and the background grows 25% to cover
        // the wider screen. Narrower screens keep the existing scale.
        Vector2 screen = new Vector2(Screen.width, Screen.height);
        float screenRate = (screen.x / screen.y);
        float ratio = 1.777777f;
        if (screenRate > ratio)
        {
            float scale = (720 * screenRate / 1280);
            TitleBackground.localScale = Vector3.one * scale;
        }
        else if (screenRate < ratio)
        {
        }

        // Handlers are attached only for an active session. OnDestroy tests the same condition, so
        // additions and removals stay paired.
        if (NetworkSession.Instant.isActivated())
        {
            NetworkSession.Instant.Event.rs_pvp_rejoinable_match_event += new NetworkEvent.__rs_pvp_rejoinable_match(Reconnect_rs_pvp_rejoinable_match);
            NetworkSession.Instant.Event.rs_pvp_rejoin_match_event += new NetworkEvent.__rs_pvp_rejoin_match(Reconnect_rs_pvp_rejoin_match);
            NetworkSession.Instant.Event.rs_pvp_rejoin_match_b_event += new NetworkEvent.__rs_pvp_rejoin_match_b(Reconnect_rs_pvp_rejoin_match_b);
            NetworkSession.Instant.Event.rs_group_match_user_info_event += new NetworkEvent.__rs_group_match_user_info(Reconnect_rs_group_match_user_info);
            NetworkSession.Instant.Event.rs_check_attendance_event += new NetworkEvent.__rs_check_attendance(Title_rs_check_attendance);
            NetworkSession.Instant.Event.rs_login_event_data_event += new NetworkEvent.__rs_login_event_data(Title_rs_login_event_data);
            NetworkSession.Instant.Event.rs_rb_confirm_weekresult_event += new NetworkEvent.__rs_rb_confirm_weekresult(Title_rs_confirm_weekresult);
            NetworkSession.Instant.Event.rs_confirm_daily_rank_reward_event += new NetworkEvent.__rs_confirm_daily_rank_reward(Title_rs_confirm_dailyrank_reward);
            NetworkSession.Instant.Event.rs_cross_promotion_event += new NetworkEvent.__rs_cross_promotion(Title_rs_cross_promotion_event);
            NetworkSession.Instant.Event.rs_guild_info_event += new NetworkEvent.__rs_guild_info(Title_rs_guild_info);
            NetworkSession.Instant.Event.rs_league_match_info_event += new NetworkEvent.__rs_league_match_info(Title_rs_league_match_info);
            NetworkSession.Instant.Event.rs_set_location_event += new NetworkEvent.__rs_set_location(Location_set);
            NetworkSession.Instant.Event.rs_create_nickname_event += new NetworkEvent.__rs_create_nickname(Nickname_created);
            NetworkSession.Instant.Event.rs_register_recommender_event += new NetworkEvent.__rs_register_recommender(Recommender_sent);

            NetworkSession.Instant.EventConnected += new NetworkSession.DelegateConnected(Network_Connected);
        }

        ScriptSingleton<GoogleAdmobManager>.Instant.Initialize();

        // Index 0 of BasicOptionState decides whether the title music plays.
        if (NetData.Instant.BasicOptionState[0])
        {
            JukeBox.Instant.PlayBgm("BGM_01", true);
        }

        FlurryEvent.SendFlurryEvent(GAME_START.EventName, GAME_START.Name.GOBLogin_Show.ToString(), "TitleScene Show");
        ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(GAME_START.EventName, GAME_START.Name.GOBLogin_Show.ToString(), "TitleScene Show");
    }

    void OnDestroy()
    {
        // Verify() is evaluated first, and the && short-circuits, so Instant is only queried when
        // Verify() passes.
        if (NetworkSession.Verify() && NetworkSession.Instant.isActivated())
        {
            // Each -= with a new delegate removes the matching += from Start, because C# delegates
            // compare equal by target and method.
            NetworkSession.Instant.Event.rs_pvp_rejoinable_match_event -= new NetworkEvent.__rs_pvp_rejoinable_match(Reconnect_rs_pvp_rejoinable_match);
            NetworkSession.Instant.Event.rs_pvp_rejoin_match_event -= new NetworkEvent.__rs_pvp_rejoin_match(Reconnect_rs_pvp_rejoin_match);
            NetworkSession.Instant.Event.rs_pvp_rejoin_match_b_event -= new NetworkEvent.__rs_pvp_rejoin_match_b(Reconnect_rs_pvp_rejoin_match_b);
            NetworkSession.Instant.Event.rs_group_match_user_info_event -= new NetworkEvent.__rs_group_match_user_info(Reconnect_rs_group_match_user_info);
            NetworkSession.Instant.Event.rs_check_attendance_event -= new NetworkEvent.__rs_check_attendance(Title_rs_check_attendance);
            NetworkSession.Instant.Event.rs_login_event_data_event -= new NetworkEvent.__rs_login_event_data(Title_rs_login_event_data);
            NetworkSession.Instant.Event.rs_rb_confirm_weekresult_event -= new NetworkEvent.__rs_rb_confirm_weekresult(Title_rs_confirm_weekresult);
            NetworkSession.Instant.Event.rs_confirm_daily_rank_reward_event -= new NetworkEvent.__rs_confirm_daily_rank_reward(Title_rs_confirm_dailyrank_reward);
            NetworkSession.Instant.Event.rs_cross_promotion_event -= new NetworkEvent.__rs_cross_promotion(Title_rs_cross_promotion_event);
            NetworkSession.Instant.Event.rs_guild_info_event -= new NetworkEvent.__rs_guild_info(Title_rs_guild_info);
            NetworkSession.Instant.Event.rs_league_match_info_event -= new NetworkEvent.__rs_league_match_info(Title_rs_league_match_info);
            NetworkSession.Instant.Event.rs_set_location_event -= new NetworkEvent.__rs_set_location(Location_set);
            NetworkSession.Instant.Event.rs_create_nickname_event -= new NetworkEvent.__rs_create_nickname(Nickname_created);
            NetworkSession.Instant.Event.rs_register_recommender_event -= new NetworkEvent.__rs_register_recommender(Recommender_sent);
            NetworkSession.Instant.EventConnected -= new NetworkSession.DelegateConnected(Network_Connected);
        }
    }

    public void Reconnect_rs_pvp_rejoinable_match(rs_pvp_rejoinable_match Protocol)
    {
        // The stage is stored before the check, so a scene-change decision made by this call sees
        // this response's stage.
        rejoinableMatchReceive = true;

        stageIndex = Protocol.stageIndex;
        ReceivedAllDataBeforeSceneChangeCheck();
    }
    public void Title_rs_check_attendance(rs_check_attendance Protocol)
    {
        attendenceReceive = true;
        ReceivedAllDataBeforeSceneChangeCheck();
    }
    public void Title_rs_login_event_data(rs_login_event_data Protocol)
    {
        eventDataReceive = true;
        ReceivedAllDataBeforeSceneChangeCheck();
    }
    public void Title_rs_confirm_weekresult(rs_rb_confirm_weekresult Protocol)
    {
        weekDataReceive = true;

        ReceivedAllDataBeforeSceneChangeCheck();
    }

    public void Title_rs_confirm_dailyrank_reward(rs_confirm_daily_rank_reward Protocol)
    {
        dailyDataReceive = true;

        ReceivedAllDataBeforeSceneChangeCheck();
    }

    public void Title_rs_cross_promotion_event(rs_cross_promotion Protocol)
    {
        crossPromotionDataReceive = true;

        // The promotion data is handed to ReferenceManager before the check, so it is stored
        // before any scene change this call may trigger.
        ReferenceManager.CrossPromotionData(Protocol);

        ReceivedAllDataBeforeSceneChangeCheck();
    }

    public void Title_rs_guild_info(rs_guild_info Protocol)
    {
        guildDataReceive = true;
        ReceivedAllDataBeforeSceneChangeCheck();
    }

    public void Reconnect_rs_pvp_rejoin_match(rs_pvp_rejoin_match Protocol)
    {
        // For race and club race matches, the rejoin waits for group match user info. Other types
        // rejoin at once unless stageIndex is 10000.
        if (GlobalGameData.Instant.matchType == MatchType.Race || GlobalGameData.Instant.matchType == MatchType.ClubRace)
        {
            isMatchRejoin = true;
        }
        else if (stageIndex != 10000)
        {
            RejoinGame();
        }
    }

    /// <summary>
    /// Same branching as Reconnect_rs_pvp_rejoin_match, for the _b form of the response.
    /// </summary>
    public void Reconnect_rs_pvp_rejoin_match_b(rs_pvp_rejoin_match_b Protocol)
    {
        if (GlobalGameData.Instant.matchType == MatchType.Race || GlobalGameData.Instant.matchType == MatchType.ClubRace)
        {
            isMatchRejoin = true;
        }
        else if (stageIndex != 10000)
        {
            RejoinGame();
        }
    }

    public void Reconnect_rs_group_match_user_info(rs_group_match_user_info Protocol)
    {
        // Acts only after a race-type rejoin response has set isMatchRejoin, and the same 10000
        // stage test applies.
        if (isMatchRejoin && stageIndex != 10000)
        {
            RejoinGame();
        }
    }

    public void Title_rs_league_match_info(rs_league_match_info Protocol)
    {
        // League match info rejoins unconditionally, with no flag or stage test.
        RejoinGame();
    }

    public void Location_set(rs_set_location Protocol)
    {
        // The location is written to the profile because ReceivedAllDataBeforeSceneChangeCheck
        // treats location 0 as an account still needing setup.
        NetData.Instant.AccountProfile.account.location = Protocol.location;
        IntroUI.Instant.LocationRegistered();
    }

    public void Nickname_created(rs_create_nickname Protocol)
    {
        IntroUI.Instant.NicknameRegistered(Protocol);
    }

    public void Recommender_sent(rs_register_recommender Protocol)
    {
        IntroUI.Instant.RecommenderRegistered(Protocol);
    }

    void RejoinGame()
    {
        // Every rejoin path in this class ends in this single call.
        GeneralUtils.GameStart(false, false);
    }

    void ReceivedAllDataBeforeSceneChangeCheck()
    {
        // The responses may arrive in any order; whichever one completes the set triggers this
        // branch.
        if (rejoinableMatchReceive && attendenceReceive && eventDataReceive && weekDataReceive && dailyDataReceive && crossPromotionDataReceive && guildDataReceive)
        {
            // Clearing the flags means a later round of the same responses must arrive in full
            // before this branch runs again.
            rejoinableMatchReceive = false;
            attendenceReceive = false;
            eventDataReceive = false;
            weekDataReceive = false;
            dailyDataReceive = false;
            crossPromotionDataReceive = false;
            guildDataReceive = false;

            // With a positive stageIndex nothing happens here, and only the rejoin handlers move
            // the player on.
            if (stageIndex <= 0)
            {
                // Location 0 routes to TitleUI's new-login flow; any other value goes straight to
                // the lobby.
                if (NetData.Instant.AccountProfile.account.location == 0)
                {
                    TitleUI.Instant.OnNewLoginSuccess();
                }
                else
                {
                    ScriptSingleton<AGSceneManager>.Instant.ChangeScene(AGSceneManager.SceneType.LobbyScene);
                }
            }
        }
    }

    public void Network_Connected(bool connected)
    {
        // Without a TitleUI the connection event is ignored. Otherwise the notice is hidden and
        // the wait flag cleared whether or not the connection succeeded, and only success starts
        // the login coroutine, which runs on this component.
        if (TitleUI.Instant != null)
        {
            TitleUI.Instant.ShowConnectNotify(false);
            TitleUI.Instant.isNetRecvWait = false;
            if (connected)
            {
                StartCoroutine(TitleUI.Instant.InitializeLogInProcess());
            }
        }
    }
}
