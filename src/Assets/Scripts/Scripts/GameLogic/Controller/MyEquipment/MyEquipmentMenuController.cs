/*
 * Runs the equipment menu: three category tabs (cue, message, consumables) and the slide between
 * the list, the cue upgrade panel and the transcend panel. The tab buttons from EquipmentButtons
 * and categoryControllers share indices, so button i shows controller i. Opening a panel tweens
 * the current one out and hides the ones behind it when the tween finishes; switchAnimationActive
 * blocks new switches until OnFinishSwitch clears it. ReferenceManager events open the panels and
 * report disassembled cues, and HideView backs out one panel at a time.
 */
using LordeTec;

public class MyEquipmentMenuController : ComponentMenuController
{
    /// <summary>
    /// Seconds for each slide tween between the list, upgrade and transcend panels.
    /// </summary>
    private const float UpgradeMenuAnimationDuration = 0.3F;

    private readonly MyEquipmentMenuVP VP = null;

    /// <summary>
    /// Same order as EquipmentButtons: index 0 cue, 1 message, 2 consumables.
    /// </summary>
    private readonly Controller[] categoryControllers = null;
    private readonly MyEquipmentCueController cueController = null;
    private readonly MyEquipmentMessageController messageController = null;
    private readonly MyEquipmentBallController ballController = null;
    private readonly MyEquipmentConsumablesController consuamblesController = null;
    /// <summary>
    /// The tab controller currently shown; it is null after InitData.
    /// </summary>
    private Controller defaultMenu = null;

    private readonly UpgradeMenuController upgradeMenu = null;
    private readonly TranscendMenuController transcendMenu = null;

    /// <summary>
    /// Offset the list slides to when the upgrade panel opens, read once from the tween's
    /// configured end; the reverse tweens go back to zero.
    /// </summary>
    private readonly UnityEngine.Vector3 myEquipmentToPos;

    /// <summary>
    /// Serial of the most recently disassembled cue.
    /// </summary>
    private long saveSerial = 0;

    private UIButton currButton = null;
    /// <summary>
    /// Tab button currently marked active; clicking it again does nothing.
    /// </summary>
    private UIButton activeButton = null;

    /// <summary>
    /// Set while a panel switch runs; the show and hide switch methods return early while it is
    /// true.
    /// </summary>
    private bool switchAnimationActive = false;

    /// <summary>
    /// Set by ForceShowTranscendView so HideView closes both panels and the menu in one step
    /// instead of backing out to the upgrade panel.
    /// </summary>
    private bool isForceOpen = false;

    public MyEquipmentMenuController(MyEquipmentMenuVP vp) : base(vp)
    {
        // Each of these subscriptions is removed in Unsubscribe.
        ReferenceManager.OpenMyEquipmentMenu += ShowView;
        ReferenceManager.OpenCueUpgradeMenu += ShowUpgradeView;
        ReferenceManager.OpenCueTranscendMenu += ShowTranscendView;
        ReferenceManager.ForceOpenCueTranscendMenu += ForceShowTranscendView;
        ReferenceManager.CueDeconstructData += DisassembledCue;

        VP = vp;
        VP.MyEquipment.SetActive(true);
        myEquipmentToPos = VP.MyEquipmentAnimation.to;

        foreach (UIButtonX button in VP.EquipmentButtons())
            button.Clicked += OnClickCategoryButton;

        VP.MessageOrderButton.Clicked += OnClickMessageOrderButton;

        // Built in tab button order; the array on the following lines must keep that order.
        cueController = new MyEquipmentCueController(VP.MyEquipmentCueVP);
        messageController = new MyEquipmentMessageController(VP.MyEquipmentMessageVP);
        consuamblesController = new MyEquipmentConsumablesController(VP.MyEquipmentConsumablesVP);
        categoryControllers = new Controller[]{cueController, messageController, consuamblesController};

        upgradeMenu = new UpgradeMenuController(VP.UpgradeMenuVP);
        transcendMenu = new TranscendMenuController(VP.TranscendMenuVP);

        // After an equipped-cue change re-sorts the cue list, the alarm icon on the cue tab is
        // refreshed.
        cueController.UpdateView += CheckCueAlarm;
    }

