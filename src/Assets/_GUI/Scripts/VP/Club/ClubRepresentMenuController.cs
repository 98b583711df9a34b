/*
 * Opens the club represent menu whenever ReferenceManager.OpenClubRepresent fires, and removes
 * that hookup in Unsubscribe. When the menu finishes moving out and the back-button state says it
 * was reached from the tournament page, that state is reset and the tournament menu is shown
 * again.
 */
using UnityEngine;

public class ClubRepresentMenuController : ComponentMenuController
{
	private ClubRepresentMenuVP VP;

    public ClubRepresentMenuController(ClubRepresentMenuVP vp) : base(vp)
    {
		VP = vp;
    	ReferenceManager.OpenClubRepresent += ShowView;
    }

    public override void Unsubscribe()
    {
        ReferenceManager.OpenClubRepresent -= ShowView;
    }

    public override void ShowView()
    {
    	base.ShowView();
    	// After the base show, the alpha of the Top object's "Ratio/BG" sprite is set to 0.
    	VP.Top.transform.FindChild("Ratio/BG").GetComponent<UISprite>().alpha = 0;
    }

    public override void HideView()
    {
    	base.HideView();
    }

    protected override void InitData()
    {
    }

    protected override void ResetData()
    {
    }

	protected override void AfterMoveOut()
	{
		base.AfterMoveOut();
		
		BackButtonManager.ClubBattleMenu type = MonoSingleton<BackButtonManager>.Instant.ClubBattleMenuSwitch;
		switch (type)
		{
		// Only the tournament-page state is handled; the switch is reset to ClubBattleChoiceMenu
		// before the tournament menu reopens, and other states leave nothing to do here.
		case BackButtonManager.ClubBattleMenu.ClubTournamentPage:
			MonoSingleton<BackButtonManager>.Instant.ClubBattleMenuSwitch = BackButtonManager.ClubBattleMenu.ClubBattleChoiceMenu;
			ReferenceManager.ShowClubTournamentMenu();
			break;
		}
	}
}
