// 큐/캐릭터/아이템 관련 enum 과 상수
// BS_CUETABLE.speciality_ID 비트 순서 (power, aim, spin, time)
public enum CueStat
{
	UNDEFINED = -1,
	POWER = 0,
	AIM,
	SPIN,
	TIME,
}

// BS_CUETABLE.Rareness
public enum CueRareness
{
	Normal = 1,
	Good,
	Rare,
	Legend,
	God,
	InfinityLegend,
}

public static class RARENESS
{
	public const CueRareness LEGEND = CueRareness.Legend;
}

public enum CueGradeRareness
{
	Epic = 3,
}

// PConfig 큐 옵션 사용 등급
public enum PAMCueRareness
{
	CueLow = 0,
	CueNormal,
	CueHigh,
	CueRare,
	CueLegend,
}

// PConfig.cueOp 인덱스
public enum CueOption
{
	CueCutShot = 0,
	CueKissShow = 1,
	CueMasse = 2,
	CueExtraAim = 3,
}

// CueData.CardmodeSlot 값 (OPEND 이상은 장착한 룬)
public enum CueSlotState
{
	BLOCK = 0,
	CLOSE = 1,
	OPEND = 2,
}

// BS_SETEFFECT.Effect_type
public enum CueSetID
{
	GoldAddIncome = 1,
	PointAddIncome = 2,
	RubyAddIncome = 3,
	CrystalAddIncome = 4,
}

public enum UpgradeType
{
	NORMAL = 0,
	TRANSCEND,
}

// BS_CHAR.Speciality_ID, BS_MATERIAL.Material_Type
public enum CharacterType
{
	NONE = 0,
	SEXY = 1,
	CUTE = 2,
	PURE = 3,
}

public enum CharState
{
	NONE = 0,
	MAX,
	EQUIP,
	LEVELUP,
	EVOLVE,
	TRANSCEND,
}

// rs_reward_item_list.rewardType / itemType
public enum REWARD_REWARD_TYPE
{
	POOL = 1,			// 큐
	MATERIAL = 2,
	CHAPTER = 3,
	MISSION_LIMIT = 4,	// 일일 퀘스트 보상
	MAIN_QUEST = 5,		// 업적 보상
	PARTS = 6,			// 큐 조각
	MONEY = 7,
}

// 아레나 상자 보상의 rs_reward_item_list.itemType (ObtainCashFullPopup 아레나 상자 팝업의 type: 0 골드, 7 재료)
public enum ObtainType
{
	UserInfo = 0,
	Cue = 1,
	Material = 7,
}

// 아레나 상자 재화 보상의 itemIndex (BS_DATA.ESHOP_PAYMENT_TYPE: GOLD=1, CRYSTAL=3; 상자는 보석을 주지 않고 골드를 준다)
public enum ObtainUserInfoType
{
	Cash = 1,
	Crystal = 3,
}

public enum ECashType
{
	Cash = 2,
}
