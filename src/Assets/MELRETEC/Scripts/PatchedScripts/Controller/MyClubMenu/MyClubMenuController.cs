/*
 * Drives the my-club menu. It wires the menu buttons and owns an info controller plus two
 * wrap-content list controllers, one for members and one for history, switching between the lists
 * with the sorting buttons. Data arrives through UIModelManager.MyClub events: each arrival sets a
 * per-list received flag, and the list is populated only while the menu is active and that list is
 * the one showing. Switching tabs either requests data from the network or, once the data has
 * arrived, replays the matching received handler. A donation result shows a toast, and a
 * successful donation forces the member tab to reload.
 */
using UnityEngine;

public class MyClubMenuController : Controller
{
    MyClubMenuVP VP;
    MyClubMenuModel Data;
    MyClubInfoController myClubInfoController;
    MyClubMemberListController myClubMemberListController;
    MyClubHistoryListController myClubHistoryListController;

    ProfileAccount myAccount;
    UIButtonX currButton;
    UIButtonX activeButton;
    /// <summary>
    /// List controller currently shown; null until the first tab switch, so the first switch has
    /// nothing to hide.
    /// </summary>
    WrapContentController currController;

    /// <summary>
    /// Index of the list on screen; the received handlers compare against it before populating.
    /// </summary>
    int currentIndex;

    /// <summary>
    /// Index i in these arrays pairs with SortingButtons()[i] and SortingTabs()[i]; the constructor
    /// replaces them with the member list at 0 and the history list at 1.
    /// </summary>
    WrapContentController[] listControllers = new WrapContentController[2];
    WrapContentVP[] listVPs = new WrapContentVP[2];

    /// <summary>
    /// The list most recently populated; the received handlers skip populating again while it still
    /// points at the same list.
    /// </summary>
    WrapContentController currPopuplatedList;
    /// <summary>
    /// Per list index, true once that list's data has arrived at least once.
    /// </summary>
    bool[] receivedData = new bool[2];

    //===========================================================
    public MyClubMenuController(MyClubMenuVP vp)
    {
        ReferenceManager.DonateGuildData += AttendanceCheckResult;
        LordeTec.NetworkSession.Instant.Event.rs_guild_chat_event += NET_RS_SEND_CHAT;

        this.Data = UIModelManager.MyClub;
        Data.ReceivedGuildMemberData += ReceivedClubMemberData;
        Data.ReceivedGuildHistoryData += ReceivedClubHistoryData;

        this.VP = vp;
        VP.ManageClubButton.Clicked += OnClickManagementButton;
        VP.BonusClubButton.Clicked += OnClickBonusButton;
        VP.ShopClubButton.Clicked += OnClickShopButton;

        // Every sorting button shares one handler, which tells them apart by reading the current
        // button.
        for(int i=0; i<VP.SortingButtons().Length; i++)
        {
            VP.SortingButtons()[i].Clicked += OnClickCategoryButton;
        }

        myClubInfoController = new MyClubInfoController(VP.MyClubInfoVP);
        myClubMemberListController = new MyClubMemberListController(VP.MyClubMemberListVP);
        myClubHistoryListController = new MyClubHistoryListController(VP.MyClubHistoryListVP);
        listControllers = new WrapContentController[] { myClubMemberListController, myClubHistoryListController };
        listVPs = new WrapContentVP[] { VP.MyClubMemberListVP, VP.MyClubHistoryListVP };

        // Both lists start hidden and are shown only when a tab is chosen.
        foreach(WrapContentController wController in listControllers) { wController.HideView(); }

        myAccount = LordeTec.NetData.Instant.AccountProfile.account;
    }

    //===========================================================
    public override void Unsubscribe()
    {
        ReferenceManager.DonateGuildData -= AttendanceCheckResult;

        Data.ReceivedGuildMemberData -= ReceivedClubMemberData;
        Data.ReceivedGuildHistoryData -= ReceivedClubHistoryData;

        myClubInfoController.Unsubscribe();

        foreach (WrapContentController wController in listControllers) { wController.Unsubscribe(); }
    }

    //===========================================================
    public override void ShowView()
    {
        VP.Show();

        base.ShowView();
    }

    //===========================================================
    protected override void InitData()
    {
        // Clearing currPopuplatedList lets the next data arrival populate again.
        receivedData = new bool[3];
        currPopuplatedList = null;

        // The manage button stays hidden until member data shows the account is leader or agent.
        VP.ManageClubButton.gameObject.SetActive(false);

        myClubInfoController.ShowView();

        // Clearing activeButton keeps OnClickCategoryButton from returning early when the first
        // tab is already the active one.
        activeButton = null;
        // 인포 버튼 클릭
        UIButton.current = VP.SortingButtons()[0];
        // UIButton.current is set to the first sorting button around this call because the handler
        // picks its tab from the current button; it is cleared afterward.
        OnClickCategoryButton();
        UIButton.current = null;
    }

    //===========================================================
    public override void HideView()
    {
        // Global chat is closed before the base hide and the child views.
        ScriptSingleton<GlobalChattingManager>.Instant.Close();

        base.HideView();

        myClubInfoController.HideView();

        VP.Hide();
    }

