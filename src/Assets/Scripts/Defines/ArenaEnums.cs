// 아레나 관련 enum
namespace LordeTec
{
	// rs_arena_group_data 의 순서 (week1~3)
	public enum ArenaRound
	{
		Arena1 = 0,
		Arena2 = 1,
		Arena3 = 2,
		ArenaEnd = 3,
	}
}

// 탭 이름 번호 / arenaIndex
public enum ArenaStatus
{
	Closed = 0,
	Arena1 = 1,
	Arena2 = 2,
	Arena3 = 3,
	Arena2_Ready,
	Arena3_Ready,
	Out_Of_Season,
}

// rs_pvp_arena_register.result
public enum ArenaEntryResult
{
	Success = 0,
	StageFail,
	ArenaClosed,
	AdvanceFail,
	ShortGold,
	ShortLevel,
	ShortTicket,
	OutTryCount,
}

public enum aStatus
{
	NONE = 0,
	TICKET,
	FAIL,
}