    public override void Unsubscribe()
    {
        base.Unsubscribe();

        ReferenceManager.OpenMyEquipmentMenu -= ShowView;
        ReferenceManager.OpenCueUpgradeMenu -= ShowUpgradeView;
        ReferenceManager.OpenCueTranscendMenu -= ShowTranscendView;
        ReferenceManager.ForceOpenCueTranscendMenu -= ForceShowTranscendView;
        ReferenceManager.CueDeconstructData -= DisassembledCue;
        cueController.UpdateView -= CheckCueAlarm;

        cueController.Unsubscribe();
        messageController.Unsubscribe();
        consuamblesController.Unsubscribe();
        upgradeMenu.Unsubscribe();
        transcendMenu.Unsubscribe();
    }

    public override void ShowView()
    {
        base.ShowView();

		// 처음 보일 때는 튜닝으로
        UIButton.current = VP.EquipmentButtons()[0];
        // This fakes a click on the cue tab, because the handler reads UIButton.current; current
        // is then cleared so later code sees no stale button. If the cue tab is still the active
        // one, the handler returns without re-showing it.
        OnClickCategoryButton();
        UIButton.current = null;
        VP.Top.transform.FindChild("Ratio/TopRight/Money(Ratio)/Crystal").gameObject.SetActive(true);

        // PreviousMenu equal to this means the player is coming back to this menu, so the upgrade
        // panel is reopened directly.
        if (MonoSingleton<BackButtonManager>.Instant.PreviousMenu == this)
        {
            // Cleared first so ShowUpgradeView's guard cannot drop the reopen.
            switchAnimationActive = false;
            ShowUpgradeView();
            MonoSingleton<BackButtonManager>.Instant.PreviousMenu = null;

            if (MonoSingleton<BackButtonManager>.Instant.ReturnMenuName != null)
            {
                // Returning to the upgrade menu from the part shop also reopens the part upgrade
                // popup; the switch is reset to Idle so this happens once.
                if (MonoSingleton<BackButtonManager>.Instant.ReturnMenuName.Equals("ReturnCueUpgradeMenu") &&
                    MonoSingleton<BackButtonManager>.Instant.PreviousMenuSwitch == BackButtonManager.MenuSwitch.PartShop)
                {
                    MonoSingleton<BackButtonManager>.Instant.PreviousMenuSwitch = BackButtonManager.MenuSwitch.Idle;
                    ReferenceManager.ShowCuePartUpgradePopup();
                }

                if (MonoSingleton<BackButtonManager>.Instant.ReturnMenuName.Equals("ReturnCueTranscendMenu") &&
                    MonoSingleton<BackButtonManager>.Instant.PreviousMenuSwitch == BackButtonManager.MenuSwitch.Idle)
                {
                    // The guard is cleared again because ShowUpgradeView just raised it and the
                    // transcend request would otherwise be dropped.
                    switchAnimationActive = false;
                    VP.TranscendMenuVP.directShop = false;
                    MonoSingleton<BackButtonManager>.Instant.PreviousMenuSwitch = BackButtonManager.MenuSwitch.Idle;
                    ReferenceManager.ShowCueTranscendMenu();
                }
            }
        }
    }

    public override void HideView()
    {
		// transcend menu에서 창닫기를 한 경우만 해당
        if (isForceOpen && !VP.TranscendMenuVP.directShop)
        {
            // This closes both panels and slides the list back at once; execution then continues
            // into the checks below.
            isForceOpen = false;
            upgradeMenu.HideView();
            transcendMenu.HideView();
            base.HideView();
            TweenUtils.Set(VP.MyEquipmentAnimation, myEquipmentToPos, UnityEngine.Vector3.zero, UpgradeMenuAnimationDuration, UITweener.Method.EaseInOut);
        }

		// 카드보유 모드에서 나왔을 때
        if (MonoSingleton<BackButtonManager>.Instant.CardModeMenuSwitch != BackButtonManager.CardModeMenu.NONE)
        {
            upgradeMenu.HideView();
            transcendMenu.HideView();
            base.HideView();
            TweenUtils.Set(VP.MyEquipmentAnimation, myEquipmentToPos, UnityEngine.Vector3.zero, UpgradeMenuAnimationDuration, UITweener.Method.EaseInOut);

            // The pending upgrade-finish callback is removed so it cannot hide the tab controller
            // after this close.
            EventDelegate.Remove(VP.MyEquipmentAnimation.onFinished, OnFinishShowUpgradeMenu);
        }

        // Otherwise Back steps out one level: the upgrade panel goes back to the list, the
        // transcend panel goes back to the upgrade panel, and the list closes the menu.
        if (upgradeMenu.IsActive)
            HideUpgradeView();
        else if (transcendMenu.IsActive)
            HideTranscendView();
        else
            base.HideView();
    }

