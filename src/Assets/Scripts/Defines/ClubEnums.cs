// 클럽/클럽배틀 관련 enum 과 상수
// NoClubMenuVP.SortingButtons 순서, rq_guildlist 의 type
public enum ClubDataType
{
	/// <summary>
	/// These values go out as the list type in the club list request, so renumbering them changes
	/// what the server is asked for.
	/// </summary>
	TotalScore = 0,
	WeeklyScore = 1,
	Invited = 2,
	Recommended = 3,
	Searched = 4,
}

public enum ClubMemberGrade
{
	Normal = 0,
	Agent,
	Leader,
}

// rs_guild_history 타입
public enum ClubHistoryDataType
{
	ClubPointBoosting = 1,
	ClubJoin,
	ClubLeave,
	ClubKick,
	ClubLevelChange,
	ClubBattleMainStage,
	ClubBattleResult,
	ClubLeaderChange,
	ClubSetAgent,
	GUILD_SET_CLUBTM_MEMBER,
	GUILD_DEL_CLUBTM_MEMBER,
}

// rs_guild_league_info.leagueState : 리그 진행 단계 = 남은 클럽 수
public enum GuildLeagueState
{
	/// <summary>
	/// Each value is the number of clubs left. The stages halve in order, 32 → 16 → 8 → 4 → 2, and
	/// FINISH (1) means one club remains. BEFORE (0) lies outside that sequence.
	/// </summary>
	GUILD_LEAGUE_BEFORE = 0,
	LEAGUE_FINISH = 1,
	LEAGUE_2 = 2,
	LEAGUE_4 = 4,
	LEAGUE_8 = 8,
	LEAGUE_16 = 16,
	LEAGUE_32 = 32,
}

// BattleStatusData.LeagueState (GuildLeagueState 값)
public static class ClubLeagueState
{
	/// <summary>
	/// These constants are the GuildLeagueState values cast to int, so they compare directly with
	/// BattleStatusData.LeagueState and follow any change to the enum.
	/// </summary>
	public const int 환전_기간 = (int)GuildLeagueState.GUILD_LEAGUE_BEFORE;
	public const int 클럽리그_끝 = (int)GuildLeagueState.LEAGUE_FINISH;
}

public enum BattleStatusType
{
	/// <summary>
	/// Rounds alternate Prepare then Progress from 32 down to 2, so each Progress is its Prepare
	/// plus one: Rank32_Prepare is 1 and Rank32_Progress is 2.
	/// </summary>
	PrepareBattle = 0,
	Rank32_Prepare,
	Rank32_Progress,
	Rank16_Prepare,
	Rank16_Progress,
	Rank8_Prepare,
	Rank8_Progress,
	Rank4_Prepare,
	Rank4_Progress,
	Rank2_Prepare,
	Rank2_Progress,
	FinishBattle,
	AfterBattle,
}

public enum BattleInfoShowDataType
{
	NoClub = 0,
	LowRank,
	InProgress,
}

public enum LowRankMarkType
{
	NoMark = 0,
	Fail16,
	Fail8,
	Fail4,
	Fail2,
	FailWin,
}

public enum NextLeagueMarkType
{
	NoMark = 0,
	Reach16,
	Reach8,
	Reach4,
	Reach2,
}

// ClubBattleMenuModel.BattleClubDatas 인덱스, rq_league_guildlist 의 type
public enum ClubBattleListType
{
	ThisWeekClubData = 0,
	LastWeekClubData = 1,
	LeagueWinnerData = 2,
}

public enum BattleClubListDataType
{
	CurrentSeason = 0,
	LastSeason = 1,
}
