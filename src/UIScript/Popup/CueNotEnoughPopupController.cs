/*
 * Shows a popup when a cue upgrade lacks material cues. It fills the popup's image, star grade and
 * required count from the shared upgrade-menu model, and its button sends the player to a shop.
 * The constructor ties opening to the OpenCueNotEnoughPopup event, and Unsubscribe detaches it.
 */
using UnityEngine;
using LordeTec;

public class CueNotEnoughPopupController : PopupController
{
    private CueNotEnoughPopupVP VP;
    private UpgradeMenuModel Data;

    public CueNotEnoughPopupController(CueNotEnoughPopupVP popupVP) : base(popupVP)
    {
        ReferenceManager.OpenCueNotEnoughPopup += this.ShowView;

        VP = popupVP;
        Data = UIModelManager.UpgradeMenu;
        VP.ShopButton.Clicked += this.OnClickShopButton;
    }

    public override void Unsubscribe()
    {
        ReferenceManager.OpenCueNotEnoughPopup -= this.ShowView;
        base.Unsubscribe();
    }

    protected override void InitData()
    {
        // Every value is read from the shared UpgradeMenu model when the data is set, so the popup
        // shows whatever that model holds at that moment.
        this.VP.CueImage.mainTexture = Data.MaterialCueImage;
        this.VP.CueGradeNumberLabel.text = Data.MaterialCueGradeNumber + UIDefine.StarString;
        this.VP.RequiredCueLabel.text = Data.MaterialCueName + " " + Data.MaterialRequiredNumber + UIDefine.CountString;

        CueUtils.SetCueGrade(this.VP.GradeTransform, Data.MaterialCueGradeNumber);
    }

    public override void ShowView()
    {
        base.ShowView();
    }

    public override void HideView()
    {
        base.HideView();
    }

    private void OnClickShopButton()
    {
        HideView();

        // An Arena_Type of 0 returns to the normal cue upgrade menu through the shop; any other
        // value returns to the arena cue upgrade menu through the arena shop.
        if (Data.Arena_Type == 0)
        {
            MonoSingleton<BackButtonManager>.Instant.ReturnMenuName = "CueUpgradeMenu";
            MonoSingleton<BackButtonManager>.Instant.PreviousMenu = UIControllerManager.Instant.ShopMenu;
        }
        else
        {
            MonoSingleton<BackButtonManager>.Instant.ReturnMenuName = "ArenaCueUpgradeMenu";
            MonoSingleton<BackButtonManager>.Instant.PreviousMenu = UIControllerManager.Instant.ArenaShop;
        }

        MonoSingleton<BackButtonManager>.Instant.PreviousMenuSwitch = BackButtonManager.MenuSwitch.Idle;
        // CloseLatestUI is called twice in a row, so two of the latest UI entries are closed
        // rather than one.
        MonoSingleton<BackButtonManager>.Instant.CloseLatestUI();
        MonoSingleton<BackButtonManager>.Instant.CloseLatestUI();
    }
}
