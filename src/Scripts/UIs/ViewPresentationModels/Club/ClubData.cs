/// <summary>
/// One club row for the club lists. NoClubMenuModel copies each server response's per-row fields
/// into it and adds a localized last-week rank string. ClubListController clears its Selected flag
/// when the highlight moves.
/// </summary>
public class ClubData
{
	public ClubData()
	{
	}

	public bool Invited;

	public ClubDataType DataType;

	public int GuildSerial;

	public string Name;

	public string Description;

	public int Level;

	public int MemberCount;

	public int MaxMemberCount;

	public int Emblem;

	public string EmblemSprite;

	public int TotalScore;

	public int WeeklyScore;

	public int TotalRank;

	public int WeeklyRank;

	public int LastWeekRank;

	public string LastWeekRankString;

	public bool IsAutoJoin;

	public bool isBuffActive;

	public bool Selected;

	public long LeaderSerial;

	public long AgentSerial;

	public string Notice;

	public int NewAttendanceCount;

	public int OldAttendanceCount;

	public int EmblemBorder;
}
