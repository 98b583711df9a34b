/*
 * Hosts five club screens laid side by side and slides one container between them. Each screen's
 * slot in menuControllers picks its offset in myClubsMenuPositions, so the two arrays must keep
 * the same order. ReferenceManager events and the back action call ShowClubMenu. ShowClubMenu
 * shows the target screen at once, tweens the container, and hides the old screen only when the
 * tween ends. The animatingMenu flag drops any other transition or back request during the slide.
 * The shop alarm callback reads gacha counts and timers from ShopProducts to light the shop button
 * on the my-club screen.
 */
using UnityEngine;
using System;
using LordeTec;

public sealed class ClubMenuController : ComponentMenuController {

    ClubMenuVP VP;
    ManagementMenuModel ManagementData;

    Controller currentController;

    Controller creationMenu;
    Controller noClubMenu;
    Controller myClubMenu;
    Controller shopClubMenu;
    Controller managementMenu;

    Controller[] menuControllers;

    ProfileAccount profileAccount;

    /// <summary>
    /// True from the start of a slide until OnFinishShowMenu runs; requests made meanwhile are
    /// dropped, not queued.
    /// </summary>
    bool animatingMenu;
    Controller currController, previousCurrController;

    /// <summary>
    /// One offset per entry of menuControllers, each 1280 units to the left of the last:
    /// shopClubMenu sits at index 3, so its offset is (-3840, 0).
    /// </summary>
    Vector3[] myClubsMenuPositions = new Vector3[] { Vector3.zero, new Vector3(-1280, 0), new Vector3(-2560, 0), new Vector3(-3840, 0), new Vector3(-5120, 0) };

    public ClubMenuController(ClubMenuVP vp) : base(vp) {
            ReferenceManager.OpenClubMenu += ShowView;
            ReferenceManager.OpenClubManagementMenu += ShowClubManagement;
            ReferenceManager.OpenClubCreationMenu += ShowClubCreation;
            ReferenceManager.OpenMyClubMenuFromCreation += ClubCreationSuccess;
            ReferenceManager.OpenMyClubMenuFromManagement += CancelClubManagement;
            ReferenceManager.OpenMyClubMenuFromNoClub += ClubJoinSuccess;
            ReferenceManager.OpenClubShop += ShowClubShop;
            ReferenceManager.OpenNoClubMenuFromClubManagement += ShowNoClubFromClubManagement;
            ReferenceManager.OpenNoClubMenuFromMyClub += ShowNoClubFromMyClub;
            ReferenceManager.OpenNoClubMenuFromClubShop += ShowNoClubFromClubShop;

        ManagementData = UIModelManager.ManagementMenu;
        VP = vp;

        creationMenu = new CreationMenuController(VP.CreationMenuVP);
        noClubMenu = new NoClubMenuController(VP.NoClubMenuVP);
        myClubMenu = new MyClubMenuController(VP.MyClubMenuVP);
        shopClubMenu = new ClubShopMenuController(VP.ClubShopMenuVP);
        managementMenu = new ManagementMenuController(VP.ManagementMenuVP);

        // This order sets each screen's index into myClubsMenuPositions.
        menuControllers = new Controller[] { creationMenu, noClubMenu, myClubMenu, shopClubMenu, managementMenu };

        foreach (Controller c in menuControllers)
            c.HideView();

        profileAccount = MonoSingleton<NetData>.Instant.AccountProfile.account;
        if (ScriptSingleton<ShopProducts>.Verify())
        {
            // Runs once now so the alarm state is correct before ShopProducts calls it later.
            CallBackClubShopAlram();
            ScriptSingleton<ShopProducts>.Instant.RegisterAlarmClubShopButton(CallBackClubShopAlram);
        }
    }

