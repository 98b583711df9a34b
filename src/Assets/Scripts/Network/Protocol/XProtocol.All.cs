/*
 * Declares plain message classes that hold public fields and hand them to the base class XProtocol
 * for processing. Each class derives from XProtocol, sets its own m_Protocol number in its
 * constructor, and overrides Sync. Every Sync override passes the fields one by one to the
 * inherited Sync(ref …) overloads, between SyncBegin(true) and SyncEnd(true). The order of those
 * calls, not the order of declaration, fixes the sequence in which the fields are handled, so
 * adding, dropping or reordering a call changes that sequence for anything relying on it.
 * Instances share no state: there are no static fields, and each object carries only its own
 * values.
 */
using System.Collections.Generic;


/// <summary>
/// A new instance holds null in every List field and zero in every number until a caller or Sync
/// fills them, because no field here has an initializer.
/// </summary>
public class rs_arena_info : XProtocol
{
	public int arenaScore;
	public int arenaRank;
	public int arenaRankRate;
	public List<int> arenaWinCount;
	public List<int> arenaPlayCount;
	public List<int> arenaPoint;
	public int groupId;
	public int arenaIndex;
	public int stageIndex;
	public long openTime;
	public long elapseOpenTime;
	public long remainTime;
	
	public rs_arena_info() 
	{ 
		// Each constructor in this file writes a different m_Protocol value, and that value is the
		// only member telling apart classes whose fields coincide, such as rq_kakao_verify (-240)
		// and rq_facebook_verify (-233).
		m_Protocol = -6524; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		// arenaRank and arenaRankRate are both int, so swapping these two calls still compiles,
		// but each value would then take the other's place in the sequence.
		Sync(ref arenaScore);
		Sync(ref arenaRank);
		Sync(ref arenaRankRate);
		// The three list fields sit between arenaRankRate and groupId, so a field inserted
		// anywhere before them shifts the position of every list and scalar that follows.
		Sync(ref arenaWinCount);
		Sync(ref arenaPlayCount);
		Sync(ref arenaPoint);
		Sync(ref groupId);
		Sync(ref arenaIndex);
		Sync(ref stageIndex);
		Sync(ref openTime);
		Sync(ref elapseOpenTime);
		Sync(ref remainTime);
		// SyncEnd(true) closes the bracket that SyncBegin(true) opened, and every Sync override in
		// this file pairs the two with the same argument.
		base.SyncEnd(true);
	}
}

public class rq_arena_rank_list : XProtocol
{
	public int arenaIndex;
	public int start;
	/// <summary>
	/// count is an sbyte, so it can only hold -128 through 127; for example, (sbyte)200 wraps to
	/// -56 under an unchecked cast.
	/// </summary>
	public sbyte count;
	
	public rq_arena_rank_list() 
	{ 
		m_Protocol = -6523; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		Sync(ref arenaIndex);
		Sync(ref start);
		Sync(ref count);
		base.SyncEnd(true);
	}
}

/// <summary>
/// The eleven lists are separate fields, so this class does not itself tie the entries of one list
/// to entries at the same position in another.
/// </summary>
public class rs_arena_rank_list : XProtocol
{
	/// <summary>
	/// totalRanker and start are single ints synced ahead of all the lists, and nothing in this
	/// class relates them to the lists' lengths.
	/// </summary>
	public int totalRanker;
	public int start;
	public List<long> userSerial;
	public List<string> nickname;
	public List<string> profile;
	public List<int> location;
	public List<int> grade;
	public List<int> level;
	public List<int> arenaScore;
	public List<int> arenaRank;
	public List<int> arenaRankRate;
	public List<int> profileBorder;
	public List<int> avatar;
	
	public rs_arena_rank_list() 
	{ 
		m_Protocol = -6522; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		Sync(ref totalRanker);
		Sync(ref start);
		Sync(ref userSerial);
		Sync(ref nickname);
		Sync(ref profile);
		Sync(ref location);
		Sync(ref grade);
		Sync(ref level);
		Sync(ref arenaScore);
		Sync(ref arenaRank);
		Sync(ref arenaRankRate);
		Sync(ref profileBorder);
		Sync(ref avatar);
		base.SyncEnd(true);
	}
}

/// <summary>
/// Carries the same three ints as the groupId, arenaIndex and stageIndex fields of rs_arena_info,
/// synced in the same relative order, so those values can be copied across field by field.
/// </summary>
public class rq_pvp_arena_register : XProtocol
{
	public int groupId;
	public int arenaIndex;
	public int stageIndex;
	
	public rq_pvp_arena_register() 
	{ 
		m_Protocol = -6521; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		Sync(ref groupId);
		Sync(ref arenaIndex);
		Sync(ref stageIndex);
		base.SyncEnd(true);
	}
}

public class rs_pvp_arena_register : XProtocol
{
	public int result;
	
