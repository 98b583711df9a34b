/*
 * Selectable club row: Set stores the ClubData and fills name, member count, score, level, emblem,
 * border and last-week rank; Select and Disselect change the highlight and write Selected back
 * into the stored ClubData, so a later Set restores it.
 */
using UnityEngine;

public class ClubCardVP : ViewPresentation
{
	[Header("GO")]
	public GameObject Selected;
		
	[Header("Sprites")]
	public UISprite ClubLvlSprite;
	public UISprite ClubSprite;
	public UISprite ClubBorder;
	
	[Header("Labels")]
	public UILabel ClubName;
	public UILabel ClubMemberCount;
	public UILabel ClubScore;
	public UILabel ClubLvl;

	[Header("Button")]
	public UIButtonX SelectButton;
	public UIButtonX JoinButton;

	[Header("BattleRank")]
	public GameObject BattleRank;
	public UISprite ClubBattleRankSprite;
	public UILabel ClubBattleRankLabel;

	public ClubData ClubData;
	
	protected override void UnityAwake()
	{
		SelectButton.Clicked += Select;
		base.UnityAwake();
	}

	public void Set(ClubData data)
	{
		ClubData = data;
		
		ClubName.text = data.Name;
		ClubMemberCount.text = string.Format(Localization.Get("22000629"), data.MemberCount, data.MaxMemberCount);
		// WeeklyScore-type data shows the weekly score; any other type shows the total.
		if(data.DataType == ClubDataType.WeeklyScore)
		{
			ClubScore.text = data.WeeklyScore.ToString();
		}
		else
		{
			ClubScore.text = data.TotalScore.ToString();
		}
		ClubLvl.text = data.Level.ToString();
		ClubSprite.spriteName = data.EmblemSprite;

		GeneralUtils.BorderSetting(false, ClubBorder, data.EmblemBorder);

		// The rank badge shows only for last-week ranks 1 to 3, though its label is filled for any
		// rank.
		BattleRank.SetActive(data.LastWeekRank <= 3 && data.LastWeekRank > 0);
		ClubBattleRankLabel.text = string.Format(Localization.Get("22000576"), data.LastWeekRank);
		
		Selected.SetActive(data.Selected);
	}

	public void Disselect()
	{
		ClubData.Selected = false;
		Selected.SetActive(false);
	}

	public void Select()
	{
		ClubData.Selected = true;
		Selected.SetActive(true);
	}
}