    public override void Unsubscribe() {
            ReferenceManager.OpenClubMenu -= ShowView;
            ReferenceManager.OpenClubManagementMenu -= ShowClubManagement;
            ReferenceManager.OpenClubCreationMenu -= ShowClubCreation;
            ReferenceManager.OpenMyClubMenuFromCreation -= ClubCreationSuccess;
            ReferenceManager.OpenMyClubMenuFromManagement -= CancelClubManagement;
            ReferenceManager.OpenMyClubMenuFromNoClub -= ClubJoinSuccess;
            ReferenceManager.OpenClubShop -= ShowClubShop;
            ReferenceManager.OpenNoClubMenuFromClubManagement -= ShowNoClubFromClubManagement;
            ReferenceManager.OpenNoClubMenuFromMyClub -= ShowNoClubFromMyClub;
            ReferenceManager.OpenNoClubMenuFromClubShop -= ShowNoClubFromClubShop;

        foreach (Controller c in menuControllers)
            c.Unsubscribe();

        base.Unsubscribe();
    }

    public override void ShowView()
    {
        VP.Show();
        base.ShowView();
    }

    public override void HideView()
    {
        // A back request during a slide is ignored.
        if (animatingMenu) return;

        // A back request steps back inside the club screens before closing the menu. Management
        // and creation ask for confirmation first, the shop slides back to my club, and only the
        // my-club or no-club screen closes the whole menu.
        if (managementMenu.IsActive) CancelClubManagementPopup();
        else if (creationMenu.IsActive) CancelClubCreationPopup();
        else if (shopClubMenu.IsActive) HideClubShop();
        else {
            ScriptSingleton<GlobalChattingManager>.Instant.Close();
            base.HideView();
        }
        VP.BottomTrn.gameObject.SetActive(false);
    }

    protected override void AfterMoveOut()
    {
        base.AfterMoveOut();

        // currentController is set in InitData; the slide transitions change currController
        // instead.
        currentController.HideView();
        VP.Hide();
    }

    protected override void InitData()
    {
        var guildSerial = profileAccount.guildSerial;
        // A guild serial of 0 opens the no-club screen; any other value opens my club.
        if (guildSerial == 0) currentController = noClubMenu;
        else currentController = myClubMenu;

        // Jumps straight to the slot with no tween: noClubMenu at index 1 puts the container at
        // (-1280, 0).
        VP.MenuAnimation.value = myClubsMenuPositions[Array.IndexOf(menuControllers, currentController)];
        currentController.ShowView();

        if (currentController == noClubMenu) VP.TitleLabel.text = GeneralUtils.GetMenuTitle(UIDefine.ClubMenuTitle, UIDefine.ClubJoin);
        else if (currentController == myClubMenu) VP.TitleLabel.text = GeneralUtils.GetMenuTitle(UIDefine.ClubMenuTitle, UIDefine.ClubMain);
    }
    // Event Handler

    void CancelClubManagementPopup()
    {
        if (!managementMenu.IsActive || animatingMenu) return;
        // Leaving without unsaved info or emblem changes skips the confirmation box.
        if (!ManagementData.IsDataEdited && !ManagementData.IsEmblemEdited)
        {
            CancelClubManagement();
        }
        else
        {
            // Only the OK choice leaves management; cancel keeps the screen as it is.
            MonoSingleton<PopupManager>.Instant.AddMsgBoxOkCancel(CancelClubManagement, null, Localization.Get("22000577"), GeneralUtils.OK, GeneralUtils.NO, true, true);
        }
    }

    void CancelClubManagement()
    {
        ShowClubMenu(myClubMenu, managementMenu);
    }

    void CancelClubCreationPopup()
    {
        if (!creationMenu.IsActive || animatingMenu) return;
        MonoSingleton<PopupManager>.Instant.AddMsgBoxOkCancel(CancelClubCreation, null, Localization.Get("22000578"), GeneralUtils.OK, GeneralUtils.NO, true, true);
    }

    void CancelClubCreation()
    {
        ShowClubMenu(noClubMenu, creationMenu);
    }

    void HideClubShop()
    {
        ShowClubMenu(myClubMenu, shopClubMenu);
    }

    void ShowClubManagement()
    {
        ShowClubMenu(managementMenu, myClubMenu);
    }

    void ShowClubCreation()
    {
        ShowClubMenu(creationMenu, noClubMenu);
    }

    void ClubCreationSuccess()
    {
        ShowClubMenu(myClubMenu, creationMenu);
    }

	void ClubJoinSuccess()
	{
		ShowClubMenu(myClubMenu, noClubMenu);
	}