	public rs_pvp_arena_register() 
	{ 
		m_Protocol = -6520; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		Sync(ref result);
		base.SyncEnd(true);
	}
}

/// <summary>
/// id, beginDate and endDate are independent lists of int, long and long; their entries are not
/// linked by anything in this class.
/// </summary>
public class rs_arena_group_data : XProtocol
{
	public List<int> id;
	public List<long> beginDate;
	public List<long> endDate;
	
	public rs_arena_group_data() 
	{ 
		m_Protocol = -6519; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		Sync(ref id);
		Sync(ref beginDate);
		Sync(ref endDate);
		base.SyncEnd(true);
	}
}

public class rs_arena_data : XProtocol
{
	public List<int> arenaIndex;
	public List<int> stageIndex;
	/// <summary>
	/// groupID holds int entries, matching the type of the scalar groupId in rs_arena_info and
	/// rq_pvp_arena_register despite the different capitalisation.
	/// </summary>
	public List<int> groupID;
	public List<long> beginTime;
	public List<long> endTime;
	
	public rs_arena_data() 
	{ 
		m_Protocol = -6518; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		Sync(ref arenaIndex);
		Sync(ref stageIndex);
		Sync(ref groupID);
		Sync(ref beginTime);
		Sync(ref endTime);
		base.SyncEnd(true);
	}
}

public class rq_arena_gacha_box : XProtocol
{
	public int arenaIndex;
	
	public rq_arena_gacha_box() 
	{ 
		m_Protocol = -6517; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		Sync(ref arenaIndex);
		base.SyncEnd(true);
	}
}

public class rs_arena_gacha_box : XProtocol
{
	public int result;
	
	public rs_arena_gacha_box() 
	{ 
		m_Protocol = -6516; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		Sync(ref result);
		base.SyncEnd(true);
	}
}

/// <summary>
/// Has no fields, so its Sync processes only the empty SyncBegin/SyncEnd bracket, and m_Protocol
/// alone distinguishes it from the other field-less classes in this file.
/// </summary>
public class rq_arena_entry : XProtocol
{
	
	public rq_arena_entry() 
	{ 
		m_Protocol = -6515; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		base.SyncEnd(true);
	}
}

public class rs_arena_entry : XProtocol
{
	public int result;
	
	public rs_arena_entry() 
	{ 
		m_Protocol = -6514; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		Sync(ref result);
		base.SyncEnd(true);
	}
}

public class rs_pvp_arena_skill : XProtocol
{
	public int arenaPoint;
	
	public rs_pvp_arena_skill() 
	{ 
		m_Protocol = -6513; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		Sync(ref arenaPoint);
		base.SyncEnd(true);
	}
}

public class rq_pvp_enter_match_observer : XProtocol
{
	public int stageIndex;
	public long matchSerial;
	/// <summary>
	/// matchSeed is an sbyte, limited to -128 through 127, while matchSerial beside it is a long.
	/// </summary>
	public sbyte matchSeed;
	
	public rq_pvp_enter_match_observer() 
	{ 
		m_Protocol = -6512; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		Sync(ref stageIndex);
		Sync(ref matchSerial);
		Sync(ref matchSeed);
		base.SyncEnd(true);
	}
}

public class rs_pvp_enter_match_observer : XProtocol
{
	public int result;
	
	public rs_pvp_enter_match_observer() 
	{ 
		m_Protocol = -6511; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		Sync(ref result);
		base.SyncEnd(true);
	}
}

/// <summary>
/// Holds two parallel groups of per-player fields, the second marked by a 2 suffix, followed by
/// shared match fields and a tail of per-player pairs.
/// </summary>
public class rs_pvp_match_info_observer : XProtocol
{
	public long userSerial;
	public string nickname;
	public string profile;
	public int grade;
	public int lv;
	public int cueIndex;
	public int cueGrade;
	public int cueLevel;
	public int winCnt;
	public List<int> cueAdvStat;
	/// <summary>
	/// userSerial2 through cueAdvStat2 repeat userSerial through cueAdvStat with identical types
	/// and are synced in the same order, ten calls per group.
	/// </summary>
	public long userSerial2;
	public string nickname2;
	public string profile2;
	public int grade2;
	public int lv2;
	public int cueIndex2;
	public int cueGrade2;
	public int cueLevel2;
	public int winCnt2;
	public List<int> cueAdvStat2;
	public int initValue;
	public long entryFee;
	public int ball;
	public int ballState;
	public int matchState;
	public long lastWinnerSerial;
	public int comboCount;
	public int pocketState;
	/// <summary>
	/// cueBallPos, tableInfo and ballDirInfo are raw List&lt;byte&gt; values; no member of this
	/// class gives their bytes any structure.
	/// </summary>
	public List<byte> cueBallPos;
	public long havingMoney;
	public long havingMoney2;
	public long tableMoney;
	public long takeMoney;
	public long takeMoney2;
	public long turnPlayer;
	public long turnTime;
	public long remainTime;
	public long matchTime;
	public long stopedElapseTime;
	/// <summary>
	/// tableInfo and ballDirInfo have the same List&lt;byte&gt; types as the same-named fields in
	/// rq_pvp_start_result_b, so they can be assigned between the two classes without conversion.
	/// </summary>
	public List<byte> tableInfo;
	public List<byte> ballDirInfo;
	public int stageIndex;
	public int shotTurnCount;
	public int profileBorder;
	public int profileBorder2;
	public int emblemBorder;
	public int emblemBorder2;
	public int avatar;
	public int avatar2;
	
