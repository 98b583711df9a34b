/*
 * Converts a last-week ranking reply into per-category results for the ranking popup. The reply's
 * columns are copied into parallel lists. The final row, which belongs to the player, is split off
 * into MyLastWeekResult, and the remaining rows are built into objects sorted by rank. The results
 * go into the LastWeekRankings slot of the current RankType, and ProcessedLastWeekRankData then
 * tells subscribers that the slot is ready.
 */
using LordeTec;
using System;
using System.Collections.Generic;

/// <summary>
/// One list per column; index i across all the lists describes the same player.
/// </summary>
public class LastWeekResultList
{
	public int rankType;
	public List<long> userSerial = new List<long>();
	public List<string> nickname = new List<string>();
	public List<string> profileImageUrl = new List<string>();
	public List<int> location = new List<int>();
	public List<int> grade = new List<int>();
	public List<int> lvl = new List<int>();
	public List<long> score = new List<long>();
	public List<int> rank = new List<int>();
	public List<int> profileBorder = new List<int>();
	public List<int> avatar = new List<int>();
}

public class LastWeekResult
{
	public int rankType;
	public long userSerial;
	public string nickname;
	public string profileImageUrl;
	public int location;
	public int grade;
	public int lvl;
	public long score;
	public int rank;
	public int profileBorder;
	public int avatar;
}

/// <summary>
/// The player's own row, with display values already formatted as strings.
/// </summary>
public class MyLastWeekResult
{
	public string Nickname;
	public string Lvl;
	public string Location;
	public string Score;
	public string GradeSprite;
	public string GradeLeague;
	public string Profile;
	public int Rank;
	public int ProfileBorder;
	public int Avatar;
}

/// <summary>
/// Per-category result set. LastWeekResults is sorted by ascending rank, and MyLastWeekResult is
/// replaced only when MyRecordExists is set true.
/// </summary>
public class LastWeekRankings
{
	public LastWeekResult[] LastWeekResults;
	public bool MyRecordExists;
	public MyLastWeekResult MyLastWeekResult;
}

public class LastWeekRankPopupModel
{
	public RankType CurrRankType; //We're using RankType in place of TypeID	

	/// <summary>
	/// Keyed by (int)RankType and filled in the constructor with an empty entry for every enum
	/// value, so a lookup by any RankType finds a slot.
	/// </summary>
	public Dictionary<int, LastWeekRankings> LastWeekRankings = new Dictionary<int, LastWeekRankings>();

	private LastWeekRankings lastWeekRankings;
	private LastWeekResultList weekResultList = new LastWeekResultList();

	public LastWeekRankPopupModel()
	{
		ReferenceManager.LastWeekRankData += ProcessLastWeekRankData;

		foreach (RankType value in Enum.GetValues(typeof(RankType)))
		{
			LastWeekRankings.Add((int)value, new LastWeekRankings());
		}
	}

	public delegate void _ProcesssedLastWeekRankData();
	public event _ProcesssedLastWeekRankData ProcessedLastWeekRankData;

	public void SetRankType(RankType rankType)
	{
		CurrRankType = rankType;
	}

	private void ProcessLastWeekRankData(rs_rb_weekresult Protocol)
	{
		// The slot is chosen by CurrRankType, not by the reply's rankType, so the category must be
		// set before the reply arrives.
		lastWeekRankings = LastWeekRankings[(int)CurrRankType];

		ProcessProtocolToWeekResultList(Protocol);
		CheckMyResult();
		SortResults();

		if(ProcessedLastWeekRankData != null)
		{
			ProcessedLastWeekRankData();
		}
	}

	private void ProcessProtocolToWeekResultList(rs_rb_weekresult Protocol)
	{
		weekResultList = new LastWeekResultList();

		weekResultList.rankType = Protocol.rankType;
		weekResultList.userSerial = Protocol.userSerial;
		weekResultList.nickname = Protocol.nickname;
		weekResultList.profileImageUrl = Protocol.profile;
		weekResultList.location = Protocol.location;
		weekResultList.grade = new List<int>();
		for(int i = 0; i < Protocol.grade.Count; ++i)
		{
			// Only the first byte returned by BitConverter is kept. On a little-endian machine
			// that is the lowest byte, so a value of 0x0165 becomes 101.
			byte[] gByteArray = BitConverter.GetBytes(Protocol.grade[i]);
			weekResultList.grade.Add((int)gByteArray[0]);
		}
		weekResultList.lvl = Protocol.lv;
		weekResultList.score = Protocol.battleScore;
		weekResultList.rank = Protocol.rank;
		weekResultList.profileBorder = Protocol.profileBorder;
		weekResultList.avatar = Protocol.avatar;
	}
	