    void ShowClubShop()
    {
        ShowClubMenu(shopClubMenu, myClubMenu);
    }

    void ShowNoClubFromClubManagement()
    {
        ShowClubMenu(noClubMenu, managementMenu);
    }

    void ShowNoClubFromMyClub()
    {
        ShowClubMenu(noClubMenu, myClubMenu);
    }

    void ShowNoClubFromClubShop()
    {
        ShowClubMenu(noClubMenu, shopClubMenu);
    }

    void ShowClubMenu(Controller showingController, Controller hidingController)
    {
        // Ignored while another slide runs or when the screen to hide is not the active one, so a
        // stale event cannot move the menu.
        if (animatingMenu || !hidingController.IsActive) return;
        
        animatingMenu = true;

        previousCurrController = hidingController;
        currController = showingController;

        // Tweens from the hidden screen's slot to the shown one's. For ShowClubShop that is index
        // 2 to index 3, from (-2560, 0) to (-3840, 0).
        TweenUtils.Set(VP.MenuAnimation, myClubsMenuPositions[Array.IndexOf(menuControllers, previousCurrController)], myClubsMenuPositions[Array.IndexOf(menuControllers, currController)], AnimationDuration, UITweener.Method.Linear);

        VP.MenuAnimation.SetOnFinished(OnFinishShowMenu);
        // The bottom bar only appears for the shop screen, and its tween restarts from the
        // beginning each time.
        if (showingController == shopClubMenu)
        {
            VP.BottomTrn.gameObject.SetActive(true);
            VP.BottomTween.ResetToBeginning();
            VP.BottomTween.PlayForward();
        }
        else
        {
            VP.BottomTrn.gameObject.SetActive(false);
        }
        // Shown before the slide so both screens are visible while the container moves.
        currController.ShowView();
    }

    void OnFinishShowMenu()
    {
        // The old screen is hidden only after the slide ends, and the flag is cleared last so new
        // transitions wait for this cleanup.
        previousCurrController.HideView();
        UpdateTitleLabel();
        animatingMenu = false;
    }

    void UpdateTitleLabel()
    {
        if (currController == creationMenu) VP.TitleLabel.text = GeneralUtils.GetMenuTitle(UIDefine.ClubMenuTitle, UIDefine.ClubCreation);
        else if (currController == noClubMenu) VP.TitleLabel.text = GeneralUtils.GetMenuTitle(UIDefine.ClubMenuTitle, UIDefine.ClubJoin);
        else if (currController == myClubMenu) VP.TitleLabel.text = GeneralUtils.GetMenuTitle(UIDefine.ClubMenuTitle, UIDefine.ClubMain);
        else if (currController == shopClubMenu) VP.TitleLabel.text = GeneralUtils.GetMenuTitle(UIDefine.ClubMenuTitle, UIDefine.ClubShop);
        else if (currController == managementMenu) VP.TitleLabel.text = GeneralUtils.GetMenuTitle(UIDefine.ClubMenuTitle, UIDefine.ClubManagement);
    }

    void CallBackClubShopAlram()
    {
        if (VP != null)
        {
            ClubGachaMenuController gachaMenu = ((ClubShopMenuController)shopClubMenu).clubGachaMenu as ClubGachaMenuController;
            // Each state needs a count above zero and VerifyClubGachaTimer returning false for the
            // same index; index 0 feeds gachaState and index 1 feeds rareGachaState.
            bool gachaState = ScriptSingleton<ShopProducts>.Instant.ClubGachaCount(0) > 0 && !ScriptSingleton<ShopProducts>.Instant.VerifyClubGachaTimer(0);
            bool rareGachaState = ScriptSingleton<ShopProducts>.Instant.ClubGachaCount(1) > 0 && !ScriptSingleton<ShopProducts>.Instant.VerifyClubGachaTimer(1);
            gachaMenu.SetAlramState(gachaState, rareGachaState);
            // The my-club shop button alarm is on when either state is true.
            VP.MyClubMenuVP.ShopButtonAlarm.SetActive(gachaState || rareGachaState);
        }
    }

    protected override void ResetData()
    {

    }
}