	public rs_pvp_match_info_observer() 
	{ 
		m_Protocol = -6510; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		Sync(ref userSerial);
		Sync(ref nickname);
		Sync(ref profile);
		Sync(ref grade);
		Sync(ref lv);
		Sync(ref cueIndex);
		Sync(ref cueGrade);
		Sync(ref cueLevel);
		Sync(ref winCnt);
		Sync(ref cueAdvStat);
		Sync(ref userSerial2);
		Sync(ref nickname2);
		Sync(ref profile2);
		Sync(ref grade2);
		Sync(ref lv2);
		Sync(ref cueIndex2);
		Sync(ref cueGrade2);
		Sync(ref cueLevel2);
		Sync(ref winCnt2);
		Sync(ref cueAdvStat2);
		Sync(ref initValue);
		Sync(ref entryFee);
		Sync(ref ball);
		Sync(ref ballState);
		Sync(ref matchState);
		Sync(ref lastWinnerSerial);
		Sync(ref comboCount);
		Sync(ref pocketState);
		Sync(ref cueBallPos);
		Sync(ref havingMoney);
		Sync(ref havingMoney2);
		Sync(ref tableMoney);
		Sync(ref takeMoney);
		Sync(ref takeMoney2);
		Sync(ref turnPlayer);
		Sync(ref turnTime);
		Sync(ref remainTime);
		Sync(ref matchTime);
		Sync(ref stopedElapseTime);
		Sync(ref tableInfo);
		Sync(ref ballDirInfo);
		Sync(ref stageIndex);
		Sync(ref shotTurnCount);
		// Unlike the grouped blocks at the top, profileBorder through avatar2 alternate between
		// the first and second player, so a new per-player field must be placed to keep that
		// alternation.
		Sync(ref profileBorder);
		Sync(ref profileBorder2);
		Sync(ref emblemBorder);
		Sync(ref emblemBorder2);
		Sync(ref avatar);
		Sync(ref avatar2);
		base.SyncEnd(true);
	}
}

public class rq_pvp_leave_match_observer : XProtocol
{
	
	public rq_pvp_leave_match_observer() 
	{ 
		m_Protocol = -6509; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		base.SyncEnd(true);
	}
}

public class rs_pvp_leave_match_observer : XProtocol
{
	public long userSerial;
	
	public rs_pvp_leave_match_observer() 
	{ 
		m_Protocol = -6508; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		Sync(ref userSerial);
		base.SyncEnd(true);
	}
}

/// <summary>
/// Uses atk and def prefixes for paired counts and money amounts, with each pair synced back to
/// back.
/// </summary>
public class rs_pvp_end_match_observer : XProtocol
{
	public long matchSerial;
	public int stageIndex;
	public long attacker;
	public long defender;
	public long entryFee;
	public int atkBallCount;
	public int defBallCount;
	public int atkCushionCount;
	public int defCushionCount;
	public long atkTakeMoney;
	public long defTakeMoney;
	public long startTime;
	public long endTime;
	/// <summary>
	/// result is a uint here, whereas most result fields in this file are int or sbyte, so it holds
	/// 0 through 4294967295; a value such as 3000000000 fits here but not in an int.
	/// </summary>
	public uint result;
	
	public rs_pvp_end_match_observer() 
	{ 
		m_Protocol = -6507; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		Sync(ref matchSerial);
		Sync(ref stageIndex);
		Sync(ref attacker);
		Sync(ref defender);
		Sync(ref entryFee);
		Sync(ref atkBallCount);
		Sync(ref defBallCount);
		Sync(ref atkCushionCount);
		Sync(ref defCushionCount);
		Sync(ref atkTakeMoney);
		Sync(ref defTakeMoney);
		Sync(ref startTime);
		Sync(ref endTime);
		Sync(ref result);
		base.SyncEnd(true);
	}
}

/// <summary>
/// Carries only two byte lists, typed like tableInfo and ballDirInfo in rs_pvp_match_info_observer.
/// </summary>
public class rq_pvp_start_result_b : XProtocol
{
	public List<byte> tableInfo;
	public List<byte> ballDirInfo;
	
