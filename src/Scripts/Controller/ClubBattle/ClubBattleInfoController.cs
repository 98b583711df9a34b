/// <summary>
/// Runs the club battle info panel by reacting to server replies and choosing between a prepare
/// layout, used when the battle status is AfterBattle, and an in-progress layout with member cards.
/// InitData clears the join state and both receivedData flags, then asks for league info. The first
/// info reply after that builds the layout and sets a flag, and later replies only refresh the
/// timer or the in-progress view. In the AfterBattle case the first reply also requests guild list
/// type 1, and OnReceiveListData turns that reply into the prepare view and banner. Joining sends a
/// register request whose result toggles the join and leave buttons, and a match info reply plays
/// the matching animation, whose finish event starts the game.
/// </summary>
public class ClubBattleInfoController : Controller
{
    private ClubBattleInfoVP VP;
    private ClubBattleInfoModel infoData;

    private ClubBattleMenuModel Data;
    /// <summary>
    /// Index 0 is set once the prepare layout has been built and index 1 once the in-progress
    /// layout has been built. InitData replaces the array, so the next info reply rebuilds the
    /// panel from scratch.
    /// </summary>
    private bool[] receivedData = new bool[2];

    private ClubBattleMemberListController clubBattleMemberList;
    /// <summary>
    /// Number of non-null joined members counted by the last SetMemberData call; zero shows the
    /// no-data label.
    /// </summary>
    private int activeCount;
    
    public ClubBattleInfoController(ClubBattleInfoVP vp)
    {
        // These handlers stay subscribed while the panel is hidden, so each one returns early
        // unless IsActive is true. Unsubscribe removes each subscription made here.
        ReferenceManager.LeagueMatchRegisterData += OnReceiveJoinBattleResult;
        ReferenceManager.LeagueMatchInfoData += OnReceiveLeagueMatchInfo;

        // Subscribed only when MonoSingleton Verify succeeds for NetData; Unsubscribe applies the
        // same check before removing it.
        if(MonoSingleton<LordeTec.NetData>.Verify())
            LordeTec.NetData.FinishedDownload += FinishedImageDownload;
        
        Data = UIModelManager.ClubBattle;
        Data.ReceivedGuildLeagueInfoData += OnReceiveInfoData;
        Data.ReceivedGuildLeagueListData += OnReceiveListData;

        infoData = UIModelManager.ClubBattleInfo;
        
        VP = vp;
        VP.RewardButton.Clicked += ReferenceManager.ShowClubLeagueInfoPopupFromClubBattle;
        VP.RewardButton2.Clicked += ReferenceManager.ShowClubLeagueInfoPopupFromClubBattle;
        VP.ClubBattleInProgressVP.JoinButton.Clicked += OnClickJoinBattleButton;
        VP.ClubBattleInProgressVP.LeaveButton.Clicked += OnClickLeaveBattleButton;
        VP.ClubBattleInProgressVP.MatchingAnimationVP.FinishedMatchingAnimation += MatchingAnimationFinished;
        
        clubBattleMemberList = new ClubBattleMemberListController(VP.ClubBattleMemberListVP);
    }

    public override void Unsubscribe()
    {
        ReferenceManager.LeagueMatchRegisterData -= OnReceiveJoinBattleResult;
        ReferenceManager.LeagueMatchInfoData -= OnReceiveLeagueMatchInfo;

        
        if(MonoSingleton<LordeTec.NetData>.Verify())
            LordeTec.NetData.FinishedDownload -= FinishedImageDownload;
        
        Data.ReceivedGuildLeagueInfoData -= OnReceiveInfoData;
        Data.ReceivedGuildLeagueListData -= OnReceiveListData;

        clubBattleMemberList.Unsubscribe();
        
        // The in-progress view and its animation view are null-checked before the handler is
        // removed.
        if(VP.ClubBattleInProgressVP != null && VP.ClubBattleInProgressVP.MatchingAnimationVP != null)
            VP.ClubBattleInProgressVP.MatchingAnimationVP.FinishedMatchingAnimation -= MatchingAnimationFinished;
    }

    public override void ShowView()
    {
        VP.Show();
        
        base.ShowView();
    }

