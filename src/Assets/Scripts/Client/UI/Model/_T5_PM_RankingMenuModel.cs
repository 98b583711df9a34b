/*
 * Holds ranking data for four categories, indexed by their rankType number, and publishes each
 * finished category through the static ReceivedMyRankData event. Server-driven categories arrive
 * as a list via SetRankData, then as the player's own entry via SetMyRankData, which inserts or
 * flags the player's row before raising the event. The friend category is assembled here instead:
 * once game friends, the second friend list and the player's own score have all arrived,
 * SortFriendData merges the friend lists without duplicates, sorts by score and assigns ranks.
 * ExistingRankData replays a stored category without any request.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One category's ranking, with Rankings ordered by rank so the entry for rank n sits at index n -
/// 1.
/// </summary>
public class RankingsList
{
    public int rankType;
    public int start;
    public List<Ranking> Rankings = new List<Ranking>();
}

public class Ranking
{
    public int rankType;
    public int start;

    public long userSerial;
    public string nickname;
    public string profileImageUrl;
    public int location;
    public int grade;
    public int lvl;
    public long score;
    public int rank;
	public int avatar;
	public int profileBorder;

    /// <summary>
    /// falseData marks an entry made on the client for a player without a server rank; myRankData
    /// marks the player's own row in a list.
    /// </summary>
    public bool falseData;
    public bool myRankData;
}

public class RankingMenuModel
{
    public delegate void _ReceivedRankData();
    public event _ReceivedRankData ReceivedRankData;

    public delegate void _ReceivedMyRankData(RankingsList rankList, Ranking myRankList);
    /// <summary>
    /// Static, so listeners subscribe on the type and receive every category; the controller
    /// filters by rankType itself.
    /// </summary>
    public static event _ReceivedMyRankData ReceivedMyRankData;

    public RankingsList[] RankData { get; private set; }
    public Ranking[] MyRankData { get; private set; }

    List<LordeTec.AllFriends> allFriendList = new List<LordeTec.AllFriends>();
    HashSet<long> allfriendUserSerialSet = new HashSet<long>();

    bool gameFriendDataReady;
    bool kakaoFriendDataReady;
    bool myScoreDataReady;
    ProfileAccount myAccount;

    public RankingMenuModel()
    {
        // Four slots, one per category number; rankType values outside 0 to 3 would index out of
        // range.
        RankData = new RankingsList[] { new RankingsList(), new RankingsList(), new RankingsList(), new RankingsList() };
        MyRankData = new Ranking[] { new Ranking(), new Ranking(), new Ranking(), new Ranking() };

        myAccount = MonoSingleton<LordeTec.NetData>.Instant.AccountProfile.account;

        // Both friend readiness events feed SortFriendData, which also waits for the player's
        // friend score.
        ReferenceManager.GameFriendDataReady += GameFriendDataReady;
        ReferenceManager.KakaoFriendDataReady += KakaoFriendDataReady;
    }

    public void SetRankData(RankingsList rankList)
    {
        int rankType = rankList.rankType;
        RankData[rankType] = rankList;
    }

    /// <summary>
    /// Must follow SetRankData for the same category, because it reads and may extend
    /// RankData[rankType].
    /// </summary>
    public void SetMyRankData(Ranking myRanking)
    {
        int rankType = myRanking.rankType;
        // Rank 0 means the server gave no rank: the player is appended as a placeholder one past
        // the end, e.g. with 250 entries it gets rank 251. Otherwise, if the rank falls inside the
        // list (rank 7 with at least 7 entries), the row at index 6 is flagged as the player's.
        if (myRanking.rank == 0)
        {
            myRanking.rank = RankData[rankType].Rankings.Count + 1;
            myRanking.falseData = true;
            RankData[rankType].Rankings.Add(myRanking);
        }

        else if (RankData[rankType].Rankings.Count >= myRanking.rank)
            RankData[rankType].Rankings[myRanking.rank - 1].myRankData = true;

        MyRankData[rankType] = myRanking;

        // Raised after both arrays are updated, so listeners see the final list and own entry
        // together.
        if (ReceivedMyRankData != null)
        {
            ReceivedMyRankData(RankData[rankType], MyRankData[rankType]);
        }
    }

    public void ExistingRankData(int rankType)
    {
        if (ReceivedMyRankData != null)
        {
            ReceivedMyRankData(RankData[rankType], MyRankData[rankType]);
        }
    }

    public static void RequestRankData(RankType rankType)
    {
        int rank = (int)rankType;
        // Non-friend categories are fetched as five pages of 50 starting at 0, 50, 100, 150 and
        // 200, so up to 250 entries, followed by a separate request with start -1 and count 0.
        if (rankType != RankType.FRIEND)
        {
            for (int i = 0; i < 5; i++)
            {
                MonoSingleton<LordeTec.NetworkSession>.Instant.On_rq_rb_ranklist(rank, i * 50, 50);
            }
            MonoSingleton<LordeTec.NetworkSession>.Instant.On_rq_rb_ranklist(rank, -1, 0);
        }
        else if(rankType == RankType.FRIEND)
        {
            // The friend category asks for both friend lists plus the same start -1, count 0
            // request; the ranking itself is assembled locally by SortFriendData once its three
            // readiness flags are set.
            FriendMenuModel.RequestGameFriendData();
            FriendMenuModel.RequestKakaoFriendData();
            MonoSingleton<LordeTec.NetworkSession>.Instant.On_rq_rb_ranklist(rank, -1, 0);
        }
    }

    #region [Friend Score Calculation]
    public void SetMyFriendRankData(Ranking rankList)
    {
        int rankType = rankList.rankType;
        MyRankData[rankType] = rankList;
        // Rank 0 again means unranked; this flag makes SortFriendData append the player at the end
        // instead of ranking them by score.
        if (MyRankData[rankType].rank == 0)
            MyRankData[rankType].falseData = true;
        myScoreDataReady = true;
        SortFriendData();
    }

    void GameFriendDataReady()
    {
        gameFriendDataReady = true;
        SortFriendData();
    }

    void KakaoFriendDataReady()
    {
        kakaoFriendDataReady = true;
        SortFriendData();
    }

    void SortFriendData()
    {
        // The three inputs can arrive in any order; only the call that completes the set goes on.
        if (!gameFriendDataReady || !kakaoFriendDataReady || !myScoreDataReady) return;

        // Clearing the flags means every later rebuild needs all three inputs to arrive again, and
        // clearing the lists keeps earlier friends from being counted twice.
        FriendScoreDataReset();

        // Game friends are merged first, so a user present in both lists keeps their game friend
        // entry.
        CombineFriendData(MonoSingleton<LordeTec.NetData>.Instant.GameFriends);
	    CombineFriendData(MonoSingleton<LordeTec.NetData>.Instant.KAppFriends);
		
		RankingsList sortedList = new RankingsList();

        int rankType = (int)RankType.FRIEND;

        // A ranked player is added as an ordinary entry so they take their place by score among
        // friends.
        if (!MyRankData[rankType].falseData)
        {
            LordeTec.AllFriends myFalseData = new LordeTec.AllFriends();
            myFalseData.userSerial = myAccount.serialID;
            myFalseData.nickname = myAccount.nickName;
            myFalseData.profileImageUrl = myAccount.profileURL;
            myFalseData.location = myAccount.location;
            myFalseData.grade = myAccount.grade;
            myFalseData.lvl = myAccount.lv;
            myFalseData.score = MyRankData[rankType].score;
			myFalseData.avatar = myAccount.avatar;
            myFalseData.profileBorder = myAccount.profileBorder;
            allFriendList.Add(myFalseData);
        }
		
		
		// Sort by score
		LordeTec.AllFriends[] sortList = allFriendList.ToArray();
		// Ascending sort then reverse gives highest score first. Array.Sort is not stable, so the
		// order of equal scores is not fixed, and tied players still get different ranks.
		Array.Sort(sortList, (friend1, friend2) => friend1.score.CompareTo(friend2.score));			
		Array.Reverse(sortList);
		
		// For Sorted Data
		for (int i = 0; i < sortList.Length; i++)
		{			      			
            sortedList.rankType = rankType;
            Ranking newFriend = new Ranking();
			newFriend.userSerial = sortList[i].userSerial;			
            newFriend.nickname = sortList[i].nickname;
            newFriend.profileImageUrl = sortList[i].profileImageUrl;
            newFriend.location = sortList[i].location;
            newFriend.grade = sortList[i].grade;
            newFriend.lvl = sortList[i].lvl;
            newFriend.score = sortList[i].score;
            // Example: friends scoring 300 and 100 with the player at 200 give ranks 1, 2 and 3,
            // with the player at rank 2.
            newFriend.rank = i + 1;
			newFriend.avatar = sortList[i].avatar;
            newFriend.profileBorder = sortList[i].profileBorder;

            sortedList.Rankings.Add(newFriend);
		}
		
        // An unranked player goes after all friends with the next rank and the account score.
        if (MyRankData[rankType].falseData)
        {
            sortedList.rankType = 3;
            Ranking myFalseData = new Ranking();
            myFalseData.userSerial = myAccount.serialID;
            myFalseData.nickname = myAccount.nickName;
            myFalseData.profileImageUrl = myAccount.profileURL;
            myFalseData.location = myAccount.location;
            myFalseData.grade = myAccount.grade;
            myFalseData.lvl = myAccount.lv;
            myFalseData.score = myAccount.score;
            myFalseData.rank = sortedList.Rankings.Count + 1;
            myFalseData.falseData = true;
            myFalseData.myRankData = true;
			myFalseData.avatar = myAccount.avatar;
			myFalseData.profileBorder = myAccount.profileBorder;

            sortedList.Rankings.Add(myFalseData);
            MyRankData[rankType] = myFalseData;
        }
        else
        {
            // For a ranked player, their own row is found by serial and its position becomes the
            // stored rank.
            for (int j = 0; j < sortedList.Rankings.Count; j++)
            {
                if (sortedList.Rankings[j].userSerial != myAccount.serialID)
                {
                    continue;
                }

                sortedList.Rankings[j].myRankData = true;
                MyRankData[rankType].rank = sortedList.Rankings[j].rank;
                break;
            }
        }

        RankData[rankType] = sortedList;
        MyRankData[rankType].myRankData = true;

        if (ReceivedMyRankData != null)
        {
            ReceivedMyRankData(RankData[rankType], MyRankData[rankType]);
        }
    }

    void CombineFriendData(LordeTec.FriendTypes friendType)
    {
        // Friend data is a set of parallel lists read at index i; the loop runs to nickName.Count,
        // so every other list must be at least that long.
        for (int i = 0; i < friendType.nickName.Count; i++)
        {
            // Skips serials already merged from an earlier list.
            if (allfriendUserSerialSet.Contains(friendType.userSerial[i]))
                continue;

            LordeTec.AllFriends newFriend = new LordeTec.AllFriends();
            newFriend.nickname = friendType.nickName[i];
            newFriend.profileImageUrl = friendType.profileImageUrl[i];
            newFriend.userSerial = friendType.userSerial[i];
            newFriend.location = friendType.location[i];
            newFriend.grade = friendType.grade[i];
            newFriend.lvl = friendType.lvl[i];
            newFriend.score = friendType.score[i];
			newFriend.avatar = friendType.avatar[i];
            newFriend.profileBorder = friendType.profileBorder[i];

            // combined friend
            allFriendList.Add(newFriend);		
            allfriendUserSerialSet.Add(newFriend.userSerial);
        }
    }

    void FriendScoreDataReset()
    {
        gameFriendDataReady = false;
        kakaoFriendDataReady = false;
        myScoreDataReady = false;
        allFriendList.Clear();
        allfriendUserSerialSet.Clear();
    }
    #endregion
}
