/*
 * Popup that wraps the emblem list: InitData shows the list and AfterMoveOut hides it. A click on
 * the change button with ID 0 gives a toast. An emblem equal to the club's current one just closes
 * the popup. A different emblem asks for confirmation with the price from the shop table, and
 * UpdateEmblem then passes the choice to ReferenceManager and closes.
 */
using LordeTec;

public class ClubEmblemRegisterPopupController : PopupController
{
    private ClubEmblemRegisterPopupVP VP;

    private MyClubMenuModel myClubData;
    private ClubEmblemPopupListController emblemListController;

    private BS_SHOPTABLE emblemChangeShopTable;

    private int selectedEmblem;

    public ClubEmblemRegisterPopupController(ClubEmblemRegisterPopupVP popupVP) : base(popupVP)
    {
        ReferenceManager.OpenClubEmblemRegisterPopup += ShowView;

        myClubData = UIModelManager.MyClub;
        // Shop row 110009 supplies the payment type and cost shown in the confirmation message.
        emblemChangeShopTable = TableUtil.shopTable(110009);

        VP = popupVP;
        emblemListController = new ClubEmblemPopupListController(VP.ClubEmblemPopupListVP);

        VP.ClubEmblemPopupListVP.ChangeEmblemButton.Clicked += OnClickChangeEmblemButton;
    }

    public override void Unsubscribe()
    {
        ReferenceManager.OpenClubEmblemRegisterPopup -= ShowView;
        base.Unsubscribe();
    }

    public override void ShowView()
    {
        base.ShowView();
    }

    public override void HideView()
    {
        base.HideView();
    }

    protected override void InitData()
    {
        base.InitData();

        emblemListController.ShowView();
    }

    protected override void AfterMoveOut()
    {
        base.AfterMoveOut();

        emblemListController.HideView();
    }

    private void OnClickChangeEmblemButton()
    {
        // The ID is kept in a field because UpdateEmblem runs later, from the confirm callback,
        // when no button context is available.
        selectedEmblem = (int) UIButtonX.current.ID;

        if (selectedEmblem == 0)
        {
            MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000450"));
            return;
        }

        if (selectedEmblem != myClubData.MyClubData.Emblem)
            MonoSingleton<PopupManager>.Instant.AddMsgBoxOkCancel(
                UpdateEmblem,
                null,
                string.Format(Localization.Get("22000712"), GeneralUtils.ShopPaymentTypeLocalize(emblemChangeShopTable.shop_PaymentType), emblemChangeShopTable.shop_PaymentCost));
        else
            HideView();
    }

    private void UpdateEmblem()
    {
        ReferenceManager.UpdateClubEmblem(selectedEmblem);
        HideView();
    }
}