	public rq_pvp_start_result_b() 
	{ 
		m_Protocol = -6506; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		Sync(ref tableInfo);
		Sync(ref ballDirInfo);
		base.SyncEnd(true);
	}
}

public class rs_pvp_start_result_b : XProtocol
{
	public int result;
	
	public rs_pvp_start_result_b() 
	{ 
		m_Protocol = -6505; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		Sync(ref result);
		base.SyncEnd(true);
	}
}

public class rs_lottery_observer : XProtocol
{
	/// <summary>
	/// nickname is synced before userSerial here, the reverse of their order in
	/// rs_pvp_match_info_observer.
	/// </summary>
	public string nickname;
	public long userSerial;
	public int type;
	public int amount;
	
	public rs_lottery_observer() 
	{ 
		m_Protocol = -6504; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		Sync(ref nickname);
		Sync(ref userSerial);
		Sync(ref type);
		Sync(ref amount);
		base.SyncEnd(true);
	}
}

public class rq_pvp_register_geomatch : XProtocol
{
	public int stageindex;
	public sbyte gameparam;
	/// <summary>
	/// latitude and longitude are floats; near 37 the gap between adjacent float values is about
	/// 0.0000038, roughly 0.4 m of latitude, so finer digits are rounded away.
	/// </summary>
	public float latitude;
	public float longitude;
	
	public rq_pvp_register_geomatch() 
	{ 
		m_Protocol = -6399; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		Sync(ref stageindex);
		Sync(ref gameparam);
		Sync(ref latitude);
		Sync(ref longitude);
		base.SyncEnd(true);
	}
}

public class rs_pvp_register_geomatch : XProtocol
{
	/// <summary>
	/// result is an sbyte here, not the int used by most other result fields.
	/// </summary>
	public sbyte result;
	
	public rs_pvp_register_geomatch() 
	{ 
		m_Protocol = -6398; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		Sync(ref result);
		base.SyncEnd(true);
	}
}

public class rq_uid_login : XProtocol
{
	/// <summary>
	/// publicId and privateId are List&lt;sbyte&gt;, the same types as in rs_regist_account, so
	/// lists received there can be assigned here directly.
	/// </summary>
	public List<sbyte> publicId;
	public List<sbyte> privateId;
	/// <summary>
	/// From reLogin onward the five fields and their order match rq_kakao_login and
	/// rq_facebook_login exactly; this class only prepends the two id lists.
	/// </summary>
	public sbyte reLogin;
	public string deviceModel;
	public sbyte OSType;
	public int clientMajorVer;
	public int clientMinorVer;
	
	public rq_uid_login() 
	{ 
		m_Protocol = -255; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		Sync(ref publicId);
		Sync(ref privateId);
		Sync(ref reLogin);
		Sync(ref deviceModel);
		Sync(ref OSType);
		Sync(ref clientMajorVer);
		Sync(ref clientMinorVer);
		base.SyncEnd(true);
	}
}

public class rq_regist_account : XProtocol
{
	/// <summary>
	/// OSType is an int here but an sbyte in the login classes, so a value above 127 set here could
	/// not be copied into them without wrapping.
	/// </summary>
	public int OSType;
	public int clientMajorVer;
	public int clientMinorVer;
	public string deviceModel;
	public string email;
	public string phoneNo;
	public string macAddr;
	public long installTrackId;
	public sbyte recovery;
	
	public rq_regist_account() 
	{ 
		m_Protocol = -254; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		// This order starts with OSType and the two version ints and puts deviceModel fourth,
		// unlike the login classes, where deviceModel comes before OSType.
		Sync(ref OSType);
		Sync(ref clientMajorVer);
		Sync(ref clientMinorVer);
		Sync(ref deviceModel);
		Sync(ref email);
		Sync(ref phoneNo);
		Sync(ref macAddr);
		Sync(ref installTrackId);
		Sync(ref recovery);
		base.SyncEnd(true);
	}
}

public class rs_regist_account : XProtocol
{
	public int result;
	public List<sbyte> publicId;
	public List<sbyte> privateId;
	
	public rs_regist_account() 
	{ 
		m_Protocol = -253; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		// result is synced before the two id lists, so the lists always follow a leading int in
		// this message.
		Sync(ref result);
		Sync(ref publicId);
		Sync(ref privateId);
		base.SyncEnd(true);
	}
}

public class rs_latest_appversion : XProtocol
{
	/// <summary>
	/// major and minor are sbytes, while clients report versions as int fields; comparing the two
	/// widens the sbyte to int implicitly, so 3 compared with 3 is equal without any cast.
	/// </summary>
	public sbyte major;
	public sbyte minor;
	
	public rs_latest_appversion() 
	{ 
		m_Protocol = -252; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		Sync(ref major);
		Sync(ref minor);
		base.SyncEnd(true);
	}
}

