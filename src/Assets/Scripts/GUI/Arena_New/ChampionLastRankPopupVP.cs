/*
 * Holds inspector references for the last-week ranking popup. lastWeekRankCards collects, in child
 * order, the LastWeekRankCardVP on each child of TopRanksTransform. PrizeInfoSet writes three
 * prize amounts and picks a gold or ruby icon.
 */
using UnityEngine;

public class ChampionLastRankPopupVP : PopupVP
{
	#region MyLastWeekRankCardVP
	
	[Header("MyRankCard")]
	public MyLastWeekRankCardVP MyLastWeekRankCardVP;
	
	#endregion
	
	#region Prize Label
	
	[Header("InfoLable")]
	public UISprite PrizeImage;
	public UILabel Prize1;
	public UILabel Prize2;
	public UILabel Prize3;
	public UILabel NoMyLastWeekRecordLabel;
	public UILabel NoLastWeekRecordLabel;
	#endregion
	
	#region PopupObject
	
	[Header("PopupObject")]
	public GameObject TopRankGO;
	public Transform TopRanksTransform;
	
	private LastWeekRankCardVP[] _lastWeekRankCards;
	public LastWeekRankCardVP[] lastWeekRankCards
	{
		get
		{
			if(_lastWeekRankCards == null)
			{
				// Built on first access only, so children added later are not picked up unless the
				// setter replaces the array. A child without the component leaves a null entry.
				_lastWeekRankCards = new LastWeekRankCardVP[TopRanksTransform.childCount];
				for(int i=0; i<TopRanksTransform.childCount; i++)
				{
					_lastWeekRankCards[i] = TopRanksTransform.GetChild(i).GetComponent<LastWeekRankCardVP>();
				}
			}
			
			return _lastWeekRankCards;
		}
		
		set { _lastWeekRankCards = value; }
	}
	
	#endregion
	
	public void PrizeInfoSet(LordeTec.BS_RANKPRIZETABLE tableData)
	{
		Prize1.text = tableData.rankPrize1.ToString();
		Prize2.text = tableData.rankPrize2.ToString();
		Prize3.text = tableData.rankPrize3.ToString();
		
		// Any prize type other than gold shows the ruby sprite.
		if(tableData.rankprize_Type == LordeTec.BS_DATA.ERANKPRIZE_TYPE.ERANKPRIZE_PRIZE_TYPE_GOLD)
		{
			PrizeImage.spriteName = "UI_shop_gold";
		}
		else
		{
			PrizeImage.spriteName = "UI_shop_rubi";
		}
	}
}
