/*
 * Wraps the arena ranking popup's animated shell. It opens on
 * ReferenceManager.OpenArenaRankingPopup and builds the inner ArenaRankingPopupController, then
 * forwards init, show, unsubscribe and the hide after moving out to that controller.
 */
using UnityEngine;

/// <summary>
/// Arena ranking popup ani controller.
/// </summary>
public class ArenaRankingPopupAniController : MenuController
{
	public static ArenaRankingPopupController Controller;
	ArenaRankingPopupAniVP VP;//자신의 VP
	
	public ArenaRankingPopupAniController(ArenaRankingPopupAniVP popupVP) : base (popupVP)
	{
		ReferenceManager.OpenArenaRankingPopup += ShowView;
		
		this.VP = popupVP;
		// Controller is static, so each new instance replaces the controller that other code
		// reaches through this field.
		Controller = new ArenaRankingPopupController(VP.ArenaRankingPopupVP);
	}
	public override void Unsubscribe ()
	{
		base.Unsubscribe ();
		ReferenceManager.OpenArenaRankingPopup -= ShowView;
		
		Controller.Unsubscribe ();
	}
	
	protected override void InitData ()
	{
		base.InitData ();
		
		Controller.InitData();
	}
	
	protected override void AfterMoveOut ()
	{
		base.AfterMoveOut ();
		Controller.HideView();
	}
	public override void ShowView ()
	{
		base.ShowView ();
		Controller.ShowView();
	}
}
