/*
 * Collects the end-of-week ranking result when ReferenceManager.WeekResultData fires, then queues
 * the season-end popup. SortWeekResult walks the rewardGroup, rewardType and rewardValue lists
 * together by index. Groups 1 to 4 fill the per-ranking prize lists, and groups 5 to 7 set
 * ThisSeasonResult and fill the promotion-result prize lists. Each Type list stays index-aligned
 * with its Value list because both are appended together. rewardInfo is copied into LastWeekRank
 * before QueueManager.QueueSeasonEnd is called.
 */
using System.Collections.Generic;

public class SeasonEndPopupModel {
	public enum SeasonResult { Promotion, Stay, Demotion };
	public BetterList<int> KakaoRankPrizeValue;
	public BetterList<int> KakaoRankPrizeType;
	public BetterList<int> LeagueRankPrizeValue;
	public BetterList<int> LeagueRankPrizeType;
	public BetterList<int> AreaRankPrizeValue;
	public BetterList<int> AreaRankPrizeType;
	public BetterList<int> FriendRankPrizeValue;
	public BetterList<int> FriendRankPrizeType;
	public BetterList<int> RankResultPrizeValue;
	public BetterList<int> RankResultPrizeType;
	public BetterList<int> LastWeekRank;
	public SeasonResult ThisSeasonResult;

	public SeasonEndPopupModel() {
		KakaoRankPrizeValue = new BetterList<int>();
		KakaoRankPrizeType = new BetterList<int>();
		LeagueRankPrizeValue = new BetterList<int>();
		LeagueRankPrizeType = new BetterList<int>();
		AreaRankPrizeValue = new BetterList<int>();
		AreaRankPrizeType = new BetterList<int>();
		FriendRankPrizeValue = new BetterList<int>();
		FriendRankPrizeType = new BetterList<int>();
		RankResultPrizeValue = new BetterList<int>();
		RankResultPrizeType = new BetterList<int>();
		LastWeekRank = new BetterList<int>();
		ReferenceManager.WeekResultData += SortWeekResult;
	}

	/// <summary>
	/// When result is 1 it returns with nothing stored or queued; otherwise every entry is read and
	/// its group picks the target lists.
	/// </summary>
	private void SortWeekResult(rs_rb_confirm_weekresult Protocol) {
		if(Protocol.result == 1) {
			return;
		}
		for(int i=0; i<Protocol.rewardGroup.Count; i++) {

			// The switch sets the season result before the zero check, so an entry such as group 6
			// with value 0 still makes ThisSeasonResult Stay while adding no prize. When several
			// entries carry groups 5 to 7, the last one wins.
			switch(Protocol.rewardGroup[i]) {
			case 5:
				ThisSeasonResult = SeasonResult.Promotion;
				break;
			case 6:
				ThisSeasonResult = SeasonResult.Stay;
				break;
			case 7:
				ThisSeasonResult = SeasonResult.Demotion;
				break;
			}

			// Entries with a zero type or zero value add nothing. Example: group 5, type 2, value
			// 7000 passes this check, sets Promotion, and appends 2 and 7000 to the
			// promotion-result lists.
			if(Protocol.rewardType[i] == 0 || Protocol.rewardValue[i] == 0) {
				continue;
			}
			//==========랭킹 보상
			if(Protocol.rewardGroup[i] == 1) {
				KakaoRankPrizeType.Add(Protocol.rewardType[i]);
				KakaoRankPrizeValue.Add(Protocol.rewardValue[i]);
			} else if(Protocol.rewardGroup[i] == 2) {
				LeagueRankPrizeType.Add(Protocol.rewardType[i]);
				LeagueRankPrizeValue.Add(Protocol.rewardValue[i]);
			} else if(Protocol.rewardGroup[i] == 3) {
				AreaRankPrizeType.Add(Protocol.rewardType[i]);
				AreaRankPrizeValue.Add(Protocol.rewardValue[i]);
			} else if(Protocol.rewardGroup[i] == 4) {
				FriendRankPrizeType.Add(Protocol.rewardType[i]);
				FriendRankPrizeValue.Add(Protocol.rewardValue[i]);
			}
			//==========승강 보상
			else if(Protocol.rewardGroup[i] == 5) {
				ThisSeasonResult = SeasonResult.Promotion;
				RankResultPrizeType.Add(Protocol.rewardType[i]);
				RankResultPrizeValue.Add(Protocol.rewardValue[i]);
			} else if(Protocol.rewardGroup[i] == 6) {
				ThisSeasonResult = SeasonResult.Stay;
				RankResultPrizeType.Add(Protocol.rewardType[i]);
				RankResultPrizeValue.Add(Protocol.rewardValue[i]);
			} else if(Protocol.rewardGroup[i] == 7) {
				ThisSeasonResult = SeasonResult.Demotion;
				RankResultPrizeType.Add(Protocol.rewardType[i]);
				RankResultPrizeValue.Add(Protocol.rewardValue[i]);
			}
		}

		// rewardInfo may differ in length from the reward lists; all of its values are appended.
		for(int i=0; i<Protocol.rewardInfo.Count; i++) {
			LastWeekRank.Add(Protocol.rewardInfo[i]);
		}
		QueueManager.QueueSeasonEnd();
	}

	/// <summary>
	/// Feeds SortWeekResult a hand-built response with one entry for each group 1 to 5 and four
	/// rank values. Unless result is 1, this yields Promotion and one prize pair in each list.
	/// </summary>
	private void UnitTest() {
		List<int> RewardGroup = new List<int>();
		List<int> RewardInfo = new List<int>();
		List<int> RewardType = new List<int>();
		List<int> RewardeValue = new List<int>();
		RewardGroup.Add(1);
		RewardType.Add(2);
		RewardeValue.Add(1000);
		RewardGroup.Add(2);
		RewardType.Add(1);
		RewardeValue.Add(3000);
		RewardGroup.Add(3);
		RewardType.Add(2);
		RewardeValue.Add(4000);
		RewardGroup.Add(4);
		RewardType.Add(1);
		RewardeValue.Add(5000);
		RewardGroup.Add(5);
		RewardType.Add(2);
		RewardeValue.Add(7000);
		RewardInfo.Add(14);
		RewardInfo.Add(15);
		RewardInfo.Add(22);
		RewardInfo.Add(32);

		rs_rb_confirm_weekresult Protocol = new rs_rb_confirm_weekresult();
		Protocol.rewardGroup = RewardGroup;
		Protocol.rewardInfo = RewardInfo;
		Protocol.rewardType = RewardType;
		Protocol.rewardValue = RewardeValue;
		SortWeekResult(Protocol);
	}
}
