/*
 * Plain data holders for the club battle screens: BattleClubData describes one club's row in a
 * ranking, and BattleStatusData holds the current league and battle status that the controllers
 * read.
 */
using LordeTec;
using System.Collections.Generic;
using System;


public class BattleClubData
{
	public bool Invited;
	public int GuildSerial;
	public string Name;
	public int Level;
	public int MemberCount;
	public int MaxMemberCount;
	public string Emblem;
	public int TotalScore;
	public int TotalRank;
	public int LastWeekRank;
	public int CurrentBattleScore;
	public bool IsBattleActive;
	public int EmblemBorder;
	public LowRankMarkType LowRankMarkType;
	public NextLeagueMarkType NextLeagueMarkType;
	
	/// <summary>
	/// When set on MyClubData, OnClickJoinBattleButton refuses to join.
	/// </summary>
	public bool ReachedNextLeague;
	public bool IsMyClub;
}



public class BattleStatusData
{
	public int LeagueState;
	/// <summary>
	/// Formatted into the toast that blocks joining after the next league is reached.
	/// </summary>
	public string NextLeagueState;
	/// <summary>
	/// AfterBattle selects the prepare layout in ClubBattleInfoController, and any other value
	/// selects the in-progress layout.
	/// </summary>
	public BattleStatusType BattleStatus;
	
	public BattleInfoShowDataType BattleInfoShowData;
	
	public List<BattleClubData> LastWeekBattleWinner = new List<BattleClubData>();
	
	public BattleClubData MyClubData;

	public int GameType;
	public System.DateTime StartTime;
	public string StartTimeString;
	public string StartTimeShortString;
	public long RemainTime;
	/// <summary>
	/// Negated and compared against the join time from PAM multiplied by 60 when joining.
	/// </summary>
	public long ElapseOpenTime;
	public int CurrentRank;
	public int CurrentScore;
	public int MyScore;
	public bool IsActive;
	public bool InProgress;
	public int JoinMemberCount;
	/// <summary>
	/// Indexed per member card in SetMemberData, where a null entry hides its card.
	/// </summary>
	public List<ClubMemberData> JoinMemberData = new List<ClubMemberData>();
	public int ConfirmedNextRoundTeamCount;
}
