/*
 * Fills the daily reward popup from the shared daily reward model. The ReferenceManager open event
 * shows the view, and the league, rank change, current rank and prize fields are copied from the
 * model into the view. Hiding the popup then advances the after-login queue.
 */
using UnityEngine;

public class DailyRewardPopupController : PopupController
{
	/// <summary>
	/// Static, so every instance shares the view and model last set by any constructor.
	/// </summary>
	private static DailyRewardPopupVP VP;
	private static DailyRewardModel dailyReward;
	
	public DailyRewardPopupController(PopupVP popupVP) : base(popupVP)
	{
		VP = (DailyRewardPopupVP)popupVP;

		ReferenceManager.OpenDailyRewardPopup += ShowView;
		dailyReward = UIModelManager.DailyReward;
	}

	public override void Unsubscribe()
	{
		base.Unsubscribe();
		ReferenceManager.OpenDailyRewardPopup -= ShowView;
	}
	
	protected override void InitData()
	{
		DailyRewardInfo();
	}

	public override void ShowView()
	{
		base.ShowView();
	}

	public override void HideView()
	{
		base.HideView();
        QueueManager.IterateAfterLoginQueue();
	}

	private void DailyRewardInfo()
	{
		VP.DailyRewardInfoLabel.text = Localization.Get(LordeTec.TableUtil.leagueTable(dailyReward.RewardGrade).league_Name.ToString()) + Localization.Get("11200602");
		VP.CurrLeagueSprite.spriteName = GeneralUtils.GradeSprite(dailyReward.RewardGrade);
		VP.CurrLeagueName.text = Localization.Get(LordeTec.TableUtil.leagueTable(dailyReward.RewardGrade).league_Name.ToString());
		VP.RankChangeLabel.text = dailyReward.RankChange + Localization.Get("11100025");
		VP.CurrentRankLabel.text = dailyReward.CurrentRank + Localization.Get("11100025");
		// RankIncrease is -1 when the rank number grew, so only that case shows the down arrow; 0
		// and 1 both show the up arrow. Example: moving from rank 6 to 5 gives 1 and an up arrow.
		if(dailyReward.RankIncrease == -1)
		{
			VP.RankChangeSprite.spriteName = "arrow_rankdown";
		}
		else if(dailyReward.RankIncrease == 0)
		{
			VP.RankChangeSprite.spriteName = "arrow_rankup";
		}
		else if(dailyReward.RankIncrease == 1)
		{
			VP.RankChangeSprite.spriteName = "arrow_rankup";
		}
		VP.RankingPrize1Type.spriteName = GeneralUtils.RankPrizeTypeSprite(1);
		VP.RankingPrize1Amount.text = dailyReward.RankPrize1Amount.ToString();
	}
}