public class rq_unregist_account : XProtocol
{
	
	public rq_unregist_account() 
	{ 
		m_Protocol = -251; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		base.SyncEnd(true);
	}
}

public class rs_unregist_account : XProtocol
{
	public int result;
	
	public rs_unregist_account() 
	{ 
		m_Protocol = -250; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		Sync(ref result);
		base.SyncEnd(true);
	}
}

public class rq_resource_reload : XProtocol
{
	/// <summary>
	/// sheetID and index are two ints synced in that order, and no other member affects them.
	/// </summary>
	public int sheetID;
	public int index;
	
	public rq_resource_reload() 
	{ 
		m_Protocol = -243; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		Sync(ref sheetID);
		Sync(ref index);
		base.SyncEnd(true);
	}
}

public class rq_kakao_verify : XProtocol
{
	public string accessToken;
	public long userID;
	public string profileURL;
	
	public rq_kakao_verify() 
	{ 
		m_Protocol = -240; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		Sync(ref accessToken);
		Sync(ref userID);
		Sync(ref profileURL);
		base.SyncEnd(true);
	}
}

public class rs_kakao_verify : XProtocol
{
	public int result;
	/// <summary>
	/// accountExist is a plain int next to result, and the same pair appears with identical types
	/// in rs_facebook_verify.
	/// </summary>
	public int accountExist;
	
	public rs_kakao_verify() 
	{ 
		m_Protocol = -239; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		Sync(ref result);
		Sync(ref accountExist);
		base.SyncEnd(true);
	}
}

public class rq_kakao_login : XProtocol
{
	public sbyte reLogin;
	public string deviceModel;
	public sbyte OSType;
	public int clientMajorVer;
	public int clientMinorVer;
	
	public rq_kakao_login() 
	{ 
		m_Protocol = -238; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		Sync(ref reLogin);
		Sync(ref deviceModel);
		Sync(ref OSType);
		Sync(ref clientMajorVer);
		Sync(ref clientMinorVer);
		base.SyncEnd(true);
	}
}

public class rq_set_kakao_account : XProtocol
{
	
	public rq_set_kakao_account() 
	{ 
		m_Protocol = -237; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		base.SyncEnd(true);
	}
}

public class rs_set_kakao_account : XProtocol
{
	public int result;
	
	public rs_set_kakao_account() 
	{ 
		m_Protocol = -236; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		Sync(ref result);
		base.SyncEnd(true);
	}
}

public class rq_logout_kakao_account : XProtocol
{
	
	public rq_logout_kakao_account() 
	{ 
		m_Protocol = -235; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		base.SyncEnd(true);
	}
}

public class rs_logout_kakao_account : XProtocol
{
	public int result;
	
	public rs_logout_kakao_account() 
	{ 
		m_Protocol = -234; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		Sync(ref result);
		base.SyncEnd(true);
	}
}

/// <summary>
/// Matches rq_kakao_verify field for field and in Sync order; only the m_Protocol value differs.
/// </summary>
public class rq_facebook_verify : XProtocol
{
	public string accessToken;
	public long userID;
	public string profileURL;
	
	public rq_facebook_verify() 
	{ 
		m_Protocol = -233; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		Sync(ref accessToken);
		Sync(ref userID);
		Sync(ref profileURL);
		base.SyncEnd(true);
	}
}

public class rs_facebook_verify : XProtocol
{
	public int result;
	public int accountExist;
	
	public rs_facebook_verify() 
	{ 
		m_Protocol = -232; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		Sync(ref result);
		Sync(ref accountExist);
		base.SyncEnd(true);
	}
}

public class rq_facebook_login : XProtocol
{
	public sbyte reLogin;
	public string deviceModel;
	public sbyte OSType;
	public int clientMajorVer;
	public int clientMinorVer;
	
	public rq_facebook_login() 
	{ 
		m_Protocol = -231; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		Sync(ref reLogin);
		Sync(ref deviceModel);
		Sync(ref OSType);
		Sync(ref clientMajorVer);
		Sync(ref clientMinorVer);
		base.SyncEnd(true);
	}
}

public class rq_set_facebook_account : XProtocol
{
	
	public rq_set_facebook_account() 
	{ 
		m_Protocol = -230; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		base.SyncEnd(true);
	}
}

public class rs_set_facebook_account : XProtocol
{
	public int result;
	
	public rs_set_facebook_account() 
	{ 
		m_Protocol = -229; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		Sync(ref result);
		base.SyncEnd(true);
	}
}

public class rq_logout_facebook_account : XProtocol
{
	
	public rq_logout_facebook_account() 
	{ 
		m_Protocol = -228; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		base.SyncEnd(true);
	}
}

public class rs_logout_facebook_account : XProtocol
{
	public int result;
	
	public rs_logout_facebook_account() 
	{ 
		m_Protocol = -227; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		Sync(ref result);
		base.SyncEnd(true);
	}
}

