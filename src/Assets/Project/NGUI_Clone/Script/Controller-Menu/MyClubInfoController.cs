/*
 * Runs the my-club info panel. InitData asks the server for the account's guild info, and the
 * model's ReceivedGuildData event then fills the view through VP.Set, replacing the loading state
 * that the view's Show sets up. The two message-box buttons switch between the message and intro
 * tabs by position. The leave button opens a confirm box, and on OK the leave request is sent with
 * a loading screen; the result arrives on LeaveGuildData.
 */
using LordeTec;
using UnityEngine;

public class MyClubInfoController : Controller
{
    private MyClubInfoVP VP;
    private MyClubMenuModel Data;
    private UIButtonX currButton; // 현재 버튼     
    private UIButtonX activeButton; // Default 버튼     
    private int currentIndex;

    public MyClubInfoController(MyClubInfoVP vp)
    {
        ReferenceManager.LeaveGuildData += OnReceiveLeaveClubResult;

        Data = UIModelManager.MyClub;
        Data.ReceivedGuildData += OnReceiveGuildData;

        VP = vp;

        VP.LeaveClubButton.Clicked += OnClickLeaveButton;

        for (int i = 0; i < VP.MessageBoxButtons().Length; i++)
        {
            VP.MessageBoxButtons()[i].Clicked += OnClickMessageBoxButton;
        }
    }

    public override void Unsubscribe()
    {
        Data.ReceivedGuildData -= OnReceiveGuildData;
        ReferenceManager.LeaveGuildData -= OnReceiveLeaveClubResult;
    }

    public override void ShowView()
    {
        VP.Show();
        base.ShowView();

        //최초 메시지 박스 탭을 Default로 설정합니다.
        UIButton.current = VP.MessageBoxButtons()[0];
        // Fakes a click on the first button to show its tab, then clears UIButton.current.
        OnClickMessageBoxButton();
        UIButton.current = null;
    }

    protected override void InitData()
    {
        // The guild serial comes from the account profile; the reply reaches OnReceiveGuildData
        // through the model's event.
        MonoSingleton<NetworkSession>.Instant.On_rq_guild_info(MonoSingleton<NetData>.Instant.AccountProfile.account.guildSerial);
    }

    private void OnReceiveGuildData()
    {
        VP.Set(Data.MyClubData);
    }

    public override void HideView()
    {
        base.HideView();
        VP.Hide();
    }

    private void OnClickMessageBoxButton()
    {
        currButton = UIButtonX.current;
        // activeButton is never cleared, so on a later ShowView the simulated click returns here
        // if the first tab was the last one chosen, leaving the tabs as they were.
        if (activeButton == currButton) return;

        for (int i = 0; i < VP.MessageBoxButtons().Length; i++)
        {
            // All tabs are hidden, then only the tab at the clicked button's position is shown;
            // button i pairs with tab i.
            VP.MessageBoxTabs()[i].SetActive(false);

            if (currButton == VP.MessageBoxButtons()[i])
            {
                activeButton = VP.MessageBoxButtons()[i]; // 버튼
                VP.MessageBoxTabs()[i].SetActive(true); // 배경탭
            }
        }
    }

    private void OnClickLeaveButton()
    {
        // LeaveClub runs only when OK is chosen.
        MonoSingleton<PopupManager>.Instant.AddMsgBoxOkCancel(LeaveClub, null, Localization.Get("22000548"), GeneralUtils.OK, GeneralUtils.NO, true, true);
    }

    private void LeaveClub()
    {
        MonoSingleton<NetworkSession>.Instant.On_rq_leave_guild();
        MonoSingleton<PopupManager>.Instant.AddLoadingScreen(true);
    }

    private void OnReceiveLeaveClubResult(rs_leave_guild Data)
    {
        // Handles results the same way as ClubShopMenuController, except that result 0 switches to
        // the no-club menu from this screen.
        if (!IsActive) return;

        switch (Data.result)
        {
            case 0:
                {
                    //Notify ShopMenu Change
                    MonoSingleton<NetworkSession>.Instant.On_rq_item_sale_data();

                    //Refresh MenuMode
                    MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000549"));
                    ReferenceManager.ShowNoClubMenuFromMyClub();
                    break;
                }
            case 1:
                MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000550"));
                break;
            case 2:
                MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000551"));
                break;
            case 3:
                MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000597"));
                break;
            case 4:
                MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000690"));
                break;
            case 7:
                MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000719"));
                break;
            default:
                GeneralUtils.DebugPopup("처리되지 않은 rs_leave_guild Result 값");
                break;
        }
    }

    protected override void ResetData()
    {

    }
}
