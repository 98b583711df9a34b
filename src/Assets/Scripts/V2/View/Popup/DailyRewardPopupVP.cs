/*
 * Holds the scene references that the daily reward controller fills with league, rank change,
 * current rank and prize values.
 */
using UnityEngine;

public class DailyRewardPopupVP : PopupVP
{
	public UILabel DailyRewardInfoLabel;
	public UISprite CurrLeagueSprite;
	public UILabel CurrLeagueName;
	public UILabel RankChangeLabel;
	public UISprite RankChangeSprite;
	public GameObject RankingPrize1;
	public UILabel RankingPrize1Amount;
	public UISprite RankingPrize1Type;
	public UILabel CurrentRankLabel;
}
