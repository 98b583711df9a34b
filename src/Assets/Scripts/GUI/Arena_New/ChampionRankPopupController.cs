/*
 * Runs the current champion ranking popup and creates the ranking list controller and the
 * last-week popup controller as its children. Unsubscribe forwards to both children. InitData
 * writes the prizes and shows the list before the base init runs. HideView resets the champion
 * model and sets the list controller's isStart flag.
 */
using UnityEngine;

public class ChampionRankPopupController : PopupController
{
	#region Member
	private ChampionRankPopupVP VP;

	private ChampionRankPopupModel Data;
	
	private ChampionRankingListController ListController;
	private ChampionLastRankPopupController LastRankController;
	#endregion

	#region Controller
	public ChampionRankPopupController(ChampionRankPopupVP popupVP) : base(popupVP)
	{
		VP = popupVP;
		Data = UIModelManager.ChampionModel;
		
		ListController = new ChampionRankingListController(VP.ListVP);
		// Constructed here so its subscriptions exist. The last-week button opens it through
		// ReferenceManager.ShowChampionLastRankPopup rather than a direct call.
		LastRankController = new ChampionLastRankPopupController(VP.LastRankVP);
		
		ReferenceManager.OpenChampionRankPopup += ShowView;
		
		VP.LastRankButton.Clicked += OpenLastRankPopup;
	}
	#endregion
	
	#region Unsubscribe
	public override void Unsubscribe()
	{
		ReferenceManager.OpenChampionRankPopup -= ShowView;
		
		ListController.Unsubscribe();
		LastRankController.Unsubscribe();
		
		base.Unsubscribe();
	}
	#endregion
	
	#region Show/Hide/InitData
	public override void ShowView()
	{
		base.ShowView();
	}
	
	public override void HideView()
	{
		Data.ResetData();
		ListController.isStart = true;
		
		base.HideView();
	}
	
	protected override void InitData()
	{
		// SetPopup runs before base.InitData.
		SetPopup();
		base.InitData();
	}
	#endregion
	
	#region DataSet/BtnClick
	private void SetPopup()
	{
		VP.PrizeInfoSet(Data.championRankPrize);
		
		ListController.ShowView();
	}
	
	private void OpenLastRankPopup()
	{
		ReferenceManager.ShowChampionLastRankPopup();
	}
	#endregion
}
