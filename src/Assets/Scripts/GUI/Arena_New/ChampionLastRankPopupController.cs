/*
 * Shows last week's champion rankings. ShowView requests the week result from the server and
 * raises a loading screen before opening. The shared champion model then raises
 * ReceiveChampionLastRankData, and ReceiveData fills the prize labels, the top rank cards and the
 * player's own card.
 */
using UnityEngine;

public class ChampionLastRankPopupController : PopupController
{
	#region Member
	private ChampionLastRankPopupVP VP;

	private ChampionRankPopupModel Data;
	#endregion

	#region Controller
	public ChampionLastRankPopupController(ChampionLastRankPopupVP popupVP) : base(popupVP)
	{
		VP = popupVP;
		// Taken from UIModelManager.ChampionModel, the same source ChampionRankPopupController
		// uses.
		Data = UIModelManager.ChampionModel;
		
		ReferenceManager.OpenChampionLastRankPopup += ShowView;
		Data.ReceiveChampionLastRankData += ReceiveData;
	}
	#endregion
	
	#region Unsubscribe
	public override void Unsubscribe()
	{
		ReferenceManager.OpenChampionLastRankPopup -= ShowView;
		Data.ReceiveChampionLastRankData -= ReceiveData;
		
		base.Unsubscribe();
	}
	#endregion
	
	#region Show/Hide/InitData
	public override void ShowView()
	{
		LordeTec.NetworkSession.Instant.On_rq_champ_weekresult();
		PopupManager.Instant.AddLoadingScreen(true);
		
		base.ShowView();
	}
	
	public override void HideView()
	{
		base.HideView();
	}
	
	protected override void InitData()
	{
		base.InitData();
	}
	#endregion
	
	#region DataSet/BtnClick
	private void ReceiveData()
	{
		VP.PrizeInfoSet(Data.championRankPrize);
		
		SetRankCard(Data.lastWeekData.Count);
		SetMyRankCard();
	}
	
	private void SetRankCard(int dataCount)
	{
		// Hides every card first so entries from an earlier opening do not remain; the child count
		// also sizes lastWeekRankCards.
		for(int i=0; i<VP.TopRanksTransform.childCount; i++)
		{
			VP.lastWeekRankCards[i].gameObject.SetActive(false);
		}
		
		VP.NoLastWeekRecordLabel.gameObject.SetActive(dataCount == 0);
		
		if(dataCount == 0) return;
		
		// dataCount must not exceed the number of children under TopRanksTransform.
		for(int i=0; i<dataCount; i++)
		{
			VP.lastWeekRankCards[i].gameObject.SetActive(true);
			VP.lastWeekRankCards[i].Set(Data.lastWeekData[i]);
		}
	}
	
	private void SetMyRankCard()
	{
		// Score is a string. Exactly "0" counts as no record, which shows the no-record label; any
		// other value, such as "120", shows the card.
		bool notYetMyScore = (Data.lastWeekRankings.MyLastWeekResult.Score == "0");
		
		VP.NoMyLastWeekRecordLabel.gameObject.SetActive(notYetMyScore);
		VP.MyLastWeekRankCardVP.gameObject.SetActive(!notYetMyScore);
		
		if(!notYetMyScore)
			VP.MyLastWeekRankCardVP.Set(Data.lastWeekRankings);
	}
	#endregion
}
