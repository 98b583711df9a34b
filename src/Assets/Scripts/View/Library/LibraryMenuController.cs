/*
 * Coordinates the library screen, where four bottom tabs each map to a child controller and only
 * one page is shown at a time. A category bar slides in with cue or character grade buttons.
 * ReferenceManager.OpenLibraryFamilyMenu slides the cue family panel over the cue page. Flags
 * record which overlays are open, so handlers skip repeated tweens and HideView can close the
 * family panel before the menu itself. ShowView chooses the opening tab from BackButtonManager
 * state by faking a click.
 */
using UnityEngine;

public sealed class LibraryMenuController : ComponentMenuController
{
    private LibraryMenuVP VP;

    /// <summary>
    /// The off-screen position of the category bar, read from the tween's from value. Show tweens
    /// run from here to zero and hide tweens run back.
    /// </summary>
    private Vector3 MiniCategoryStartPos;

    /// <summary>
    /// The child controller currently shown; InitData sets it back to null.
    /// </summary>
    private Controller defaultMenu;
    private Controller[] categoryControllers;

    private LibraryCueController cueController;
    private LibraryCueFamilyController cueFamilyController;
    private LibraryCharacterController characterController;
    private LibraryMessageController messageController;
    private LibraryRuneController runeController;

    /// <summary>
    /// The open position of the family panel, taken from CueMenuAnimation.to.
    /// </summary>
    private Vector3 cueFamilyPosition;

    private UIButtonX currButton;
    private UIButtonX activeButton;
    private bool cueFamilyActive;
    /// <summary>
    /// True while a family panel tween runs. ShowCueFamily and HideView ignore calls during that
    /// time.
    /// </summary>
    private bool animatingCueFamily;

    private bool cueGradeCategoryActive = false;
    private bool charGradeCategoryActive = false;

    public LibraryMenuController(LibraryMenuVP vp) : base(vp)
    {
        ReferenceManager.OpenLibraryMenu += ShowView;
        ReferenceManager.OpenLibraryFamilyMenu += ShowCueFamily;

        VP = vp;
        VP.CueGradeCategory.SetActive(false);
        MiniCategoryStartPos = VP.CategoryAnimation.from;

        foreach (UIButtonX IngameButton in VP.LibraryButtons())
        {
            IngameButton.Clicked += OnClickCategoryButton;
        }

        cueFamilyPosition = VP.CueMenuAnimation.to;

        cueController = new LibraryCueController(VP.LibraryCueVP);
        characterController = new LibraryCharacterController(VP.LibraryCharacterVP);
        messageController = new LibraryMessageController(VP.LibraryMessageVP);
        runeController = new LibraryRuneController(VP.LibraryRuneVP);
        cueFamilyController = new LibraryCueFamilyController(VP.LibraryCueFamilyVP);

        // The order matches LibraryButtons, so tab i shows categoryControllers[i].
        categoryControllers = new Controller[] { 
            cueController, 
            characterController, 
            messageController, 
            runeController 
        };
    }

    public override void Unsubscribe()
    {
        ReferenceManager.OpenLibraryMenu -= ShowView;
        ReferenceManager.OpenLibraryFamilyMenu -= ShowCueFamily;

        cueController.Unsubscribe();
        characterController.Unsubscribe();
        messageController.Unsubscribe();
        cueFamilyController.Unsubscribe();

        base.Unsubscribe();
    }

