/*
 * View of the PvP trophy shop menu. It holds the three sub-views, the header currency objects, the
 * tab toggles and the roulette alarm. Show resets the tabs so the special tab opens, or the avatar
 * tab when arriving from the profile. Toggle_ShopType shows the sub-controller for the tab that
 * was turned on and hides the other two.
 */
using UnityEngine;
using LordeTec;

public class PvPShopMenuVP : ComponentMenuVP
{
    [Header("ViewPresentations")]
    public PvPShopCuePiecesVP PvPShopCuePiecesVP;
    public PvPShopAvatarVP PvPShopAvatarVP;
    public PvPShopMessageVP PvPShopMessageVP;

    [Header("Top Categories")]
    public GameObject SilverTrophy;
    public GameObject GoldTrophy;
    public GameObject Crystal;

    [Header("Shop Buttons")]
    public UIToggle Tap_Special;
    public UIToggle Tap_Avatar;
    public UIToggle Tap_Messege;

    [Header("TrophyType Grid")]
    public UIGrid SilverTrophyGrid;
    public UIGrid GoldTrophyGrid;

    [Header("Alarm")]
    public Transform RouletteAlarm;
    public Transform RouletteNoticeTrn;
    public UILabel RouletteNoticeLabel;

    /// <summary>
    /// True while Reset_All_Toggle changes toggles, so Toggle_ShopType ignores those changes.
    /// </summary>
    bool bInitToggle = true;

    public override void Show()
    {
        base.Show();
        Reset_All_Toggle();

        RouletteAlarm.gameObject.SetActive(UIModelManager.EventPagePopupModel.CheckEventPageAlarm(EventPageVP.CurrentMainPage.RoulettePage));

        BackButtonManager.TrophyShop TrophyShopCase = MonoSingleton<BackButtonManager>.Instant.TrophyShopSwitch;
        switch (TrophyShopCase)
        {
            case BackButtonManager.TrophyShop.PROFILE_TO_TROPHY:
                {
                    Tap_Avatar.value = true;
                    Tap_Special.value = false;
                    Tap_Messege.value = false;
                }
                break;
        }
    }

    public override void Hide()
    {
        base.Hide();
    }

    /// <summary>
    /// Turning every tab off needs optionCanBeNone briefly allowed. bInitToggle is cleared before
    /// the special tab is turned on, so that last change does reach Toggle_ShopType and opens the
    /// cue page.
    /// </summary>
    private void Reset_All_Toggle()
    {

        bInitToggle = true;
        Tap_Special.optionCanBeNone = true;
        Tap_Avatar.optionCanBeNone = true;
        Tap_Messege.optionCanBeNone = true;

        Tap_Special.value = false;
        Tap_Avatar.value = false;
        Tap_Messege.value = false;

        Tap_Special.optionCanBeNone = false;
        Tap_Avatar.optionCanBeNone = false;
        Tap_Messege.optionCanBeNone = false;

        bInitToggle = false;
        Tap_Special.value = true;
    }

    public void Toggle_ShopType(UIToggle val)
    {
        if (bInitToggle)
            return;

        if (val.value == true)
        {
            PvPShopMenuController shopMenuController = UIControllerManager.Instant.PvPShopMenuComponent;
            // Dispatch is by the toggle's GameObject name, so renaming a tab object drops it out
            // of these cases.
            switch (val.name)
            {
                case "Tap_Special":
                    shopMenuController.cuePiecesController.ShowView();
                    // Shows the gold trophy grid of the cue page.
                    shopMenuController.cuePiecesController.Set_GridShow(2);
                    shopMenuController.cuePiecesController.Reset_ScrollView();

                    shopMenuController.messageController.HideView();
                    shopMenuController.avatarController.HideView();

                    break;

                case "Tap_Avatar":
                    // When avatars are disabled, only a toast is shown and the other pages stay as
                    // they were.
                    if (!PAM.Instant.isEnableAvatar())
                    {
                        MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("11500008"));
                        return;
                    }

                    shopMenuController.avatarController.ShowView();

                    shopMenuController.cuePiecesController.HideView();
                    shopMenuController.messageController.HideView();

                    break;

                case "Tap_Messege":
                    shopMenuController.messageController.ShowView();

                    shopMenuController.cuePiecesController.HideView();
                    shopMenuController.avatarController.HideView();

                    break;
            }
        }
    }

    /// <summary>
    /// Opens the event popup and turns it to the roulette page; does nothing while this view is
    /// inactive.
    /// </summary>
    public void OnClick_EventPageRoulette()
    {
        if (!IsActive)
            return;

        ReferenceManager.ShowEventPagePopup();
        UIControllerManager.Instant.EventPageVP.Setting_MainPage(EventPageVP.CurrentMainPage.RoulettePage, 0);
    }
}
