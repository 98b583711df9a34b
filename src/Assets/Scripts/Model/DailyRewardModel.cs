/// <summary>
/// Stores the latest daily rank reward reply for the popup and queues its display. Each reply whose
/// result is not 1 overwrites every property and calls QueueManager.QueueDailyReward.
/// </summary>
public class DailyRewardModel
{
	public DailyRewardModel()
	{
		ReferenceManager.DailyRewardData += SortDailyRewardData;
	}
	
	public int RewardGrade { get; private set; }
	public int RankChange { get; private set; }
	public int RankIncrease { get; private set; }
	public int RankPrize1Amount { get; private set; }
	public int CurrentRank { get; private set; }

	public void SortDailyRewardData(rs_confirm_daily_rank_reward data)
	{
		if(data.result == 1)
		{
			return;
		}

		RewardGrade = data.grade;
		CurrentRank = data.rank;
		// A positive difference means the rank number grew, giving RankIncrease -1. A negative one
		// gives 1 and is stored as its magnitude. Example: rank 5 from 6 gives RankChange 1 and
		// RankIncrease 1.
		RankChange = data.rank - data.oldRank;
		
		if(RankChange == 0)
		{
			RankIncrease = 0;
		}
		else if(RankChange > 0)
		{
			RankIncrease = -1;
		}
		else
		{
			RankIncrease = 1;
			RankChange = -RankChange;
		}
		
		RankPrize1Amount = data.amount;
        QueueManager.QueueDailyReward();
	}

	private void UnitTest()
	{
		rs_confirm_daily_rank_reward data = new rs_confirm_daily_rank_reward();
		data.grade = 101;
		data.rank = 5;
		data.oldRank = 6;
		data.amount = 1503;

		SortDailyRewardData(data);
	}
}