    private void DisassembledCue(rs_cue_deconstruct data)
    {
        saveSerial = data.cueSerial;
        // With the upgrade panel open this only slides back to the list; the cue is not removed
        // from MyCueData on this path.
        if (VP.UpgradeMenuVP.IsActive)
        {
            HideUpgradeView();
            return;
        }

		// 큐 리스트에서 분해한 큐 삭제하고 재정렬
        if (CueModel.MyCueData.ContainsKey(saveSerial))
            CueModel.MyCueData.Remove(saveSerial);

        cueController.SortMyCueList();
        VP.MyEquipmentCueVP.m_ListView.Refresh();
        upgradeMenu.HideView();
        CheckCueAlarm();

        // switchAnimationActive is cleared when the list tween finishes, and any callback still
        // attached is replaced.
        EventDelegate.Set(VP.MyEquipmentAnimation.onFinished, OnFinishSwitch);
    }

    protected override void InitData()
    {
		// _view.gameObject를 강제로 Hide해야 함
		// VP에서 하려면 Awake보다 늦은 Start에서 해야 해서 InitData할 때 하려고 이리함
        for (int i = 0; i < categoryControllers.Length; i++)
            categoryControllers[i].HideView();

        // Clearing activeButton lets the next ShowView's faked click get past the same-button
        // check.
        defaultMenu = null;
        activeButton = null;

        base.InitData();
    }
 
    #region UI event functions...

    private void OnClickCategoryButton()
    {
        currButton = UIButton.current;         
        currButton = (UIButtonX)UIButton.current;         
        
        if (activeButton == currButton) 
            return;
        
        // The loop walks CategoryCount entries of both arrays, so CategoryCount must equal the
        // length of categoryControllers. Every tab is reset to inactive, and only the clicked one
        // is marked active; its controller is shown after the previous one is hidden.
        for (int i = 0; i < MyEquipmentMenuVP.CategoryCount; i++)
        {
            VP.EquipmentButtons()[i].normalSprite = "bottomtab_inactive";
            if (currButton == VP.EquipmentButtons()[i])
            {
                activeButton = VP.EquipmentButtons()[i];
                activeButton.normalSprite = "bottomtab_active";
                if (defaultMenu != null)
                    defaultMenu.HideView();
                defaultMenu = categoryControllers[i];
                defaultMenu.ShowView();
                CheckCueAlarm();

                // The message order button is visible only on the message tab.
                if(defaultMenu != messageController)
                    VP.MessageOrderButton.gameObject.SetActive(false);
                else
                    VP.MessageOrderButton.gameObject.SetActive(true);
            }
        }

        // The crystal counter is hidden only on the message tab, and each tab sets its own title.
        if (defaultMenu == cueController)
        {
            VP.Top.transform.FindChild("Ratio/TopRight/Money(Ratio)/Crystal").gameObject.SetActive(true);
            VP.TitleLabel.text = GeneralUtils.GetMenuTitle(UIDefine.MyEquipmentTitle, UIDefine.Cue);
        }
        else if (defaultMenu == messageController)
        {
            VP.Top.transform.FindChild("Ratio/TopRight/Money(Ratio)/Crystal").gameObject.SetActive(false);
            VP.TitleLabel.text = GeneralUtils.GetMenuTitle(UIDefine.MyEquipmentTitle, UIDefine.Message);
        }
        else if (defaultMenu == consuamblesController)
        {
            VP.Top.transform.FindChild("Ratio/TopRight/Money(Ratio)/Crystal").gameObject.SetActive(true);
            VP.TitleLabel.text = GeneralUtils.GetMenuTitle(UIDefine.MyEquipmentTitle, UIDefine.Materials);
        }
    }

    private void ShowUpgradeView()
    {
        // While a switch runs the request is dropped, not queued.
        if (switchAnimationActive)
            return;

        switchAnimationActive = true;

        // Slides the list from zero out to myEquipmentToPos while the upgrade panel shows.
        TweenUtils.Set(VP.MyEquipmentAnimation, UnityEngine.Vector3.zero, myEquipmentToPos, UpgradeMenuAnimationDuration, UITweener.Method.EaseOut);

        upgradeMenu.ShowView();

        // EventDelegate.Set replaces existing callbacks, so only OnFinishShowUpgradeMenu runs when
        // this tween ends.
        EventDelegate.Set(VP.MyEquipmentAnimation.onFinished, OnFinishShowUpgradeMenu);
    }

