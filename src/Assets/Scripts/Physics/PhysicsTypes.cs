// Small types around the ball simulation: table kinds, physics events, ball sizes, rule and cue constants.
using UnityEngine;

public enum PhysicGameType
{
	GAME_3CUSHION,
	GAME_4BALL,
	GAME_8BALL,
}

namespace LordeTec
{
	// Event3Cushion.eventType values (0 = cue ball struck, 1 = cushion, 2 = ball)
	public enum event_type
	{
		NOTHING = -1,
		STARTBALL = 100,
		BALL_WALL = 1,
		BALL_BALL = 2,
	}
}

public static class BallPoolDef
{
	public const double BALL_D = 0.05715;			// pool ball diameter [m]
	public const double BALL_CUSHION3_DIAMETER = 0.0615;	// carom ball diameter [m]

	public static double BALL_CUSHION3_D() { return BALL_CUSHION3_DIAMETER; }
	public static double BALL_CUSHION3_R() { return BALL_CUSHION3_DIAMETER * 0.5; }
	public static double BALL_CUSHION3_SCALE() { return BALL_CUSHION3_DIAMETER / BALL_D; }
}

// BS_DATA.EGAME_ROOM_RULE2 values
public enum OptGameRule2
{
	notail = 0,
	line = 1,
}

// index into CueInfo.CurrStats (order of the cue and character stats)
public enum CueStats
{
	Power = 0,
	Spin = 1,
	Aim = 2,
	Time = 3,
}

public enum ECueIndex_hardCoded
{
	NOT_EQUIP_ID = 0,
}

public interface ICueDataType
{
	string Name { get; set; }
	int Grade { get; set; }
	int CueIndex { get; set; }
	int Rareness { get; set; }
	int TranscendRank { get; set; }
	Texture2D Image { get; set; }
	CueStat[] CueSpecialityType { get; set; }
}

// guide-circle counts of the last aim simulation, reported to the server
public class XCirP
{
	public int plActCount;
	public int plActCountExt;
}