public class rq_invite_link : XProtocol
{
	/// <summary>
	/// type is an sbyte synced before invitelink, and rs_invite_link wraps the same two fields
	/// between a leading result and a trailing todaycount.
	/// </summary>
	public sbyte type;
	public string invitelink;
	
	public rq_invite_link() 
	{ 
		m_Protocol = -226; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		Sync(ref type);
		Sync(ref invitelink);
		base.SyncEnd(true);
	}
}

public class rs_invite_link : XProtocol
{
	public sbyte result;
	public sbyte type;
	public string invitelink;
	public int todaycount;
	
	public rs_invite_link() 
	{ 
		m_Protocol = -225; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		Sync(ref result);
		Sync(ref type);
		Sync(ref invitelink);
		Sync(ref todaycount);
		base.SyncEnd(true);
	}
}

public class rq_set_installlink : XProtocol
{
	/// <summary>
	/// Carries one string, which rs_set_installlink repeats after its sbyte result.
	/// </summary>
	public string link;
	
	public rq_set_installlink() 
	{ 
		m_Protocol = -224; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		Sync(ref link);
		base.SyncEnd(true);
	}
}

public class rs_set_installlink : XProtocol
{
	public sbyte result;
	public string link;
	
	public rs_set_installlink() 
	{ 
		m_Protocol = -223; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		Sync(ref result);
		Sync(ref link);
		base.SyncEnd(true);
	}
}

public class rq_invite_info : XProtocol
{
	
	public rq_invite_info() 
	{ 
		m_Protocol = -222; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		base.SyncEnd(true);
	}
}

public class rs_invite_info : XProtocol
{
	/// <summary>
	/// The six ints come in three pairs in the Sync order, including count then maximum for
	/// inviteCount and dailyInviteCount, with the reward type and amount between them.
	/// </summary>
	public int inviteCount;
	public int maxInviteCount;
	public int inviteRewardType;
	public int inviteRewardAmount;
	public int dailyInviteCount;
	public int maxDailyInviteCount;
	
	public rs_invite_info() 
	{ 
		m_Protocol = -221; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		Sync(ref inviteCount);
		Sync(ref maxInviteCount);
		Sync(ref inviteRewardType);
		Sync(ref inviteRewardAmount);
		Sync(ref dailyInviteCount);
		Sync(ref maxDailyInviteCount);
		base.SyncEnd(true);
	}
}

public class rq_register_recommender : XProtocol
{
	public string nickname;
	
	public rq_register_recommender() 
	{ 
		m_Protocol = -220; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		Sync(ref nickname);
		base.SyncEnd(true);
	}
}

public class rs_register_recommender : XProtocol
{
	/// <summary>
	/// The first member is pinned to 1, so the others follow as 2, 3 and 4; a result of 0 matches
	/// no named member.
	/// </summary>
	public enum Result { RS_Success = 1, RS_FailenRecommender, RS_QueryError, RS_InvalidNickname }

	/// <summary>
	/// result is an sbyte rather than Result, so a comparison needs a cast; for example,
	/// (Result)result with result equal to 3 yields RS_QueryError.
	/// </summary>
	public sbyte result;
	
	public rs_register_recommender() 
	{ 
		m_Protocol = -219; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		Sync(ref result);
		base.SyncEnd(true);
	}
}

/// <summary>
/// Positive m_Protocol values start here, and the classes from this one on use numbers from 15365
/// upward.
/// </summary>
public class rs_reward_item_list : XProtocol
{
	public int rewardType;
	public int rewardParam;
	public List<int> itemType;
	public List<int> itemIndex;
	/// <summary>
	/// itemAmount holds ints, whereas rs_purchase_item keeps its purchaseItemAmount entries as
	/// longs.
	/// </summary>
	public List<int> itemAmount;
	public List<int> param1;
	public List<int> param2;
	
	public rs_reward_item_list() 
	{ 
		m_Protocol = 15365; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		Sync(ref rewardType);
		Sync(ref rewardParam);
		Sync(ref itemType);
		Sync(ref itemIndex);
		Sync(ref itemAmount);
		Sync(ref param1);
		Sync(ref param2);
		base.SyncEnd(true);
	}
}

/// <summary>
/// Shares shopSerial and index with rq_purchase_item in the same order and adds amount; the two are
/// told apart only by m_Protocol 15366 and 15367.
/// </summary>
public class rq_purchase_item_amount : XProtocol
{
	public long shopSerial;
	public int index;
	public int amount;
	
	public rq_purchase_item_amount() 
	{ 
		m_Protocol = 15366; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		Sync(ref shopSerial);
		Sync(ref index);
		Sync(ref amount);
		base.SyncEnd(true);
	}
}

public class rq_purchase_item : XProtocol
{
	public long shopSerial;
	public int index;
	
