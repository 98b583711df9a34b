/*
 * Hosts the club shop's category tabs, where each button switches between the gacha and buff
 * sub-menus by position. ShowView closes global chat and selects the first tab by faking a click,
 * and InitData forgets the remembered tab so that this fake click always switches. It also reacts
 * to leave-club results and moves to the no-club menu on result 0.
 */
using UnityEngine;
using LordeTec;

public class ClubShopMenuController : Controller
{
    private ClubShopMenuVP VP;
    private Controller defaultMenu;
    private Controller[] categoryControllers;

    public Controller clubGachaMenu;
    private Controller clubBuffMenu;

    private UIButtonX currButton; // 현재 버튼     
    private UIButtonX activeButton; // Default 버튼     

    public ClubShopMenuController(ClubShopMenuVP vp)
    {
        ReferenceManager.LeaveGuildData += OnReceiveLeaveClubResult;

        VP = vp;

        foreach (UIButtonX category in VP.ShopButtons())
        {
            category.Clicked += OnClickCategoryButton;
        }

        clubGachaMenu = new ClubGachaMenuController(VP.ClubGachaMenuVP);
        clubBuffMenu = new ClubBuffMenuController(VP.ClubBuffMenuVP);

        // The order must match ShopButtons(), because OnClickCategoryButton uses a button's
        // position to pick the controller it shows.
        categoryControllers = new Controller[] { clubGachaMenu, clubBuffMenu };
    }

    public override void Unsubscribe()
    {
        ReferenceManager.LeaveGuildData -= OnReceiveLeaveClubResult;

        // Forwards to each child so that each drops its own subscriptions.
        foreach (Controller subController in categoryControllers)
        {
            subController.Unsubscribe();
        }
    }

    public override void ShowView()
    {
        ScriptSingleton<GlobalChattingManager>.Instant.Close();

        VP.Show();
        base.ShowView();

        //최초 카테고리를 Default로 설정합니다.
        UIButton.current = VP.ShopButtons()[0];
        // UIButton.current is set only for this call, so the handler sees the first button as
        // clicked; it is cleared afterwards.
        OnClickCategoryButton();
        UIButton.current = null;
    }

    public override void HideView()
    {
        base.HideView();
        VP.Hide();
    }

    protected override void InitData()
    {
        // Forgetting the previous tab lets the next simulated click pass the same-button check and
        // show a sub-menu again.
        defaultMenu = null;
        activeButton = null;
    }

    private void OnClickCategoryButton()
    {
        currButton = (UIButtonX)UIButton.current;
        // Clicking the tab that is already active does nothing.
        if (activeButton == currButton) return;

        for (int i = 0; i < VP.ShopButtons().Length; i++)
        {
            // Every tab is reset to the inactive sprite; only the clicked one is then marked
            // active, the previous sub-menu hidden and the sub-menu at the same position shown.
            VP.ShopButtons()[i].normalSprite = "bottomtab_inactive";

            if (currButton == VP.ShopButtons()[i])
            {
                activeButton = VP.ShopButtons()[i];
                activeButton.normalSprite = "bottomtab_active";

                // 기존 활성화되어 있던 컨트롤러를 비활성화
                if (defaultMenu != null)
                {
                    defaultMenu.HideView();
                }

                defaultMenu = categoryControllers[i];
                defaultMenu.ShowView();
            }
        }
    }

    private void OnReceiveLeaveClubResult(rs_leave_guild Data)
    {
        // Ignored while this menu is inactive; MyClubInfoController handles the same event behind
        // the same guard.
        if (!IsActive) return;

        switch (Data.result)
        {
            // Result 0 requests the sale data again, shows a toast and switches to the no-club
            // menu from the club shop.
            case 0:
                {
                    //Notify ShopMenu Change
                    MonoSingleton<NetworkSession>.Instant.On_rq_item_sale_data();

                    //Refresh MenuMode
                    MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000549"));
                    ReferenceManager.ShowNoClubMenuFromClubShop();
                    break;
                }
            // Each listed non-zero code maps to its own toast; any other code raises a debug
            // popup.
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
        // Hides every sub-menu, whichever one was shown.
        for (int i = 0; i < categoryControllers.Length; i++)
        {
            categoryControllers[i].HideView();
        }
    }
}
