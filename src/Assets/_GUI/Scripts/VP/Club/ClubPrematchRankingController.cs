/*
 * Drives the scrolling prematch ranking list. PopulateData takes the row count from the VP's
 * ClubPreMatchData list and stops when it is empty. SetData binds the data at realIndex to the
 * pooled card at wrapIndex and stores the index so UpdateData can refresh the visible cards later.
 */
using UnityEngine;

public class ClubPrematchRankingController : WrapContentController2
{
	ClubPrematchRankingVP VP;
	
	public ClubPrematchRankingController(ClubPrematchRankingVP wrapContentVP) : base(wrapContentVP)
	{
		VP = wrapContentVP;
	}
	
	public override void ShowView()
	{
		base.ShowView ();
		
		PopulateData();
	}
	
	public override void Unsubscribe()
	{
		base.Unsubscribe();
	}
	
	public void PopulateData()
	{
		dataCount = VP.ClubPreMatchData.Count;
		
		if(dataCount == 0)
		{
			//기록 없습니다
			return;
		}
		
		// The 4 is passed to SetWrapcontent together with the row count.
		SetWrapcontent(dataCount,4);
		
		base.PopulateData();
	}
	
	protected override void SetItemData(GameObject go, int wrapIndex, int realIndex)
	{
		base.SetItemData(go, wrapIndex, realIndex);
	}
	
	protected override void SetData(Transform scrollItemTransform, int wrapIndex, int realIndex)
	{
		// Pooled cards beyond the end of the data are left as they are.
		if(dataCount <= realIndex)
			return;
		
		VP.WrapContent.TopLeniency 	= 0;
		VP.WrapContent.BotLeniency 	= 0;
		
		ClubPrematchData data 			= VP.ClubPreMatchData[realIndex];
		ClubPrematchCardVP item 		= VP.ClubPrematchCards()[wrapIndex];
		
		if(data == null)
			return;

		//클럽 명부 data 설정
		item.Set(data);
		
		// Stores the list index, not prematchRank, because UpdateData uses it to index
		// ClubPreMatchData again.
		item.rank = realIndex;
		
		base.SetData(scrollItemTransform, wrapIndex, realIndex);
	}
	
	public void UpdateData()
	{
		for(int i=0; i < VP.ClubPrematchCards().Length; ++i)
		{
			// Re-applies data to each pooled card at the list index saved in SetData.
			VP.ClubPrematchCards()[i].Set(VP.ClubPreMatchData[VP.ClubPrematchCards()[i].rank]);
		}
	}
	
	
	public override void ResetToTop()
	{
		base.ResetToTop();
	}
	
	protected override void addData()
	{
			
	}
}