    //===========================================================
    void OnClickCategoryButton()
    {
        currButton = UIButtonX.current;

        // Clicking the tab that is already active does nothing.
        if (activeButton == currButton)
            return;

        // Every tab is hidden, and then only the one matching the clicked button is shown; if no
        // button matches, all tabs stay hidden and the current controller is unchanged.
        for (int i = 0; i < VP.SortingButtons().Length; i++)
        {
            VP.SortingTabs()[i].SetActive(false);

            if (currButton == VP.SortingButtons()[i])
            {
                if (currController != null)
                {
                    currController.HideView();
                }

                // Relies on listControllers and listVPs having the same order as the sorting
                // buttons.
                currController = listControllers[i];
                currController.ShowView();
                // Stops any scroll motion before snapping the list back to the top.
                GeneralUtils.StopIfMoving(listVPs[i].ScrollView);

                currController.ResetToTop();

                activeButton = VP.SortingButtons()[i];
                VP.SortingTabs()[i].SetActive(true);
                currentIndex = i;

                currController.InitData();
                RequestListData(i);
            }
        }
    }

    //===========================================================
    void RequestListData(int index)
    {
        // On the first visit, index 1 sends a history request and index 0 sends nothing, because
        // the model requests members itself after parsing guild info. Once data has arrived, the
        // matching handler is called directly, and it populates only if that list isn't already
        // the populated one.
        if (!receivedData[index])
        {
            switch (index)
            {
                case 0:
                    break;

                case 1:
                    LordeTec.NetworkSession.Instant.On_rq_guild_history();
                    break;
            }
        }
        else
        {
            switch (index)
            {
                case 0:
                    ReceivedClubMemberData();
                    break;

                case 1:
                    ReceivedClubHistoryData();
                    break;
            }
        }
    }

    //===========================================================
    void AttendanceCheckResult(rs_donate_guild ProtocolData)
    {
        // Results are ignored while the menu is not active.
        if (!IsActive)
            return;

        // A result other than 0 to 3 shows nothing.
        switch (ProtocolData.result)
        {
            case 0:
                // The success message is filled with the guild points and gold gained.
                MonoSingleton<PopupManager>.Instant.AddToastMsg(null, string.Format(Localization.Get("22000591"), ProtocolData.gainGuildPoint, ProtocolData.gainGold));
                MonoSingleton<JukeBox>.Instant.Play(UIDefine.SFX_EarnCoin, false);

                ReloadClubMemberData();
                break;

            // 이미 출석했음
            case 1:
                MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000553"));
                break;

            // 출석부 만료
            case 2:
                MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000554"));
                break;

            // 출석완료 (서버버그)
            case 3:
                MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000555"));
                break;
        }
    }

    /// <summary>
    /// With receivedData[0] reset to false, the replayed click reaches RequestListData(0), which
    /// sends nothing, so the member list repopulates on the next ReceivedGuildMemberData.
    /// </summary>
    void ReloadClubMemberData()
    {
        myClubInfoController.ShowView();
        activeButton = null;
        currPopuplatedList = null;
        receivedData[0] = false;
        // 인포 버튼 클릭
        UIButton.current = VP.SortingButtons()[0];
        OnClickCategoryButton();
        UIButton.current = null;
    }
    //===========================================================
    void ReceivedClubMemberData()
    {
        receivedData[0] = true;

        if (IsActive && currentIndex == 0)
        {
            if (currPopuplatedList == listControllers[0])
                return;

            currPopuplatedList = listControllers[0];

            // Shown only when the leader or agent serial equals the account's own serial.
            VP.ManageClubButton.gameObject.SetActive(Data.MyClubData.LeaderSerial == myAccount.serialID || Data.MyClubData.AgentSerial == myAccount.serialID);

            currPopuplatedList.PopulateListData();
        }
    }

    //===========================================================
    void ReceivedClubHistoryData()
    {
        receivedData[1] = true;

        if (IsActive && currentIndex == 1)
        {
            if (currPopuplatedList == listControllers[1])
                return;

            currPopuplatedList = listControllers[1];

            currPopuplatedList.PopulateListData();
        }
    }

    //===========================================================
    void OnClickManagementButton()
    {
        ReferenceManager.ShowClubManagementMenu();
    }

    //===========================================================
    void OnClickBonusButton()
    {
        ReferenceManager.ShowClubLeagueInfoPopup();
    }
    //===========================================================
    void OnClickShopButton()
    {
        ReferenceManager.ShowClubShop();

        FlurryEvent.SendFlurryEvent(LOBBY.Club.EventName, LOBBY.Club.Name.Club_Shop.ToString(), "Click");
        FirebaseManager.Instant.Get().SendLogEvent(LOBBY.Club.EventName, LOBBY.Club.Name.Club_Shop.ToString(), "Click");
    }

    //===========================================================
    protected override void ResetData()
    {

    }

    /// <summary>
    /// Rebuilds the chat text list on every guild chat packet; there is no IsActive check, so this
    /// also runs while the menu is hidden.
    /// </summary>
    void NET_RS_SEND_CHAT(rs_guild_chat Protocol)
    {
        VP.TextList.Rebuild();
    }
}
