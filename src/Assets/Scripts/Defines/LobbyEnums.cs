// 로비/방 선택 관련 enum 과 상수
public enum EnterType
{
	MainLobby = 0,
	MatchingMenu,
}

public enum ExitType
{
	InitialDefineValue = 0,
	MainLobby,
	MatchingMenu,
	Library = InitialDefineValue,   // 대회전 → 도감: ArenaBattleMenuController.AfterMoveOut 의 기본 처리 (PreviousMenu 표시)
}

public enum RoomSelectionType
{
	Room3Cushion = 0,
	Room8Ball,
	RoomRace,
	RoomClosePvP,
}

// 랭킹 카테고리 버튼 순서 { Kakao, League, Area, Friend }, rq_rb_ranklist 의 type
public enum RankType
{
	KAKAO = 0,
	LEAGUE = 1,
	AREA = 2,
	FRIEND = 3,
}

// PConfig CONTENTS_* 값
public enum ConfigContentsStatus
{
	Dev = 0,
	Service = 1,
	Active = Service,
	Available = Service,
}

// NetData.GetLastMissionStage 그룹
public static class GameType
{
	public const int Single3Cushion = 1;
}

// BS_GAMETABLE index
public enum RoomIndex
{
	Silver1 = 2101,
	Gold1 = 2102,
}

// ProfileAccount.playCnt / winCnt 인덱스
public enum SCORE_TYPE
{
	POCKET = 0,
	RACE = 1,
	CAROM = 2,
}

// TableUtil.ShopTableByType 키 (BS_DATA.ESHOP_SHOP_TYPE)
public static class CashShopTableType
{
	public const int DAILY = (int)LordeTec.BS_DATA.ESHOP_SHOP_TYPE.DAILY_RENEW;
	public const int GOLD = (int)LordeTec.BS_DATA.ESHOP_SHOP_TYPE.GOLD;
}
