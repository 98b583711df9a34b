/*
 * Tracks the player's rank from rank-type-3 ranking data. When ReceiveDataMode is set and the new
 * rank is lower than the previous one, it stores the list and finds the player's row. It queues
 * the popup if a row below that one exists.
 */
using UnityEngine;
using LordeTec;

public class FriendReversePopupModel 
{
	public int MyPrevRank;
	public RankingsList CurrRankList;
	public int MyListIndex;
	public int FriendListIndex;
	public bool ReceiveDataMode;
	
	public FriendReversePopupModel() 
	{
		RankingMenuModel.ReceivedMyRankData += SortMyRank;
	}
	
	private void SortMyRank(RankingsList rankList, Ranking myRankList)
 	{
		if(rankList.rankType != 3) return;
		
		//If we don't have data so far, save data
		if(MyPrevRank == 0)
		{
			MyPrevRank = myRankList.rank;
		}
		
		// While ReceiveDataMode is false, this returns before the final update, so MyPrevRank
		// keeps its older value.
		if(!ReceiveDataMode) return;
		ReceiveDataMode = false;
		
		// A lower number is a better rank; for example, previous 5 and new 3 passes.
		if(myRankList.rank < MyPrevRank)
		{
			CurrRankList = rankList;
			
			for(int i = 0; i < CurrRankList.Rankings.Count; i++)
			{
				if(CurrRankList.Rankings[i].userSerial == NetData.Instant.AccountProfile.account.serialID)
				{
					// If the player's serial is not in the list, MyListIndex keeps its earlier
					// value, which starts at 0.
					MyListIndex = i;
					break;
				}
			}
			
			FriendListIndex = MyListIndex + 1;
			
			if(CurrRankList.Rankings.Count > FriendListIndex)
			{
				QueueManager.QueueFriendReverse();
			}
		}
		
		MyPrevRank = myRankList.rank;
	}
}
