
/// <summary>
/// Controller for the shop event popup. The constructor opens it through
/// ReferenceManager.OpenShopEventPopup and routes starter-pack list and purchase replies to the
/// view's handlers. Showing the popup blocks input through PopupManager; both hiding and
/// Unsubscribe clear that block.
/// </summary>
public class ShopEventPopupController : PopupController
{
    private ShopEventPopupVP VP;

    public ShopEventPopupController(ShopEventPopupVP popupVP)
        : base(popupVP)
    {
        VP = popupVP;

        ReferenceManager.OpenShopEventPopup += ShowView;

        MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_starterpack_list += VP.NET_RS_STARTERPACK_LIST;
        MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_purchase_item_event += VP.NET_RS_PURCHASE_ITEM;

        VP.ExitButton.Clicked -= HideView;

    }

    public override void Unsubscribe()
    {
        ReferenceManager.OpenShopEventPopup -= ShowView;

        //입력 방지 UI 없애기
        MonoSingleton<PopupManager>.Instant.InputBlocked = false;

        // The input block is cleared above whether or not the session passes Verify; this check
        // only gates removing the two handlers.
        if (MonoSingleton<LordeTec.NetworkSession>.Verify())
        {
            MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_starterpack_list -= VP.NET_RS_STARTERPACK_LIST;
            MonoSingleton<LordeTec.NetworkSession>.Instant.Event.rs_purchase_item_event -= VP.NET_RS_PURCHASE_ITEM;
        }

        base.Unsubscribe();
    }

    public override void ShowView()
    {
        base.ShowView();

        //입력 방지 UI 표시
        MonoSingleton<PopupManager>.Instant.InputBlocked = true;
    }


    public override void HideView()
    {
        //입력 방지 UI 없애기
        MonoSingleton<PopupManager>.Instant.InputBlocked = false;

        base.HideView();
    }

    protected override void InitData()
    {
        base.InitData();
    }
}
