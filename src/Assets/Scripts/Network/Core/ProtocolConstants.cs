// Protocol ids and values that code names outside the rq_/rs_ classes.
public static class NetProtocolProfile
{
	/// <summary>
	/// These are const copies of PROTOCOL ids. Callers get the value compiled in, so they must be
	/// rebuilt if PROTOCOL changes.
	/// </summary>
	public const short rs_pvp_shot_b = PROTOCOL.RS_PVP_SHOT_B;
	public const short rs_pvp_shot_result_b = PROTOCOL.RS_PVP_SHOT_RESULT_B;
	public const short rs_pvp_turn_start = PROTOCOL.RS_PVP_TURN_START;
}

public static class ProtocolManager
{
	public const short rq_pvp_start = PROTOCOL.RQ_PVP_START;
	public const short rq_pvp_rejoinable_match = PROTOCOL.RQ_PVP_REJOINABLE_MATCH;
	public const short rq_pvp_rejoin_match = PROTOCOL.RQ_PVP_REJOIN_MATCH;
}

public static class protocol
{
	// rs_register_attendance.result
	public enum result_type
	{
		RESULT_SUCCESS = 0,
		RESULT_NO_TODAY_ATTENDANCE = 1,
	}

	// rq/rs_register_attendance.type
	public enum attendance_type
	{
		TYPE_ODD_DAYLY_ATTENDANCE = 1,
		TYPE_EVEN_DAYLY_ATTENDANCE = 2,
		TYPE_EVEN_DAYLY_ATTENDANCE_EVENT = 202,   // the attendance event's claim (its day rows' type 200, + 2), as rs_check_attendance names it
		/// <summary>
		/// Event day N maps to 300 + N; for example, day 5 is 305 and day 99 is 399.
		/// </summary>
		TYPE_ATTENDANCE_EVENT_DAY01 = 301,
		TYPE_ATTENDANCE_EVENT_DAY99 = 399,
	}
}
