/*
 * Club row for last week's battle: Set shows the card, stores the BattleClubData and fills name,
 * member count against maximum, level, emblem and border.
 */
using UnityEngine;

public class LastWeekBattleCardVP : ViewPresentation
{
	[Header("Sprites")]
	public UISprite ClubLvlSprite;
	public UISprite ClubSprite;
	public UISprite ClubBorder;

	[Header("Labels")]
	public UILabel ClubName;
	public UILabel ClubMemberCount;
	public UILabel ClubLvl;
	
	public BattleClubData BattleClubData;

	public void Set(BattleClubData data)
	{
		Show();
		BattleClubData = data;
		
		ClubName.text = data.Name;
		ClubMemberCount.text = string.Format(Localization.Get("22000629"), data.MemberCount, data.MaxMemberCount);
		ClubLvl.text = data.Level.ToString();

		ClubSprite.spriteName = data.Emblem;
		GeneralUtils.BorderSetting(false, ClubBorder, data.EmblemBorder);
	}
}
