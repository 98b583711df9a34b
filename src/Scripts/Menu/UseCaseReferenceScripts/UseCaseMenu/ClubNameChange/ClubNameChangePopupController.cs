/*
 * Popup for entering a club name, used both while creating a club and when renaming one. The open
 * event passes a flag to the private ShowView, which stores the mode and opens the view. The input
 * is pre-filled with the creation default or with the current club name. On register, the trimmed
 * text is rejected if it is empty or the default name. In creation mode it is saved at once. A
 * changed name is saved only after a cost confirmation, and an unchanged name just closes the
 * popup.
 */
using UnityEngine;
using LordeTec;

public class ClubNameChangePopupController : PopupController
{
    private ClubNameChangePopupVP VP;
    
    private MyClubMenuModel myClubData;
    private CreationMenuModel creationMenuData;
    
    private BS_SHOPTABLE nameChangeShopTable;

    private bool isCreationMenu;

    private string clubNameText;
    
    public ClubNameChangePopupController(ClubNameChangePopupVP popupVP) : base(popupVP)
    {
        ReferenceManager.OpenClubNameRegisterPopup += ShowView;
        
        myClubData = UIModelManager.MyClub;
        creationMenuData = UIModelManager.CreationMenu;
        nameChangeShopTable = TableUtil.shopTable(110005);

        VP = popupVP;
        VP.ClubNameRegisterButton.Clicked += OnClickNicknameRegisterButton;
    }

    public override void Unsubscribe()
    {
        ReferenceManager.OpenClubNameRegisterPopup -= ShowView;
        base.Unsubscribe();
    }

    private void ShowView(bool isCreationmenu)
    {
        // The mode is kept in a field because the register click reads it later to decide whether
        // to charge.
        isCreationMenu = isCreationmenu;

        if(isCreationMenu)
            InitDataForCreationMenu();
        else
            InitDataForManagementMenu();
    }
        
    public override void ShowView()
    {
        base.ShowView();
    }

    public override void HideView()
    {
        base.HideView();
    }

    private void InitDataForCreationMenu()
    {
        ShowView();

        // Creation mode sets only the input's default text and leaves the label as it was.
        VP.ClubNameInput.defaultText = creationMenuData.DefaultClubData.Name;
    }

    private void InitDataForManagementMenu()
    {
        ShowView();

        VP.ClubNameInput.defaultText = myClubData.MyClubData.Name;
        VP.ClubNameLabel.text = myClubData.MyClubData.Name;
    }

    protected override void InitData()
    {
        base.InitData();
    }

    private void OnClickNicknameRegisterButton()
    {
        // Reads the label, not the input, and writes the trimmed text back so that the display
        // matches what gets submitted.
        clubNameText = VP.ClubNameLabel.text.Trim();
        VP.ClubNameLabel.text = clubNameText;

        if (string.IsNullOrEmpty(clubNameText) || clubNameText == UIDefine.DefaultClubName)
        {
            MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000697"));
            return;
        }

        if (isCreationMenu)
            ClubNameChange();
        else if (clubNameText != myClubData.MyClubData.Name)
            MonoSingleton<PopupManager>.Instant.AddMsgBoxOkCancel(
                ClubNameChange,
                null,
                string.Format(Localization.Get("22000698"), GeneralUtils.ShopPaymentTypeLocalize(nameChangeShopTable.shop_PaymentType), nameChangeShopTable.shop_PaymentCost));
        else if (clubNameText == myClubData.MyClubData.Name)
            HideView();
    }

    /// <summary>
    /// Called directly and also as the confirm callback, so it takes the name from clubNameText
    /// instead of a parameter.
    /// </summary>
    private void ClubNameChange()
    {
        ReferenceManager.UpdateClubName(clubNameText);
        HideView();
    }
}