	public rq_purchase_item() 
	{ 
		m_Protocol = 15367; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		Sync(ref shopSerial);
		Sync(ref index);
		base.SyncEnd(true);
	}
}

public class rs_purchase_item : XProtocol
{
	public int shopIndex;
	public List<int> purchaseItemType;
	public List<int> purchaseItemIndex;
	/// <summary>
	/// purchaseItemAmount entries are longs, while the single param1 is an int and param2 a long,
	/// each synced after all three lists.
	/// </summary>
	public List<long> purchaseItemAmount;
	public int param1;
	public long param2;
	
	public rs_purchase_item() 
	{ 
		m_Protocol = 15368; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		Sync(ref shopIndex);
		Sync(ref purchaseItemType);
		Sync(ref purchaseItemIndex);
		Sync(ref purchaseItemAmount);
		Sync(ref param1);
		Sync(ref param2);
		base.SyncEnd(true);
	}
}

public class rs_item_sale_data : XProtocol
{
	public List<long> shopSerial;
	public List<int> shopIndex;
	public List<int> shopGroupType;
	public List<long> remainUpdateTime;
	public List<long> remainPeriodTime;
	public List<int> remainBuyCount;
	/// <summary>
	/// hotSale holds sbyte entries, unlike the int and long lists before it.
	/// </summary>
	public List<sbyte> hotSale;
	
	public rs_item_sale_data() 
	{ 
		m_Protocol = 15369; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		Sync(ref shopSerial);
		Sync(ref shopIndex);
		Sync(ref shopGroupType);
		Sync(ref remainUpdateTime);
		Sync(ref remainPeriodTime);
		Sync(ref remainBuyCount);
		Sync(ref hotSale);
		base.SyncEnd(true);
	}
}

public class rq_item_sale_data : XProtocol
{
	
	/// <summary>
	/// This class's m_Protocol, 15370, is one above rs_item_sale_data's 15369, whereas in the
	/// high-low classes the rs number is one above the rq number.
	/// </summary>
	public rq_item_sale_data() 
	{ 
		m_Protocol = 15370; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		base.SyncEnd(true);
	}
}

public class rs_item_present_data : XProtocol
{
	public List<int> type;
	/// <summary>
	/// param1 and param2 hold longs and type holds ints, the same types as the scalar fields of
	/// rq_item_present, so one entry from each list can be copied there without conversion.
	/// </summary>
	public List<long> param1;
	public List<long> param2;
	public List<long> beginDate;
	public List<long> endDate;
	public List<int> presentPostIndex;
	public List<int> presentItemAmount;
	
	public rs_item_present_data() 
	{ 
		m_Protocol = 15371; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		Sync(ref type);
		Sync(ref param1);
		Sync(ref param2);
		Sync(ref beginDate);
		Sync(ref endDate);
		Sync(ref presentPostIndex);
		Sync(ref presentItemAmount);
		base.SyncEnd(true);
	}
}

public class rq_item_present_data : XProtocol
{
	
	public rq_item_present_data() 
	{ 
		m_Protocol = 15372; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		base.SyncEnd(true);
	}
}

/// <summary>
/// type, param1 and param2 are synced in the same order as the matching lists of
/// rs_item_present_data.
/// </summary>
public class rq_item_present : XProtocol
{
	public int type;
	public long param1;
	public long param2;
	
	public rq_item_present() 
	{ 
		m_Protocol = 15373; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		Sync(ref type);
		Sync(ref param1);
		Sync(ref param2);
		base.SyncEnd(true);
	}
}

public class rq_time_event : XProtocol
{
	/// <summary>
	/// timeEventType is the only field, and rs_time_event repeats it after its result.
	/// </summary>
	public int timeEventType;
	
	public rq_time_event() 
	{ 
		m_Protocol = 15376; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		Sync(ref timeEventType);
		base.SyncEnd(true);
	}
}

public class rs_time_event : XProtocol
{
	public int result;
	public int timeEventType;
	public int timeEventIndex;
	/// <summary>
	/// remainTime is a long synced last, after the int index.
	/// </summary>
	public long remainTime;
	
	public rs_time_event() 
	{ 
		m_Protocol = 15377; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		Sync(ref result);
		Sync(ref timeEventType);
		Sync(ref timeEventIndex);
		Sync(ref remainTime);
		base.SyncEnd(true);
	}
}

public class rq_start_highlow : XProtocol
{
	public int index;
	
	/// <summary>
	/// In the four high-low exchanges (start, play, take and cancel), the rs class's m_Protocol is
	/// one above its rq class's; for example, 15378 becomes 15379.
	/// </summary>
	public rq_start_highlow() 
	{ 
		m_Protocol = 15378; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		Sync(ref index);
		base.SyncEnd(true);
	}
}

