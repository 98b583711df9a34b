/*
 * Tabbed league info popup whose four tab buttons pair by index with four content objects. It has
 * two open events. The battle-menu event sets isClubBattleMenu after ShowView, because ShowView
 * itself clears the flag. Opening closes the global chat. Hiding reopens one of two mini chat
 * variants chosen by that flag, unless a club battle choice menu or a club menu is among the
 * active back-button menus. Init and hide both reset the popup to the first tab.
 */
using LordeTec;

public class ClubLeagueInfoPopupController : PopupController
{
    /// <summary>
    /// Static field, shared by every instance of this controller.
    /// </summary>
    private static ClubLeagueInfoPopupVP VP;

    private bool isClubBattleMenu;

    public ClubLeagueInfoPopupController(ClubLeagueInfoPopupVP vp) : base(vp)
    {
        ReferenceManager.OpenClubLeagueInfoPopup += ShowView;
        ReferenceManager.OpenClubLeagueInfoPopupFromClubBattle += ShowViewFromBattleMenu;
        VP = vp;

        foreach (var btn in VP.ClubBenefitButtons())
        {
            btn.Clicked += OnClickButton;
        }
    }

    public override void Unsubscribe()
    {
        ReferenceManager.OpenClubLeagueInfoPopup -= ShowView;
        ReferenceManager.OpenClubLeagueInfoPopupFromClubBattle -= ShowViewFromBattleMenu;
        base.Unsubscribe();
    }

    public void ShowViewFromBattleMenu()
    {
        ShowView();
        // This must run after ShowView, which sets the flag back to false.
        isClubBattleMenu = true;
    }

    public override void ShowView()
    {
        base.ShowView();

        ScriptSingleton<GlobalChattingManager>.Instant.Close();
        isClubBattleMenu = false;
    }

    public override void HideView()
    {
        base.HideView();

        SetDefult();

        // Active menus are matched by their ToString text. Finding either name returns early, so
        // no mini chat is reopened over those menus.
        if (MonoSingleton<BackButtonManager>.Instant.ActiveMenus[0] != null)
        {
            for (int i = 0; i < MonoSingleton<BackButtonManager>.Instant.ActiveMenus.size; i++)
            {
                if (MonoSingleton<BackButtonManager>.Instant.ActiveMenus[i].ToString() == "ClubBattleChoiceMenuController")
                {
                    return;
                }
                if (MonoSingleton<BackButtonManager>.Instant.ActiveMenus[i].ToString() == "ClubMenuController")
                {
                    return;
                }
            }
        }

        if (isClubBattleMenu)
            ScriptSingleton<GlobalChattingManager>.Instant.OpenMiniUI2();
        else
            ScriptSingleton<GlobalChattingManager>.Instant.OpenMiniUI();
    }

    protected override void InitData()
    {
        base.InitData();

        SetDefult();
    }

    private void SetDefult()
    {
        // Hides every content object, then shows index 0, which is Summary_Obj.
        for (int i = 0; i < VP.ClubBenefitButtons().Length; i++)
        {
            VP.ClubBenefitButtonFocuses()[i].SetActive(false);
        }
        VP.ClubBenefitButtonFocuses()[0].SetActive(true);
    }

    private void OnClickButton()
    {
        // Shows only the content at the clicked button's index. For example, clicking Rules
        // activates Rules_Obj and hides the other three.
        var button = (UIButtonX) UIButton.current;

        for (int i = 0; i < VP.ClubBenefitButtons().Length; i++)
        {
            if(VP.ClubBenefitButtons()[i] == button)
            {
                VP.ClubBenefitButtonFocuses()[i].SetActive(true);
            }
            else
            {
                VP.ClubBenefitButtonFocuses()[i].SetActive(false);
            }
        }
    }

}