    private void ShowTranscendView()
    {
        if (switchAnimationActive)
            return;

        // A still-pending upgrade-finish callback is dropped so it cannot hide the transcend panel
        // that is about to open.
        EventDelegate.Remove(VP.MyEquipmentAnimation.onFinished, OnFinishShowUpgradeMenu);

        switchAnimationActive = true;

        // This tween moves the upgrade panel, not the list; its finish callback hides the tab
        // controller and the upgrade panel.
        TweenUtils.Set(VP.UpgradeMenuVP.UpgradeAnimation, UnityEngine.Vector3.zero, myEquipmentToPos, UpgradeMenuAnimationDuration, UITweener.Method.EaseOut);

        transcendMenu.ShowView();

        EventDelegate.Set(VP.UpgradeMenuVP.UpgradeAnimation.onFinished, OnFinishShowTranscendMenu);
    }

    private void ForceShowTranscendView()
    {
        // Unlike ShowTranscendView, this skips the switch guard and marks the menu as force-opened
        // for HideView.
        isForceOpen = true;
        EventDelegate.Remove(VP.MyEquipmentAnimation.onFinished, OnFinishShowUpgradeMenu);

        switchAnimationActive = true;

        TweenUtils.Set(VP.UpgradeMenuVP.UpgradeAnimation, UnityEngine.Vector3.zero, myEquipmentToPos, UpgradeMenuAnimationDuration, UITweener.Method.EaseOut);
        
        transcendMenu.ShowView();

        EventDelegate.Set(VP.UpgradeMenuVP.UpgradeAnimation.onFinished, OnFinishShowTranscendMenu);
    }

    private void HideUpgradeView()
    {
        if (switchAnimationActive)
            return;

        // Also refused while the upgrade panel's experience bar is animating.
        if (upgradeMenu.doNotUpdateWhileExpBarAnimationActive)
            return;

        switchAnimationActive = true;

        TweenUtils.Set(VP.MyEquipmentAnimation, myEquipmentToPos, UnityEngine.Vector3.zero, UpgradeMenuAnimationDuration, UITweener.Method.EaseInOut);

        // In card mode the tab controller stays hidden when the upgrade panel closes.
        if (MonoSingleton<BackButtonManager>.Instant.CardModeMenuSwitch == BackButtonManager.CardModeMenu.NONE)
            defaultMenu.ShowView();

        upgradeMenu.HideView();
        CheckCueAlarm();

        EventDelegate.Set(VP.MyEquipmentAnimation.onFinished, OnFinishSwitch);
    }

    private void HideTranscendView()
    {
        if (switchAnimationActive)
            return;

        // Called before the flag is raised, since ShowUpgradeView returns early while
        // switchAnimationActive is true.
        ReferenceManager.ShowCueUpgradeMenu();

        switchAnimationActive = true;

        transcendMenu.HideView();

        // No tween is awaited here, so the flag is cleared again immediately.
        OnFinishSwitch();
    }

    private void OnFinishShowUpgradeMenu()
    {
        // Runs once the list has slid out; the tab controller and the transcend panel are hidden
        // only at this point.
        defaultMenu.HideView();
        transcendMenu.HideView();
        OnFinishSwitch();
    }

    private void OnFinishShowTranscendMenu()
    {
        defaultMenu.HideView();
        VP.UpgradeMenuVP.Hide();
        upgradeMenu.HideView();
        OnFinishSwitch();
    }

    private void OnFinishSwitch()
    {
        // Unblocks the show and hide switch methods.
        switchAnimationActive = false;
    }

    private void OnClickMessageOrderButton()
    {
        ReferenceManager.ShowChatPackOrderPopup();
    }

    private void CheckCueAlarm()
    {
        // Skipped while CueModel.FirstLoad is set.
        if (CueModel.FirstLoad)
            return;

        // The equipped cue must be in MyCueData, or this lookup throws KeyNotFoundException.
        CueData cueData = CueModel.MyCueData[NetData.Instant.AccountProfile.account.equippedCueSerial];
        // The alarm icon shows when the equipped cue passes CueUtils.CueUpgradeCheck.
        VP.CueButton.transform.Find("AlarmIcon").gameObject.SetActive(CueUtils.CueUpgradeCheck(cueData));
    }
    #endregion

    protected override void MoveInAnimation()
    {
        base.MoveInAnimation();
    }

    protected override void AfterMoveIn()
    {
        base.AfterMoveIn();
    }

    protected override void MoveOutAnimation()
    {
        base.MoveOutAnimation();
    }

    protected override void AfterMoveOut()
    {
        base.AfterMoveOut();
    }
}