public class rs_start_highlow : XProtocol
{
	public int result;
	public int index;
	public int currNum;
	
	public rs_start_highlow() 
	{ 
		m_Protocol = 15379; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		Sync(ref result);
		Sync(ref index);
		Sync(ref currNum);
		base.SyncEnd(true);
	}
}

public class rq_play_highlow : XProtocol
{
	/// <summary>
	/// value is the only field sent for a round, as a plain int.
	/// </summary>
	public int value;
	
	public rq_play_highlow() 
	{ 
		m_Protocol = 15380; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		Sync(ref value);
		base.SyncEnd(true);
	}
}

public class rs_play_highlow : XProtocol
{
	public int result;
	/// <summary>
	/// roundCount and currNum follow result, and currNum also appears in rs_start_highlow with the
	/// same type.
	/// </summary>
	public int roundCount;
	public int currNum;
	
	public rs_play_highlow() 
	{ 
		m_Protocol = 15381; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		Sync(ref result);
		Sync(ref roundCount);
		Sync(ref currNum);
		base.SyncEnd(true);
	}
}

public class rq_take_highlow_prize : XProtocol
{
	
	public rq_take_highlow_prize() 
	{ 
		m_Protocol = 15382; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		base.SyncEnd(true);
	}
}

public class rs_take_highlow_prize : XProtocol
{
	public int result;
	/// <summary>
	/// prizeValue is a long, so it can exceed int.MaxValue (2147483647), unlike the int result
	/// before it.
	/// </summary>
	public long prizeValue;
	
	public rs_take_highlow_prize() 
	{ 
		m_Protocol = 15383; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		Sync(ref result);
		Sync(ref prizeValue);
		base.SyncEnd(true);
	}
}

public class rq_cancel_highlow : XProtocol
{
	
	public rq_cancel_highlow() 
	{ 
		m_Protocol = 15384; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		base.SyncEnd(true);
	}
}

public class rs_cancel_highlow : XProtocol
{
	public int result;
	
	public rs_cancel_highlow() 
	{ 
		m_Protocol = 15385; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		Sync(ref result);
		base.SyncEnd(true);
	}
}

public class rq_use_spin : XProtocol
{
	
	public rq_use_spin() 
	{ 
		m_Protocol = 15386; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		base.SyncEnd(true);
	}
}

public class rs_use_spin : XProtocol
{
	public int result;
	/// <summary>
	/// spinIndex follows result as a second int.
	/// </summary>
	public int spinIndex;
	
	public rs_use_spin() 
	{ 
		m_Protocol = 15387; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		Sync(ref result);
		Sync(ref spinIndex);
		base.SyncEnd(true);
	}
}

public class rq_recharge_gold : XProtocol
{
	
	public rq_recharge_gold() 
	{ 
		m_Protocol = 15388; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		base.SyncEnd(true);
	}
}

public class rs_recharge_gold : XProtocol
{
	public int result;
	/// <summary>
	/// gainGold is a long, matching the width of other money fields in this file.
	/// </summary>
	public long gainGold;
	
	public rs_recharge_gold() 
	{ 
		m_Protocol = 15389; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		Sync(ref result);
		Sync(ref gainGold);
		base.SyncEnd(true);
	}
}

/// <summary>
/// Repeats the seven lists of rs_item_sale_data in the same order but puts pageIndex first, so the
/// two classes cannot be read with each other's Sync.
/// </summary>
public class rs_item_sale_data_list : XProtocol
{
	public int pageIndex;
	public List<long> shopSerial;
	public List<int> shopIndex;
	public List<int> shopGroupType;
	public List<long> remainUpdateTime;
	public List<long> remainPeriodTime;
	public List<int> remainBuyCount;
	public List<sbyte> hotSale;
	
	public rs_item_sale_data_list() 
	{ 
		m_Protocol = 15390; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		Sync(ref pageIndex);
		Sync(ref shopSerial);
		Sync(ref shopIndex);
		Sync(ref shopGroupType);
		Sync(ref remainUpdateTime);
		Sync(ref remainPeriodTime);
		Sync(ref remainBuyCount);
		Sync(ref hotSale);
		base.SyncEnd(true);
	}
}

/// <summary>
/// Has no fields, so its arrival, identified by m_Protocol 15391, is the only thing it conveys.
/// </summary>
public class rs_item_sale_data_list_end : XProtocol
{
	
	public rs_item_sale_data_list_end() 
	{ 
		m_Protocol = 15391; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		base.SyncEnd(true);
	}
}

/// <summary>
/// Has no fields and only the m_Protocol value 15392 to distinguish it.
/// </summary>
public class rq_item_discount_rate : XProtocol
{
	
	public rq_item_discount_rate() 
	{ 
		m_Protocol = 15392; 
	}

	public override void Sync()
	{
		base.SyncBegin(true);
		base.SyncEnd(true);
	}
}
