/*
 * Lets the player pick between the club tournament menu and the club battle menu. The menu opens
 * whenever ReferenceManager.OpenClubBattleChoiceMenu fires. Each button stores its target in
 * BackButtonManager.ClubBattleMenuSwitch and then hides the menu. Once the move-out finishes,
 * AfterMoveOut reads that switch and opens the chosen menu. ShowView resets the switch to NONE, so
 * closing the menu any other way opens nothing.
 */
using UnityEngine;

public class ClubBattleChoiceMenuController : ComponentMenuController
{

    private ClubBattleChoiceMenuVP VP;

    public ClubBattleChoiceMenuController(ClubBattleChoiceMenuVP vp) : base(vp)
    {
        VP = vp;
        // Every subscription made here is removed in Unsubscribe, which must be called before the
        // controller is dropped.
        ReferenceManager.OpenClubBattleChoiceMenu += ShowView;

        VP.ClubTournamentButton.Clicked += OnClick_ShowClubTournamentMenu;
        VP.ClubBattleButton.Clicked += OnClick_ShowClubBattleMenu;
        
    }

    public override void Unsubscribe()
    {
        ReferenceManager.OpenClubBattleChoiceMenu -= ShowView;
        VP.ClubTournamentButton.Clicked -= OnClick_ShowClubTournamentMenu;
        VP.ClubBattleButton.Clicked -= OnClick_ShowClubBattleMenu;
    }

    public override void ShowView()
    {
        base.ShowView();

        VP.Top.transform.FindChild("Ratio/BG").GetComponent<UISprite>().alpha = 0f;

        // Reset on each show so that a stale choice from an earlier visit cannot reopen a submenu
        // after a plain close.
        MonoSingleton<BackButtonManager>.Instant.ClubBattleMenuSwitch = BackButtonManager.ClubBattleMenu.NONE;

    }

    public override void HideView()
    {
        base.HideView();
    }

    protected override void AfterMoveOut()
    {
        base.AfterMoveOut();

        // This runs after the hide animation, so the value read here is whatever a button handler
        // wrote just before calling HideView.
        switch (MonoSingleton<BackButtonManager>.Instant.ClubBattleMenuSwitch)
        {
            case BackButtonManager.ClubBattleMenu.NONE:
                break;
            case BackButtonManager.ClubBattleMenu.ClubTournamentPage:
                ReferenceManager.ShowClubTournamentMenu();
                break;
            case BackButtonManager.ClubBattleMenu.ClubBattle:
                ReferenceManager.ShowClubBattleMenu();
                break;

        }
    }


    private void OnClick_ShowClubTournamentMenu()
    {
        // Must be written before HideView, because AfterMoveOut reads it once the move-out ends.
        MonoSingleton<BackButtonManager>.Instant.ClubBattleMenuSwitch = BackButtonManager.ClubBattleMenu.ClubTournamentPage;

        HideView();
    }

    private void OnClick_ShowClubBattleMenu()
    {
        MonoSingleton<BackButtonManager>.Instant.ClubBattleMenuSwitch = BackButtonManager.ClubBattleMenu.ClubBattle;
        HideView();
    }

}