    public override void ShowView()
    {
        base.ShowView();

        // The top bar is shown only when the arena shop is enabled; AfterMoveOut hides it again.
        if (LordeTec.PAM.Instant.isArenaShopEnable())
        {
            VP.LibraryTop.SetActive(true);
        }
        else
        {
            VP.LibraryTop.SetActive(false);
        }


        // Tab 0 (cue) is the default. Later checks override earlier ones, so with PartShop and
        // DAILYSHOP_TO_LIBRARY both set, tab 3 wins.
        UIButton.current = VP.LibraryButtons()[0];

        if (MonoSingleton<BackButtonManager>.Instant.PreviousMenuSwitch == BackButtonManager.MenuSwitch.PartShop)
        {
            UIButton.current = VP.LibraryButtons()[1];
        }
        else if (MonoSingleton<BackButtonManager>.Instant.PreviousMenuSwitch == BackButtonManager.MenuSwitch.CharacterShop)
        {
            UIButton.current = VP.LibraryButtons()[2];
        }

        if (MonoSingleton<BackButtonManager>.Instant.CardModeMenuSwitch == BackButtonManager.CardModeMenu.DAILYSHOP_TO_LIBRARY)
        {
            UIButton.current = VP.LibraryButtons()[3];
        }

        if (MonoSingleton<BackButtonManager>.Instant.CardModeMenuSwitch == BackButtonManager.CardModeMenu.INFO_CHAR_LIBRARY)
        {
            UIButton.current = VP.LibraryButtons()[1];
        }

        // UIButton.current is cleared afterwards so that later code does not see a stale button.
        OnClickCategoryButton();
        UIButton.current = null;
    }

    protected override void InitData()
    {
        // Hides every page and puts the family panel back at zero, so the next ShowView starts
        // from the default state.
        for (int i = 0; i < categoryControllers.Length; i++)
        {
            categoryControllers[i].HideView();
        }
        
        defaultMenu = null;
        activeButton = null;

        VP.CueMenuAnimation.value = Vector3.zero;

        HideCueFamilyController();
        cueFamilyActive = false;

        base.InitData();


    }

    void OnClickCategoryButton()
    {

        currButton = (UIButtonX)UIButton.current;

        // Selecting the active tab again does nothing.
        if (activeButton == currButton) return;

        for (int i = 0; i < categoryControllers.Length; i++)
        {
            VP.LibraryButtons()[i].normalSprite = "bottomtab_inactive";

            if (currButton == VP.LibraryButtons()[i])
            {
                activeButton = VP.LibraryButtons()[i];
                activeButton.normalSprite = "bottomtab_active";

                if (defaultMenu != null) defaultMenu.HideView();
                defaultMenu = categoryControllers[i];

                // The cue tab shows the cue grade bar unless the family panel is open. The
                // character tab shows the character bar, and the other tabs hide the bar.
                if (defaultMenu == cueController && !cueFamilyActive) ShowCueGradeCategory();
                else if (defaultMenu == characterController) ShowCharGradeCategory();
                else if(defaultMenu != cueController && defaultMenu != characterController) HideCategory();

                // Coming back to the cue tab with the family flag set shows the family controller
                // again. Leaving the tab while the panel is shown hides it, but cueFamilyActive
                // stays true.
                if (cueFamilyActive && defaultMenu == cueController && !cueFamilyController.IsActive) cueFamilyController.ShowView();
                else if (cueFamilyActive && cueFamilyController.IsActive) HideCueFamilyController();

                defaultMenu.ShowView();
            }
        }

        // The rune page title comes straight from a localization key instead of GetMenuTitle.
        if (defaultMenu == cueController) VP.TitleLabel.text = GeneralUtils.GetMenuTitle(UIDefine.LibraryTitle, UIDefine.Cue);
        else if (defaultMenu == characterController) VP.TitleLabel.text = GeneralUtils.GetMenuTitle(UIDefine.LibraryTitle, UIDefine.Character);
        else if (defaultMenu == messageController) VP.TitleLabel.text = GeneralUtils.GetMenuTitle(UIDefine.LibraryTitle, UIDefine.Message);
        else if (defaultMenu == runeController) VP.TitleLabel.text = Localization.Get("22080001");

    }

    void ShowCueFamily()
    {
        // Ignored while the panel is open or animating, so repeated requests do not stack tweens.
        if (cueFamilyActive || animatingCueFamily) return;

        HideCategory();

        cueFamilyActive = true;
        animatingCueFamily = true;

        cueFamilyController.ShowView();

        // Slides the panel from zero to cueFamilyPosition; the finish callback clears
        // animatingCueFamily.
        TweenUtils.Set(VP.CueMenuAnimation, Vector3.zero, cueFamilyPosition, AnimationDuration, UITweener.Method.Linear);

        VP.CueMenuAnimation.SetOnFinished(
            delegate
            {
                animatingCueFamily = false;
            }
        );
    }