	private void CheckMyResult()
	{
		//My result is last entry
		int lastIndex = weekResultList.rank.Count - 1;
		
		// A non-zero rank in the final row means the player has a record. Rank 0 sets
		// MyRecordExists false and leaves the previous MyLastWeekResult in place. The reply must
		// hold at least one row, or index -1 throws.
		if(weekResultList.rank[lastIndex] != 0)
		{
			MyLastWeekResult myLastWeekResult = new MyLastWeekResult();
			
			myLastWeekResult.Nickname = weekResultList.nickname[lastIndex];
			myLastWeekResult.Lvl = weekResultList.lvl[lastIndex].ToString();
			myLastWeekResult.Location = GeneralUtils.ProcessLocation(weekResultList.location[lastIndex]);
			myLastWeekResult.Score = weekResultList.score[lastIndex].ToString();
			myLastWeekResult.GradeSprite = GeneralUtils.GradeSprite(weekResultList.grade[lastIndex]);
			myLastWeekResult.GradeLeague = GeneralUtils.LeagueName(weekResultList.grade[lastIndex]);
			myLastWeekResult.Profile = weekResultList.profileImageUrl[lastIndex];
			myLastWeekResult.Rank = weekResultList.rank[lastIndex];
			myLastWeekResult.ProfileBorder = weekResultList.profileBorder[lastIndex];
			myLastWeekResult.Avatar = weekResultList.avatar[lastIndex];
			
			lastWeekRankings.MyLastWeekResult = myLastWeekResult;
			lastWeekRankings.MyRecordExists = true;
		}
		else
		{
			lastWeekRankings.MyRecordExists = false;
		}
		
		// The player's row is removed from every list whether or not it was used, so SortResults
		// sees only the other players.
		weekResultList.userSerial.RemoveAt(lastIndex);
		weekResultList.nickname.RemoveAt(lastIndex);
		weekResultList.profileImageUrl.RemoveAt(lastIndex);
		weekResultList.location.RemoveAt(lastIndex);
		weekResultList.grade.RemoveAt(lastIndex);
		weekResultList.lvl.RemoveAt(lastIndex);
		weekResultList.score.RemoveAt(lastIndex);
		weekResultList.rank.RemoveAt(lastIndex);
		weekResultList.profileBorder.RemoveAt(lastIndex);
		weekResultList.avatar.RemoveAt(lastIndex);
	}

	private void SortResults()
	{
		LastWeekResult[] unSortedData = new LastWeekResult[weekResultList.rank.Count];

		for(int i = 0; i < weekResultList.rank.Count; ++i)
		{
			unSortedData[i] = new LastWeekResult();
			unSortedData[i].userSerial = weekResultList.userSerial[i];
			unSortedData[i].nickname = weekResultList.nickname[i];
			unSortedData[i].profileImageUrl = weekResultList.profileImageUrl[i];
			unSortedData[i].location = weekResultList.location[i];
			unSortedData[i].grade = weekResultList.grade[i];
			unSortedData[i].lvl = weekResultList.lvl[i];
			unSortedData[i].score = weekResultList.score[i];
			unSortedData[i].rank = weekResultList.rank[i];
			unSortedData[i].profileBorder = weekResultList.profileBorder[i];
			unSortedData[i].avatar = weekResultList.avatar[i];
		}

		// Sorts ascending by rank, so ranks 3, 1, 2 become 1, 2, 3. Array.Sort is not stable, so
		// rows with equal ranks may change order.
		Array.Sort(unSortedData, delegate(LastWeekResult data1, LastWeekResult data2) {return data1.rank.CompareTo(data2.rank);});

		lastWeekRankings.LastWeekResults = unSortedData;
	}
}
