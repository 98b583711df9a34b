/*
 * Runs the tabbed club battle ranking menu. Each sorting button selects a tab index, data for that
 * index is requested from the server once and then served from a cached flag, and the list is
 * filled only when both the move-in animation and the data are ready. Tab 0 while LeagueState is 0
 * reads the paged rankClubList, and every other case reads BattleClubDatas at the tab index. The
 * list and info controllers are created here and are shown or torn down together with this menu.
 */
using UnityEngine;
using LordeTec;

public class ClubBattleMenuController : LobbyMenuController
{
    private ClubBattleMenuVP VP;
    private ClubBattleMenuModel Data;

    private ClubBattleListController clubBattleListController;
    private ClubBattleInfoController clubBattleInfoController;

    /// <summary>
    /// ShowListData needs both flags to be true, and HideView clears both so the next opening waits
    /// again for the animation and the data.
    /// </summary>
    private bool isAnimationFinished = false;
    private bool isDataReady = false;
    
    private UIButtonX currButton;
    private UIButtonX activeButton;

    private bool firstTimeDataLoad = false;
    
    private int currentIndex;
    
    /// <summary>
    /// One received flag per tab, indexed by tab number, so the tab count must not exceed the array
    /// length. InitData replaces the array, so every opening requests the tabs again.
    /// </summary>
    private bool[] receivedData = new bool[3];
    
    /* Constructor & Destoryer */
    public ClubBattleMenuController(ClubBattleMenuVP lobbyMenuVP) : base(lobbyMenuVP)
    {
        Data = UIModelManager.ClubBattle;
        Data.ReceivedGuildLeagueListData += ReceivedGuildLeagueListData;

        VP = lobbyMenuVP;

        for (int i = 0; i < VP.SortingButtons().Length; i++)
        {
            VP.SortingButtons()[i].Clicked += OnClickCategoryButton;
        }

        clubBattleListController = new ClubBattleListController(VP.ClubBattleListVP);
        clubBattleInfoController = new ClubBattleInfoController(VP.ClubBattleInfoVP);
    }

    public override void Unsubscribe()
    {
        Data.ReceivedGuildLeagueListData -= ReceivedGuildLeagueListData;

        clubBattleListController.Unsubscribe();
        clubBattleInfoController.Unsubscribe();
    }

    /* Interface implement */
    public override void ShowView()
    {
        base.ShowView(); 
    }

    protected override void InitData()
    {
        clubBattleListController.ShowView();
        clubBattleInfoController.ShowView();
        
        receivedData = new bool[3];
        
        activeButton = null;
        // Selects the first tab as if it were clicked: activeButton is cleared so the same-button
        // check does not return, and current is set only for this call.
        UIButton.current = VP.SortingButtons()[0];
        OnClickCategoryButton();
        UIButton.current = null;
    }

    public override void HideView()
    {
        isAnimationFinished = false;
        isDataReady = false;
        Data.isEndData = false;
        
        base.HideView();
    }

    private void OnClickCategoryButton()
    {
        currButton = UIButtonX.current;
        
        // Clicking the tab that is already active does nothing.
        if(activeButton == currButton)
            return;

        GeneralUtils.StopIfMoving(VP.ClubBattleListVP.ScrollView);
        clubBattleListController.ResetToTop();
        
        firstTimeDataLoad = true;
        
        for (int i = 0; i < VP.SortingButtons().Length; i++)
        {
            VP.SortingTabs()[i].SetActive(false);

            if (currButton == VP.SortingButtons()[i])
            {
                activeButton = VP.SortingButtons()[i];
                VP.SortingTabs()[i].SetActive(true);
                currentIndex = i;
                
                // The send counter is reset only when the first tab is chosen.
                if (currentIndex == 0)
                    Data.requsetSendCount = 0;
                
                clubBattleListController.InitData();

                RequestGuildListData(i);
            }
        }
    }

    private void RequestGuildListData(int index)
    {
        // For tab 0 with LeagueState 0, the paged list is cleared and its first page is requested.
        // The flag check below still runs for this tab.
        if (index == 0 && Data.LeagueState == 0)
        {
            Data.rankClubList.Clear();
            Data.RequestGuildList();
        }

        // A cached tab replays the handler at once instead of asking the server again.
        if (receivedData[index] == true)
        {
            ReceivedGuildLeagueListData(index);
        }
        else
        {
            MonoSingleton<NetworkSession>.Instant.On_rq_league_guildlist(index);
        }
    }

    private void ReceivedGuildLeagueListData(int type)
    {
        // The flag is recorded before the active and tab checks, so a reply for a hidden or other
        // tab still counts as cached.
        receivedData[type] = true;
        
        if (IsActive == false) return;
        if (type != currentIndex) return;
        
        // In paged mode the list is not shown until rankClubList has at least one entry.
        if (type == 0 && Data.LeagueState == 0 && Data.rankClubList.Count == 0)
        {
            return;
        }
        
        isDataReady = true;
        ShowListData();
    }
    
    public void AnimationFinished()
    {
        isAnimationFinished = true;
        ShowListData();
    }

    private void ShowListData()
    {
        if (isAnimationFinished == false || isDataReady == false) return;
        
        if (Data.LeagueState == 0 && currentIndex == 0)
        {
            // CurrClubData is pointed at the source list for the chosen tab, and PopulateData and
            // UpdateData then read from it.
            Data.CurrClubData = Data.rankClubList;
            clubBattleListController.PopulateData(currentIndex);
        }
        else
        {
            Data.CurrClubData = Data.BattleClubDatas[currentIndex];
            clubBattleListController.PopulateData(currentIndex);
        }
        
        clubBattleListController.UpdateData();
    }

    /// <summary>
    /// Returns to the first tab, using the same simulated click as InitData.
    /// </summary>
    public void ResetList()
    {
        activeButton = null;
        UIButton.current = VP.SortingButtons()[0];
        OnClickCategoryButton();
        UIButton.current = null;
    }
    
    /* Method & Event */
    protected override void ResetData()
    {
    }

}