    void HideCueFamily()
    {
        // The grade bar comes back while the panel slides out. The family controller is hidden
        // only when the tween finishes.
        ShowCueGradeCategory();
        cueFamilyActive = false;
        animatingCueFamily = true;
        TweenUtils.Set(VP.CueMenuAnimation, cueFamilyPosition, Vector3.zero, AnimationDuration, UITweener.Method.Linear);
        VP.CueMenuAnimation.SetOnFinished(HideCueFamilyController);
    }

    void HideCueFamilyController()
    {
        cueFamilyController.HideView();
        animatingCueFamily = false;
    }

    void ShowCueGradeCategory()
    {
        // The early return avoids replaying the slide-in tween.
        if (cueGradeCategoryActive) return;

        cueGradeCategoryActive = true;
        charGradeCategoryActive = false;

        VP.CueGradeCategory.SetActive(true);
        VP.CharacterGradeCategory.SetActive(false);

        TweenUtils.Set(VP.CategoryAnimation, MiniCategoryStartPos, Vector3.zero, AnimationDuration, UITweener.Method.EaseIn);

        VP.CategoryAnimation.SetOnFinished(
            delegate
            {
                
            }
        );
    }

    void HideCategory()
    {
        if (!cueGradeCategoryActive && !charGradeCategoryActive) return;

        cueGradeCategoryActive = false;
        charGradeCategoryActive = false;

        // Deactivates every child of the character grid.
        for (int i = 0; i < VP.LibraryCharacterVP.GridTransform.childCount; i++)
        {
            VP.LibraryCharacterVP.GridTransform.GetChild(i).gameObject.SetActive(false);
        }

        // Hiding uses a fixed 0.1 s ease-out. The bar objects are deactivated only when it
        // finishes.
        TweenUtils.Set(VP.CategoryAnimation, Vector3.zero, MiniCategoryStartPos, 0.1f, UITweener.Method.EaseOut);
        VP.CategoryAnimation.SetOnFinished(TurnOffCueGradeCategory);
    }

    void TurnOffCueGradeCategory()
    {
        VP.CueGradeCategory.SetActive(false);
        VP.CharacterGradeCategory.SetActive(false);
    }

    void ShowCharGradeCategory()
    {
        if (charGradeCategoryActive) return;

        charGradeCategoryActive = true;
        cueGradeCategoryActive = false;

        VP.CharacterGradeCategory.SetActive(true);
        VP.CueGradeCategory.SetActive(false);

        TweenUtils.Set(VP.CategoryAnimation, MiniCategoryStartPos, Vector3.zero, AnimationDuration, UITweener.Method.EaseIn);

        VP.CategoryAnimation.SetOnFinished(
            delegate
            {

            }
        );
    }

    
    protected sealed override void ResetData()
    {
        base.ResetData();
    }

    public sealed override void HideView()
    {
        // Back actions are ignored while the family tween runs.
        if (animatingCueFamily) return;

        if (cueGradeCategoryActive || charGradeCategoryActive) HideCategory();

        // If the family panel is open and shown, this call only slides it closed; the next call
        // closes the menu.
        if (!cueFamilyActive || !cueFamilyController.IsActive) base.HideView();
        else HideCueFamily();
    }

    protected sealed override void MoveInAnimation()
    {
        base.MoveInAnimation();
    }

    protected sealed override void AfterMoveIn()
    {
        base.AfterMoveIn();
    }

    protected sealed override void MoveOutAnimation()
    {
        base.MoveOutAnimation();
    }

    protected sealed override void AfterMoveOut()
    {
        base.AfterMoveOut();
        VP.LibraryTop.SetActive(false);
    }

}
