/*
 * Controller for the club tournament menu view. It opens the view when ReferenceManager raises
 * OpenClubTournamentMenu and keeps it open while a block is active.
 */
using UnityEngine;
using LordeTec;

public class ClubTournamentMenuController : ComponentMenuController
{
	private ClubTournamentMenuVP VP;
	
	public ClubTournamentMenuController(ClubTournamentMenuVP vp) : base(vp)
	{
		VP = vp;

		// This subscription is removed in Unsubscribe.
		ReferenceManager.OpenClubTournamentMenu += ShowView;
	}

	public override void Unsubscribe()
	{
		ReferenceManager.OpenClubTournamentMenu -= ShowView;
	}

	public override void ShowView()
	{
		base.ShowView();
		// Clears the top bar's background sprite after the base show.
		VP.Top.transform.FindChild("Ratio/BG").GetComponent<UISprite>().alpha = 0;
	}

	public override void HideView()
	{
		// Hiding is refused while the back-button block is set or a blocking popup exists.
		if(MonoSingleton<BackButtonManager>.Instant.ActiveClubTournamentBlock || VP.BlockPopup != null)
			return;

		base.HideView();
	}
	
	protected override void InitData()
	{
	}
	
	protected override void ResetData()
	{

	}

	protected override void AfterMoveIn()
	{
		base.AfterMoveIn ();
	}

	protected override void AfterMoveOut()
	{
		base.AfterMoveOut ();
	}

	protected override void MoveOutAnimation()
	{
		base.MoveOutAnimation();
	}
}
