// 경기(인게임) 관련 enum 과 상수
namespace LordeTec
{
	public enum GameMode
	{
		GM_NONE = 0,
		Mode8Ball,
		Mode4Ball,
		Mode3Cushion,
		EightBallRotation,

		// 8볼의 다른 이름들
		BALL8 = Mode8Ball,
		Mode8Pool = Mode8Ball,
		Mode1Set = Mode8Ball,
	}

	public enum MatchType
	{
		Null = 0,
		Unknown = Null,
		Lobby,
		Exercise,
		OneVSOne,
		AllIn,
		Tournament,
		Race,
		Friend,
		MissionStage,
		ClubRace,
		ClubTournamentPrematch,
		ClubTournament,
		GemMarket,
		ComputeTutorial,
	}

	// 순서 비교(<, >=)에 쓰임
	public enum MatchState
	{
		None = 0,
		Intro,
		Banking,
		CardAction,
		StartWait,
		BallRandomRollWait,
		BallRandomRoll,
		Start,
		Turn,
		TurnWait,
		ShotWait,
		Shot,
		ShotResultWait,
		MatchFinishProc,
	}

	// 0-wait, 1-진행중, 2-대기상태
	public enum PlayTurn
	{
		TurnWait = 0,
		TurnOn = 1,
		TurnOff = 2,
		TurnShot = 3,
	}

	public enum PlayBallType
	{
		None = 0,
		NoAssign = None,
		SolidBall,
		StripeBall,
	}

	// 3쿠션 샷 판정. Rule1Cushion + n, Rule3OutsideRail + n 으로 계산하므로 연속값
	// (Rule1Cushion + 0..2쿠션 = Rule1Cushion, Rule0Cushion, Rule2Cushion: 모두 Rule3Cushion 아래, 무득점)
	public enum Rule3CushionType
	{
		RuleNone = 0,
		Rule1Cushion = 1,
		Rule0Cushion = 2,
		Rule2Cushion = 3,
		Rule3Cushion = 4,
		Rule4Cushion = Rule3Cushion,		// 득점 판정 시작
		Rule7Cushion = Rule3Cushion,		// 레전드 큐 추가점수 시작
		Rule1OutsideRail = 5,
		Rule2OutsideRail,
		Rule3OutsideRail,
		Rule4OutsideRail,
		Rule5OutsideRail,
		Rule6OutsideRail,
		Rule7OutsideRail,
		Rule8OutsideRail,
		Rule9OutsideRail,
		Rule10OutsideRail,
		Rule14OutsideRail,
		Rule100Cushion = 100,
		RuleFoul,
	}

	// VideoReplay.ReplayState 기준
	public static class ReplayState
	{
		public const VideoReplay.ReplayState Running = VideoReplay.ReplayState.ShotPower;
	}

	// NetData.CommunityOptionState 인덱스
	public enum OptionsType
	{
		inGameMsg = 3,
	}
}

// VideoReplay.ReplayState 기준
public static class VideoReplayState
{
	public const VideoReplay.ReplayState Play = VideoReplay.ReplayState.Shot;
	public const VideoReplay.ReplayState PlayAI = VideoReplay.ReplayState.FinishWait;
}

// GameManager.GetBall 인덱스
public enum Ball3CushionType
{
	BallWhite = 0,
	BallYellow = 1,
	Foul = 2,
}

public enum PlayerIndex
{
	Index_Player1 = 0,
	Index_Player2 = 1,
	Index_OnMatchCount = 2,
}

public enum NetMatchSyncStep
{
	None = 0,
}

// IncTutorialStep 으로 1씩 진행
public enum MatchTutorialStep
{
	CueRotate = 0,
	CueFineControl,
	Spin,
	SpinControl,
	GripHowTo,
	Power = GripHowTo,	// 당기기 안내(GripHowTo)가 곧 파워 단계: CuePowerUI가 Power에서 EndPopup으로 넘긴다
	EndPopup,
}

public enum SkillGameMode
{
	None = 0,
	RaceMode = 1,
	All = 2,
}

public enum MoneyEffType
{
	EffPlayer = 0,
	EffTable,
}

public enum CHAR_SKILL_TYPE
{
	CHAR_SKILL_GOLD = 1,
	CHAR_SKILL_SILVER_TROPHY,
	CHAR_SKILL_DIAMOND,
	CHAR_SKILL_CRYSTAL,
	CHAR_SKILL_CLUBPOINT,
	CHAR_SKILL_STROKE,
	CHAR_SKILL_FOUL_GUARD,
}

// BS_SETEFFECT.Effect_type
public enum Set_Effect_Type
{
	Effect_Type_Gold = 1,
	Effect_Type_SilverTrophy = 2,
	Effect_Type_Rubi = 3,
	Effect_Type_Crystal = 4,
	Effect_Type_Clubpoint = 5,
}

// CueInfo.CurrStats 인덱스 (power, aim, spin, time)
public static class StatKindIndex
{
	public const int Power = 0;
	public const int Aim = 1;
}

// rs_race_match_sub_info.infoType
public static class RaceMatchSubInfoType
{
	public const int Invalid = 0;
	public const int WinnerPlayerAndResultRace = 2;
}

// rs_send_chat.chatType / chatIndex
public static class XP_CHAT_TYPE
{
	public const int Club = 4;
}

public static class XP_SPEAK_FORMAT
{
	public const int Friend_can_join_sev = 6;
}

// rs_send_chat.strArgs / intArgs 인덱스
public enum XP_LINK_STR
{
	Friend_name_0 = 0,
	Friend_name_1 = 1,
	Club_name = 2,
}

public enum XP_LINK_INT
{
	Clubmatch_join_money = 0,
}

// rs_error.cmd (미션 스테이지)
public enum CMD
{
	CMD_ENTER_STAGEGAME = 70,
	CMD_STEP_MISSION_STAGE = 71,
	CMD_RETRY_MISSION_STAGE = 72,
	CMD_CONTINUE_STAGEGAME = 73,
}

public enum ERROR_CMD
{
	ERROR_MISSIONSTAGE_INVALIDSTEP = (int)CMD.CMD_STEP_MISSION_STAGE,
	ERROR_MISSIONSTAGE_INVALIDSTAGE = (int)CMD.CMD_RETRY_MISSION_STAGE,
	ERROR_MISSIONSTAGE_UNKNOWN = (int)CMD.CMD_CONTINUE_STAGEGAME,
}

public enum SINGLE_PLAY_TYPE
{
	SPT_EXERCISE_BALL8 = 1,
}

public enum STAGE_MODE
{
	FREEPLAY = 0,
	SCENARIO,
}
