/*
 * Club entry in a battle listing: Set stores the BattleClubData, toggles the battle-active, score
 * and own-club markers, fills the labels and emblem, then picks a medal or numeric rank and a
 * result sprite from the data's two mark types.
 */
using UnityEngine;

public class ClubBattleCardVP : ViewPresentation
{
	[Header("State")]
	public GameObject BattleActive;
	public GameObject ScoreActive;
	public GameObject MyClub;

	[Header("Sprites")]
	public UISprite ClubLvlSprite;
	public UISprite ClubSprite;
	public UISprite ResultSprite;
	public UISprite ClubBorder;

	[Header("Labels")]
	public UILabel ClubName;
	public UILabel ClubMemberCount;
	public UILabel ClubScore;
	public UILabel ClubLvl;
	public UILabel BattleScore;
	
	[Header("Ranking")]
	public UISprite MedalSprite;
	public UILabel RankLabel;
	
	[HideInInspector]
	public int Rank;
	public BattleClubData BattleClubData;

	bool isTop3;

	public void Set(BattleClubData data)
	{
		BattleClubData = data;

		ScoreActive.SetActive(!data.IsBattleActive);
		BattleActive.SetActive(data.IsBattleActive);
		MyClub.SetActive(data.IsMyClub);

		ClubName.text = data.Name;
		ClubMemberCount.text = string.Format(Localization.Get("22000629"), data.MemberCount, data.MaxMemberCount);
		ClubScore.text = data.TotalScore.ToString();
		ClubLvl.text = data.Level.ToString();
		BattleScore.text = string.Format(Localization.Get("22000630"), data.CurrentBattleScore);
		ClubSprite.spriteName = data.Emblem;

		// Any TotalRank of 3 or below, zero included, shows a trophy named by rank, e.g. rank 2
		// gives trophy_2; higher ranks show the number instead.
		isTop3 = data.TotalRank <= 3;

		if(isTop3)
		{
			MedalSprite.gameObject.SetActive(true);
			MedalSprite.spriteName = "trophy_" + data.TotalRank;
			RankLabel.gameObject.SetActive(false);
		}
		else
		{
			MedalSprite.gameObject.SetActive(false);
			RankLabel.gameObject.SetActive(true);
			RankLabel.text = data.TotalRank.ToString();
		}

		GeneralUtils.BorderSetting(false, ClubBorder, data.EmblemBorder);

		// The result sprite is visible when either mark is set; with both NoMark it is hidden and
		// its name is left as before.
		ResultSprite.gameObject.SetActive(data.LowRankMarkType != LowRankMarkType.NoMark || data.NextLeagueMarkType != NextLeagueMarkType.NoMark);

		// Fail16 gives battleresult_top32, Fail8 top16, Fail4 top8, and both Fail2 and FailWin
		// give top4.
		switch(data.LowRankMarkType)
		{
		case LowRankMarkType.NoMark:
			break;
		case LowRankMarkType.Fail16:
			ResultSprite.spriteName = "battleresult_top" + 32;
			break;
		case LowRankMarkType.Fail8:
			ResultSprite.spriteName = "battleresult_top" + 16;
			break;
		case LowRankMarkType.Fail4:
			ResultSprite.spriteName = "battleresult_top" + 8;
			break;
		case LowRankMarkType.Fail2:
			ResultSprite.spriteName = "battleresult_top" + 4;
			break;
		case LowRankMarkType.FailWin:
			ResultSprite.spriteName = "battleresult_top" + 4;
			break;
		}

		// This switch runs second, so a next-league mark overrides the low-rank sprite when both
		// are set; e.g. Reach8 gives nextbattle_Top8.
		switch(data.NextLeagueMarkType)
		{
		case NextLeagueMarkType.NoMark:
			break;
		case NextLeagueMarkType.Reach16:
			ResultSprite.spriteName = "nextbattle_Top" + 16;
			break;
		case NextLeagueMarkType.Reach8:
			ResultSprite.spriteName = "nextbattle_Top" + 8;
			break;
		case NextLeagueMarkType.Reach4:
			ResultSprite.spriteName = "nextbattle_Top" + 4;
			break;
		case NextLeagueMarkType.Reach2:
			ResultSprite.spriteName = "nextbattle_Top" + 2;
			break;
		}
	}
}