    protected override void InitData()
    {
        // Every showing starts in the not-joined state, with Join enabled and Leave disabled.
        Data.IsJoinGameState = false;
        VP.ClubBattleInProgressVP.JoinButton.Enable();
        VP.ClubBattleInProgressVP.LeaveButton.Disable();
        
        receivedData = new bool[2];

        VP.RequestLeagueInfoUpdate();
    }

    public override void HideView()
    {
        base.HideView();
        
        VP.Hide();
    }

    private void OnReceiveInfoData()
    {
        // Info replies can also come from other screens' requests, so they are ignored while this
        // panel is inactive.
        if (IsActive == false) return;
        
        // Fast path: once the layout for the current status is built, only the parts that change
        // need a refresh.
        switch (Data.BattleStatusData.BattleStatus)
        {
            case BattleStatusType.AfterBattle:
                if (receivedData[0])
                {
                    VP.ClubBattlePrepareVP.UpdateTimer();
                    return;
                }
                break;
            default:
                if (receivedData[1])
                {
                    VP.ClubBattleInProgressVP.Set(Data.BattleStatusData);
                    SetMemberData();
                    return;
                }
                break;
        }
        
        // Full layout: the data area is shown and all three sub-views are hidden, so only the
        // branch below decides what becomes visible.
        VP.Set();
        VP.ClubBattleInProgressVP.Hide();
        VP.ClubBattlePrepareVP.Hide();
        VP.PrepareAnimationVP.Hide();
        
        switch (Data.BattleStatusData.BattleStatus)
        {
            case BattleStatusType.AfterBattle:
                // The prepare view is filled only when this list reply arrives in
                // OnReceiveListData, not here.
                MonoSingleton<LordeTec.NetworkSession>.Instant.On_rq_league_guildlist(1);
                receivedData[0] = true;
                break;
            default:
                VP.ClubBattleInProgressVP.Set(Data.BattleStatusData);
                receivedData[1] = true;
                SetMemberData();
                break;
        }

    }

    private void OnReceiveListData(int type)
    {
        if (IsActive == false) return;
        // Type 0 replies belong to the current-season list and are skipped. Other types update the
        // prepare view only while the status is still AfterBattle.
        if (type == 0) return;
        
        if (Data.BattleStatusData.BattleStatus != BattleStatusType.AfterBattle) return;

        VP.ClubBattlePrepareVP.Set(Data.BattleStatusData);

        // The banner is applied only if an event image is configured and its first texture is no
        // longer UIDefine.WhiteTexture. A download that has not finished yet is handled later by
        // FinishedImageDownload.
        if (infoData.DoesClubBattleEventImageExist && infoData.ClubBattleEventTextures[0].Texture != UIDefine.WhiteTexture)
        {
            VP.ClubBattlePrepareVP.BannerTexture.mainTexture = infoData.ClubBattleEventTextures[0].Texture;
            VP.PrepareAnimationVP.Show();
        }
    }

    private void FinishedImageDownload(int id)
    {
        if (IsActive == false) return;
        
        // Only the download whose id matches the first event texture matters, for example 30000000
        // as assigned by ClubBattleInfoModel.
        if (id != infoData.ClubBattleEventTexturesID[0]) return;
        
        if (infoData.DoesClubBattleEventImageExist && infoData.ClubBattleEventTextures[0].Texture != UIDefine.WhiteTexture)
        {
            VP.ClubBattlePrepareVP.BannerTexture.mainTexture = infoData.ClubBattleEventTextures[0].Texture;
            VP.PrepareAnimationVP.Show();
        }
    }

    private void SetMemberData()
    {
        activeCount = 0;
        // The loop runs over the card count and indexes JoinMemberData with the same index, so
        // JoinMemberData must have at least as many entries as there are cards. A null entry hides
        // its card.
        for (int i = 0; i < VP.ClubBattleMemberListVP.BattleMemberCards().Length; i++)
        {
            if (Data.BattleStatusData.JoinMemberData[i] != null)
            {
                activeCount++;
                VP.ClubBattleMemberListVP.BattleMemberCards()[i].Set(Data.BattleStatusData.JoinMemberData[i]);
            }
            else
            {
                VP.ClubBattleMemberListVP.BattleMemberCards()[i].Hide();
            }
        }

        VP.ClubBattleMemberListVP.NoDataLabel.SetActive(activeCount == 0);
    }

    private void OnClickJoinBattleButton()
    {
        // The join window from PAM is multiplied by 60 before comparing. For example, a window of
        // 10 gives 600, and an ElapseOpenTime of -700 negates to 700, which is greater than 600,
        // so the toast is shown and no request is sent.
        if (-Data.BattleStatusData.ElapseOpenTime > LordeTec.PAM.Instant.GetClubBattleJoinTime() * 60)
        {
            MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000659"));
            return;
        }
        
        // A club that has already reached the next league cannot join, and the toast is formatted
        // with NextLeagueState.
        if (Data.BattleStatusData.MyClubData.ReachedNextLeague == true)
        {
            MonoSingleton<PopupManager>.Instant.AddToastMsg(null, 
                string.Format(Localization.Get("22000686"), Data.BattleStatusData.NextLeagueState));
            return;
        }
        
        // The reply arrives through ReferenceManager.LeagueMatchRegisterData in
        // OnReceiveJoinBattleResult.
        MonoSingleton<LordeTec.NetworkSession>.Instant.On_rq_league_match_register();
    }
    
    private void OnReceiveJoinBattleResult(rs_league_match_register data)
    {
        if (IsActive == false) return;
        
        switch (data.result)
        {
            // Result 0 is success: it swaps the buttons, marks the joined state and refreshes the
            // info. Results 1 to 5 show a toast only, with 4 also refreshing the info, and any
            // other value does nothing.
            case 0:
                RoomUtils.SetGameInfo(0);
                VP.RequestLeagueInfoUpdate();
                VP.ClubBattleInProgressVP.JoinButton.Disable();
                VP.ClubBattleInProgressVP.LeaveButton.Enable();
                Data.IsJoinGameState = true;
                // An extra toast is shown when registration succeeds while the battle is not yet
                // in progress.
                if(Data.BattleStatusData.InProgress == false)
                    MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000621"));
                break;
            case 1:
                MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000622"));
                break;
            case 2:
                MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000623"));
                break;
            case 3:
                MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000624"));
                break;
            case 4:
                VP.RequestLeagueInfoUpdate();
                MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000625"));
                break;
            case 5:
                MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000626"));
                break;
        }
    }
    
    private void OnReceiveLeagueMatchInfo(rs_league_match_info data)
    {
        if (IsActive == false) return;

        // Input is blocked so the player cannot act while the matching animation runs.
        MonoSingleton<PopupManager>.Instant.BlockInput();

        VP.ClubBattleInProgressVP.LeaveButton.Disable();
        VP.ClubBattleInProgressVP.MatchingAnimationVP.Show();
        VP.ClubBattleInProgressVP.MatchingAnimationVP.EnterMatchAnimation();
        VP.ClubBattleInProgressVP.SphereVP.UpdateMaterial();
        VP.ClubBattleInProgressVP.MatchingAnimationVP.Sphere3D.SetActive(true);
        VP.ClubBattleInProgressVP.MatchingAnimationVP.Coin3D.SetActive(false);
    }
    
    private void MatchingAnimationFinished()
    {
        if (IsActive == false) return;
        
        // The game is started only after the matching animation reports that it has finished.
        VP.ClubBattleInProgressVP.MatchingAnimationVP.StartGame();
    }
    
    private void OnClickLeaveBattleButton()
    {
        // Leaving needs confirmation, and LeaveBattle runs only when OK is chosen.
        MonoSingleton<PopupManager>.Instant.AddMsgBoxOkCancel(LeaveBattle, null, Localization.Get("22000627"), GeneralUtils.OK, GeneralUtils.NO, true, true);
    }
    
    private void LeaveBattle()
    {
        // The UI is reset right after the leave request is sent, without waiting for a reply.
        MonoSingleton<LordeTec.NetworkSession>.Instant.On_rq_pvp_leave();
        VP.ClubBattleInProgressVP.JoinButton.Enable();
        VP.ClubBattleInProgressVP.LeaveButton.Disable();
        Data.IsJoinGameState = false;
        VP.RequestLeagueInfoUpdate();
    }

    protected override void ResetData()
    {

    }
}
