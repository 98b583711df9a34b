using UnityEngine;

using System;												//  WIN32
using System.Net;											//  WIN32
using System.Net.Sockets;									//  WIN32
using System.Collections.Generic;

#region Auto-Generated Code
// 이 코드는 xProtocolGen 템플릿을 이용해 자동으로 생성되었습니다.
// 수정하지 마십시오. 
// ------------------------------ 제거하지 마시오 ------------------------------
// Protocol: rq_champ_weekresult
// Get Modifier List(UP/DOWN): 
// ------------------------------ ------------------------- ------------------------------
public class rq_champ_weekresult : XProtocol
{
	public rq_champ_weekresult()
	{
		// Request and response ids come in pairs: each rs type uses the id one above its rq type,
		// here -8944 and -8943. Every XProtocol type needs its own id, because a message is
		// matched by this value.
		m_Protocol = -8944;
	}

	/// <summary>
	/// Each Sync writes its fields in wire order between SyncBegin and SyncEnd, and the other end
	/// must use the same sequence. Reordering, inserting or retyping a field shifts every field
	/// after it. This request has no fields, so the message is only its id.
	/// </summary>
	public override void Sync()
	{
		SyncBegin(true);
		SyncEnd(true);
	}
}

// ------------------------------ 제거하지 마시오 ------------------------------
// Protocol: rs_champ_weekresult
// Get Modifier List(UP/DOWN): 
// ------------------------------ ------------------------- ------------------------------
public class rs_champ_weekresult : XProtocol
{
	/// <summary>
	/// Each list is synced on its own, one after another. Nothing in Sync ties their lengths
	/// together, so code that reads entry i across several lists should check every count first.
	/// </summary>
	public List<long> userSerial;
	public List<string> nickname;
	public List<string> profile;
	public List<int> grade;
	public List<int> lv;
	public List<int> location;
	public List<long> battleScore;
	public List<int> rank;
	public List<int> profileBorder;
	public List<int> avatar;
	public rs_champ_weekresult()
	{
		m_Protocol = -8943;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref userSerial);
		Sync(ref nickname);
		Sync(ref profile);
		// This type sends grade, lv, location in that order, but rs_champ_ranklist sends location,
		// grade, level. Copy between the two by field name, not by position.
		Sync(ref grade);
		Sync(ref lv);
		Sync(ref location);
		Sync(ref battleScore);
		Sync(ref rank);
		Sync(ref profileBorder);
		Sync(ref avatar);
		SyncEnd(true);
	}
}

// ------------------------------ 제거하지 마시오 ------------------------------
// Protocol: rq_champ_ranklist
// Get Modifier List(UP/DOWN): 
// ------------------------------ ------------------------- ------------------------------
public class rq_champ_ranklist : XProtocol
{
	public int start;							// 랭킹 시작위치
	/// <summary>
	/// Because count is an sbyte, a page holds at most 127 rows. In unchecked code a cast such as
	/// (sbyte)200 gives -56. rq_guildlist uses an int for its count instead.
	/// </summary>
	public sbyte count;							// 한번에 요청할 수
	public rq_champ_ranklist()
	{
		m_Protocol = -8942;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref start);
		Sync(ref count);
		SyncEnd(true);
	}
}

// ------------------------------ 제거하지 마시오 ------------------------------
// Protocol: rs_champ_ranklist
// Get Modifier List(UP/DOWN): 
// ------------------------------ ------------------------- ------------------------------
public class rs_champ_ranklist : XProtocol
{
	/// <summary>
	/// totalRanker and start come before all the lists here. rs_clubtm_pre_score puts its
	/// totalRanker last, so the two layouts differ.
	/// </summary>
	public int totalRanker;
	public int start;
	public List<long> userSerial;
	public List<string> nickname;
	public List<string> profile;
	public List<int> location;
	public List<int> grade;
	public List<int> level;
	public List<long> battleScore;
	public List<int> rank;
	public List<int> profileBorder;
	public List<int> avatar;
	public rs_champ_ranklist()
	{
		m_Protocol = -8941;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref totalRanker);
		Sync(ref start);
		Sync(ref userSerial);
		Sync(ref nickname);
		Sync(ref profile);
		Sync(ref location);
		Sync(ref grade);
		Sync(ref level);
		Sync(ref battleScore);
		Sync(ref rank);
		Sync(ref profileBorder);
		Sync(ref avatar);
		SyncEnd(true);
	}
}

// ------------------------------ 제거하지 마시오 ------------------------------
// Protocol: rq_champ_confirm_weekresult
// Get Modifier List(UP/DOWN): 
// ------------------------------ ------------------------- ------------------------------
public class rq_champ_confirm_weekresult : XProtocol
{
	public rq_champ_confirm_weekresult()
	{
		m_Protocol = -8940;
	}

	public override void Sync()
	{
		SyncBegin(true);
		SyncEnd(true);
	}
}

// ------------------------------ 제거하지 마시오 ------------------------------
// Protocol: rs_champ_confirm_weekresult
// Get Modifier List(UP/DOWN): 
// ------------------------------ ------------------------- ------------------------------
public class rs_champ_confirm_weekresult : XProtocol
{
	/// <summary>
	/// result is an sbyte here, while most responses use an int and rs_create_guild uses a byte.
	/// The C# type picks the Sync overload, so changing it alters the layout on one side only.
	/// </summary>
	public sbyte result;						// result
	public List<int> rewardInfo;				// 보상 정보
	public List<int> rewardType;				// 보상 종류
	public List<int> rewardValue;				// 보상수치
	public rs_champ_confirm_weekresult()
	{
		m_Protocol = -8939;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref result);
		Sync(ref rewardInfo);
		Sync(ref rewardType);
		Sync(ref rewardValue);
		SyncEnd(true);
	}
}

// ------------------------------ 제거하지 마시오 ------------------------------
// Protocol: rq_guildlist
// Get Modifier List(UP/DOWN): 
// ------------------------------ ------------------------- ------------------------------
public class rq_guildlist : XProtocol
{
	/// <summary>
	/// type is a byte here but an int in rq_league_guildlist. Changing the C# type changes which
	/// Sync overload runs.
	/// </summary>
	public byte type;							// 0:일반리스트, 1:내가가입한길드, 2:길드랭킹기준
	public int start;							// 시작 위치
	public int count;							// 받아올 수
	public rq_guildlist()
	{
		m_Protocol = -8703;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref type);
		Sync(ref start);
		Sync(ref count);
		SyncEnd(true);
	}
}

// ------------------------------ 제거하지 마시오 ------------------------------
// Protocol: rs_guildlist
// Get Modifier List(UP/DOWN): 
// ------------------------------ ------------------------- ------------------------------
public class rs_guildlist : XProtocol
{
	public byte type;							// 리스트 타입. 0:전체리스트, 1:내가가입한 길드, 2:길드랭킹기준
	public int startindex;						// 시작 인덱스
	public List<int> guildSerial;				// 길드 시리얼
	public List<string> name;					// 길드명
	public List<string> desc;					// 길드 설명
	public List<int> level;						// 길드의 레벨
	public List<int> membercount;				// 현재 멤버수
	public List<int> maxMembercount;			// 길드의 최대 길드원 카운트
	public List<int> emblem;					// 길드의 도감Index
	public List<int> totalScore;				// 길드의 최근 한주간의 일반 미션의 클리어에 의한 스코어
	public List<int> weeklyScore;				// 길드의 최근 한주간의 일반 미션의 클리어에 의한 스코어
	public List<int> totalRank;					// 모든 길드 랭킹에서의 랭킹
	public List<int> weeklyRank;				// 길드 리그에서의 등수
	public List<int> lastWeekRank;				// 저번주 길드 리그에서의 등수
	public List<int> lastWeekRankOrder;			// 저번주 길드 리그에서의 순차 등수
	/// <summary>
	/// isAutoJoin is the only byte list among int and string lists. Its element type selects the
	/// list overload used.
	/// </summary>
	public List<byte> isAutoJoin;				// 자동가입 여부
	public List<int> emblemBorder;				// 길드 엠블렘 보더
	public rs_guildlist()
	{
		m_Protocol = -8702;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref type);
		Sync(ref startindex);
		Sync(ref guildSerial);
		Sync(ref name);
		Sync(ref desc);
		Sync(ref level);
		Sync(ref membercount);
		Sync(ref maxMembercount);
		Sync(ref emblem);
		Sync(ref totalScore);
		Sync(ref weeklyScore);
		Sync(ref totalRank);
		Sync(ref weeklyRank);
		Sync(ref lastWeekRank);
		Sync(ref lastWeekRankOrder);
		Sync(ref isAutoJoin);
		Sync(ref emblemBorder);
		SyncEnd(true);
	}
}

// ------------------------------ 제거하지 마시오 ------------------------------
// Protocol: rq_create_guild
// Get Modifier List(UP/DOWN): 
// ------------------------------ ------------------------- ------------------------------
public class rq_create_guild : XProtocol
{
	public string name;							// 길드명칭
	public string desc;							// 길드설명
	public string notice;						// 길드 공지
	public int emblem;							// 길드의 도감Index
	public byte isAutoJoin;						// 0이면 승인, 1이면 자동가입
	public rq_create_guild()
	{
		m_Protocol = -8701;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref name);
		Sync(ref desc);
		Sync(ref notice);
		Sync(ref emblem);
		Sync(ref isAutoJoin);
		SyncEnd(true);
	}
}

// ------------------------------ 제거하지 마시오 ------------------------------
// Protocol: rs_create_guild
// Get Modifier List(UP/DOWN): 
// ------------------------------ ------------------------- ------------------------------
public class rs_create_guild : XProtocol
{
	/// <summary>
	/// Here result comes before guildSerial, but rs_join_guild sends guildSerial first. Keep each
	/// order exactly as written.
	/// </summary>
	public byte result;							// 길드 결성 결과 1: 성공 0: 실패
	public int guildSerial;						// 길드 Serial
	public rs_create_guild()
	{
		m_Protocol = -8700;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref result);
		Sync(ref guildSerial);
		SyncEnd(true);
	}
}

// ------------------------------ 제거하지 마시오 ------------------------------
// Protocol: rq_join_guild
// Get Modifier List(UP/DOWN): 
// ------------------------------ ------------------------- ------------------------------
public class rq_join_guild : XProtocol
{
	public int guildSerial;						// 길드 시리얼
	public rq_join_guild()
	{
		m_Protocol = -8699;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref guildSerial);
		SyncEnd(true);
	}
}

// ------------------------------ 제거하지 마시오 ------------------------------
// Protocol: rs_join_guild
// Get Modifier List(UP/DOWN): 
// ------------------------------ ------------------------- ------------------------------
public class rs_join_guild : XProtocol
{
	public int guildSerial;						// 길드 시리얼
	public byte result;							// 길드 가입 신청 결과 1: 성공 0: 실패
	public rs_join_guild()
	{
		m_Protocol = -8698;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref guildSerial);
		Sync(ref result);
		SyncEnd(true);
	}
}

// ------------------------------ 제거하지 마시오 ------------------------------
// Protocol: rq_leave_guild
// Get Modifier List(UP/DOWN): 
// ------------------------------ ------------------------- ------------------------------
public class rq_leave_guild : XProtocol
{
	public rq_leave_guild()
	{
		m_Protocol = -8697;
	}

	public override void Sync()
	{
		SyncBegin(true);
		SyncEnd(true);
	}
}

// ------------------------------ 제거하지 마시오 ------------------------------
// Protocol: rs_leave_guild
// Get Modifier List(UP/DOWN): 
// ------------------------------ ------------------------- ------------------------------
public class rs_leave_guild : XProtocol
{
	public int result;
	public rs_leave_guild()
	{
		m_Protocol = -8696;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref result);
		SyncEnd(true);
	}
}

// ------------------------------ 제거하지 마시오 ------------------------------
// Protocol: rq_guild_chat
// Get Modifier List(UP/DOWN): 
// ------------------------------ ------------------------- ------------------------------
public class rq_guild_chat : XProtocol
{
	public string message;
	public rq_guild_chat()
	{
		m_Protocol = -8695;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref message);
		SyncEnd(true);
	}
}

// ------------------------------ 제거하지 마시오 ------------------------------
// Protocol: rs_guild_chat
// Get Modifier List(UP/DOWN): 
// ------------------------------ ------------------------- ------------------------------
public class rs_guild_chat : XProtocol
{
	public int result;
	public rs_guild_chat()
	{
		m_Protocol = -8694;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref result);
		SyncEnd(true);
	}
}

// ------------------------------ 제거하지 마시오 ------------------------------
// Protocol: rq_guild_invite
// Get Modifier List(UP/DOWN): 
// ------------------------------ ------------------------- ------------------------------
public class rq_guild_invite : XProtocol
{
	public long userSerial;					// 초대하려는 유저
	public rq_guild_invite()
	{
		// Ids jump here from -8694 to -8691. Messages are matched by value, so renumbering to
		// close the gap would change which type each message decodes as.
		m_Protocol = -8691;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref userSerial);
		SyncEnd(true);
	}
}

// ------------------------------ 제거하지 마시오 ------------------------------
// Protocol: rs_guild_invite
// Get Modifier List(UP/DOWN): 
// ------------------------------ ------------------------- ------------------------------
public class rs_guild_invite : XProtocol
{
	public int result;
	public rs_guild_invite()
	{
		m_Protocol = -8690;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref result);
		SyncEnd(true);
	}
}

// ------------------------------ 제거하지 마시오 ------------------------------
// Protocol: rs_user_guild_invited
// Get Modifier List(UP/DOWN): 
// ------------------------------ ------------------------- ------------------------------
public class rs_user_guild_invited : XProtocol
{
	/// <summary>
	/// This type has no fields. Its id is one above rs_guild_invite, and no rq type here uses the
	/// id one below it. Only the id distinguishes this message.
	/// </summary>
	public rs_user_guild_invited()
	{
		m_Protocol = -8689;
	}

	public override void Sync()
	{
		SyncBegin(true);
		SyncEnd(true);
	}
}

// ------------------------------ 제거하지 마시오 ------------------------------
// Protocol: rq_guild_members
// Get Modifier List(UP/DOWN): 
// ------------------------------ ------------------------- ------------------------------
public class rq_guild_members : XProtocol
{
	public rq_guild_members()
	{
		m_Protocol = -8688;
	}

	public override void Sync()
	{
		SyncBegin(true);
		SyncEnd(true);
	}
}

// ------------------------------ 제거하지 마시오 ------------------------------
// Protocol: rs_guild_members
// Get Modifier List(UP/DOWN): 
// ------------------------------ ------------------------- ------------------------------
public class rs_guild_members : XProtocol
{
	/// <summary>
	/// rs_guild_member_list has the same twelve columns in the same order, with pageIndex in front
	/// and two more lists at the end. The two types use separate ids, so their layouts never mix.
	/// </summary>
	public List<long> memberSerials;
	public List<string> memberNames;
	public List<string> memberProfiles;
	public List<int> memberGrades;
	public List<int> memberLevels;
	public List<int> memberLocations;
	public List<byte> memberLogins;
	public List<long> loginElapseDate;
	public List<int> totalScores;
	public List<int> weeklyScores;
	public List<int> lastWeekScores;
	public List<byte> donateCheck;
	public rs_guild_members()
	{
		m_Protocol = -8687;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref memberSerials);
		Sync(ref memberNames);
		Sync(ref memberProfiles);
		Sync(ref memberGrades);
		Sync(ref memberLevels);
		Sync(ref memberLocations);
		Sync(ref memberLogins);
		Sync(ref loginElapseDate);
		Sync(ref totalScores);
		Sync(ref weeklyScores);
		Sync(ref lastWeekScores);
		Sync(ref donateCheck);
		SyncEnd(true);
	}
}

// ------------------------------ 제거하지 마시오 ------------------------------
// Protocol: rq_guild_info
// Get Modifier List(UP/DOWN): 
// ------------------------------ ------------------------- ------------------------------
public class rq_guild_info : XProtocol
{
	/// <summary>
	/// Sync always writes both guildSerial and guildName, in that order, whichever one the caller
	/// filled in.
	/// </summary>
	public int guildSerial;						// 길드 시리얼
	public string guildName;
	public rq_guild_info()
	{
		m_Protocol = -8686;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref guildSerial);
		Sync(ref guildName);
		SyncEnd(true);
	}
}

// ------------------------------ 제거하지 마시오 ------------------------------
// Protocol: rs_guild_info
// Get Modifier List(UP/DOWN): 
// ------------------------------ ------------------------- ------------------------------
public class rs_guild_info : XProtocol
{
	/// <summary>
	/// isAutoJoin is the only byte among these scalars; the rest are int, long or string.
	/// agentSerial is the last field written.
	/// </summary>
	public int guildSerial;						// 길드 시리얼
	public string guildName;
	public string guildDesc;					// 길드 설명
	public string guildNotice;					// 길드 공지
	public int guildLevel;						// 길드의 레벨
	public int memberCount;						// 현재 길드원 카운트
	public int maxMemberCount;					// 길드의 최대 길드원 카운트
	public int guildEmblem;						// 길드의 도감Index
	public long leaderSerial;					// 길드장Serial
	public int totalScore;						// 길드의 최근 한주간의 일반 미션의 클리어에 의한 스코어
	public int weeklyScore;						// 길드의 최근 한주간의 일반 미션의 클리어에 의한 스코어
	public int totalRank;						// 모든 길드 랭킹 기준으로 길드랭킹
	public int weeklyRank;						// 모든 길드 랭킹 기준으로 길드랭킹
	public int lastWeekRank;					// 저번주 길드 리그에서의 랭킹
	public int lastWeekRankOrder;				// 저번주 길드 리그에서의 순차적 랭킹
	public int currDonateCount;					// 이번 5분주기에 현재 기부 횟수
	public int lastDonateCount;					// 이전 5분주기에 기부 횟수
	public byte isAutoJoin;						// 자동가입 여부
	public int emblemBorder;					// 길드 엠블렘 보더
	public long agentSerial;					// 길드 대리자 시리얼
	public rs_guild_info()
	{
		m_Protocol = -8685;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref guildSerial);
		Sync(ref guildName);
		Sync(ref guildDesc);
		Sync(ref guildNotice);
		Sync(ref guildLevel);
		Sync(ref memberCount);
		Sync(ref maxMemberCount);
		Sync(ref guildEmblem);
		Sync(ref leaderSerial);
		Sync(ref totalScore);
		Sync(ref weeklyScore);
		Sync(ref totalRank);
		Sync(ref weeklyRank);
		Sync(ref lastWeekRank);
		Sync(ref lastWeekRankOrder);
		Sync(ref currDonateCount);
		Sync(ref lastDonateCount);
		Sync(ref isAutoJoin);
		Sync(ref emblemBorder);
		Sync(ref agentSerial);
		SyncEnd(true);
	}
}

// ------------------------------ 제거하지 마시오 ------------------------------
// Protocol: rq_guild_login_member_list
// Get Modifier List(UP/DOWN): 
// ------------------------------ ------------------------- ------------------------------
public class rq_guild_login_member_list : XProtocol
{
	public rq_guild_login_member_list()
	{
		m_Protocol = -8684;
	}

	public override void Sync()
	{
		SyncBegin(true);
		SyncEnd(true);
	}
}

// ------------------------------ 제거하지 마시오 ------------------------------
// Protocol: rs_guild_login_member_list
// Get Modifier List(UP/DOWN): 
// ------------------------------ ------------------------- ------------------------------
public class rs_guild_login_member_list : XProtocol
{
	public List<long> members;					// 로그인 중인 멤버 시리얼
	public rs_guild_login_member_list()
	{
		m_Protocol = -8683;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref members);
		SyncEnd(true);
	}
}

// ------------------------------ 제거하지 마시오 ------------------------------
// Protocol: rq_guild_change_info
// Get Modifier List(UP/DOWN): 
// ------------------------------ ------------------------- ------------------------------
public class rq_guild_change_info : XProtocol
{
	/// <summary>
	/// Unlike rq_create_guild, this request has no emblem field. The emblem is sent separately
	/// through rq_guild_change_emblem.
	/// </summary>
	public string name;							// 길드 명칭
	public string desc;							// 길드 설명
	public string notice;						// 길드 공지
	public byte isAutoJoin;						// 자동가입여부
	public rq_guild_change_info()
	{
		m_Protocol = -8682;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref name);
		Sync(ref desc);
		Sync(ref notice);
		Sync(ref isAutoJoin);
		SyncEnd(true);
	}
}

// ------------------------------ 제거하지 마시오 ------------------------------
// Protocol: rs_guild_change_info
// Get Modifier List(UP/DOWN): 
// ------------------------------ ------------------------- ------------------------------
public class rs_guild_change_info : XProtocol
{
	public int result;
	public rs_guild_change_info()
	{
		m_Protocol = -8681;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref result);
		SyncEnd(true);
	}
}

// ------------------------------ 제거하지 마시오 ------------------------------
// Protocol: rq_guild_search_name
// Get Modifier List(UP/DOWN): 
// ------------------------------ ------------------------- ------------------------------
public class rq_guild_search_name : XProtocol
{
	public string name;							// 검색할 길드 명칭
	/// <summary>
	/// exactmatch is a single byte written after the name.
	/// </summary>
	public byte exactmatch;						// 검색어 일치 판정
	public rq_guild_search_name()
	{
		m_Protocol = -8680;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref name);
		Sync(ref exactmatch);
		SyncEnd(true);
	}
}

// ------------------------------ 제거하지 마시오 ------------------------------
// Protocol: rs_guild_search_name
// Get Modifier List(UP/DOWN): 
// ------------------------------ ------------------------- ------------------------------
public class rs_guild_search_name : XProtocol
{
	/// <summary>
	/// Apart from type and startindex, these columns match rs_guildlist in the same order, from
	/// guildSerial to emblemBorder. A change to one layout does not carry over to the other.
	/// </summary>
	public List<int> guildSerial;				// 길드 시리얼
	public List<string> name;					// 길드 명칭
	public List<string> desc;					// 길드 설명
	public List<int> level;						// 길드의 레벨
	public List<int> membercount;				// 현재 멤버수
	public List<int> maxMembercount;			// 길드의 최대 길드원 카운트
	public List<int> emblem;					// 길드의 도감Index
	public List<int> totalScore;				// 길드의 최근 한주간의 일반 미션의 클리어에 의한 스코어
	public List<int> weeklyScore;				// 길드의 최근 한주간의 일반 미션의 클리어에 의한 스코어
	public List<int> totalRank;					// 모든 길드 랭킹 기준으로 길드랭킹
	public List<int> weeklyRank;				// 모든 길드 랭킹 기준으로 길드랭킹
	public List<int> lastWeekRank;				// 저번주 길드 리그에서의 랭킹
	public List<int> lastWeekRankOrder;			// 저번주 길드 리그에서의 순차적 랭킹
	public List<byte> isAutoJoin;				// 자동가입 여부
	public List<int> emblemBorder;				// 길드 엠블렘 보더
	public rs_guild_search_name()
	{
		m_Protocol = -8679;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref guildSerial);
		Sync(ref name);
		Sync(ref desc);
		Sync(ref level);
		Sync(ref membercount);
		Sync(ref maxMembercount);
		Sync(ref emblem);
		Sync(ref totalScore);
		Sync(ref weeklyScore);
		Sync(ref totalRank);
		Sync(ref weeklyRank);
		Sync(ref lastWeekRank);
		Sync(ref lastWeekRankOrder);
		Sync(ref isAutoJoin);
		Sync(ref emblemBorder);
		SyncEnd(true);
	}
}

// ------------------------------ 제거하지 마시오 ------------------------------
// Protocol: rq_kick_guild_member
// Get Modifier List(UP/DOWN): 
// ------------------------------ ------------------------- ------------------------------
public class rq_kick_guild_member : XProtocol
{
	public long userSerial;						// 강제 탈퇴시킬 유저
	public rq_kick_guild_member()
	{
		m_Protocol = -8678;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref userSerial);
		SyncEnd(true);
	}
}

// ------------------------------ 제거하지 마시오 ------------------------------
// Protocol: rs_kick_guild_member
// Get Modifier List(UP/DOWN): 
// ------------------------------ ------------------------- ------------------------------
public class rs_kick_guild_member : XProtocol
{
	public int result;
	public long userSerial;						// 강제 탈퇴시킬 유저
	public rs_kick_guild_member()
	{
		m_Protocol = -8677;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref result);
		Sync(ref userSerial);
		SyncEnd(true);
	}
}

// ------------------------------ 제거하지 마시오 ------------------------------
// Protocol: rq_delegate_master
// Get Modifier List(UP/DOWN): 
// ------------------------------ ------------------------- ------------------------------
public class rq_delegate_master : XProtocol
{
	public long userSerial;						// 위임하려는 유저
	public rq_delegate_master()
	{
		m_Protocol = -8676;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref userSerial);
		SyncEnd(true);
	}
}

// ------------------------------ 제거하지 마시오 ------------------------------
// Protocol: rs_delegate_master
// Get Modifier List(UP/DOWN): 
// ------------------------------ ------------------------- ------------------------------
public class rs_delegate_master : XProtocol
{
	public int result;
	public long userSerial;						// 대리자로 선임된 유저
	public rs_delegate_master()
	{
		m_Protocol = -8675;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref result);
		Sync(ref userSerial);
		SyncEnd(true);
	}
}

// ------------------------------ 제거하지 마시오 ------------------------------
// Protocol: rq_guild_history
// Get Modifier List(UP/DOWN): 
// ------------------------------ ------------------------- ------------------------------
public class rq_guild_history : XProtocol
{
	public rq_guild_history()
	{
		m_Protocol = -8674;
	}

	public override void Sync()
	{
		SyncBegin(true);
		SyncEnd(true);
	}
}

// ------------------------------ 제거하지 마시오 ------------------------------
// Protocol: rs_guild_history
// Get Modifier List(UP/DOWN): 
// ------------------------------ ------------------------- ------------------------------
public class rs_guild_history : XProtocol
{
	/// <summary>
	/// result comes before the four history lists. rs_add_guild_history sends a single entry as
	/// scalars instead.
	/// </summary>
	public int result;
	public List<int> historyType;				// 종류
	public List<int> intParam;					// 히스토리 인트 파라미터
	public List<string> strParam;				// 히스토리 문자열 파라미터
	public List<long> historyDate;				// 히스토리 날짜
	public rs_guild_history()
	{
		m_Protocol = -8673;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref result);
		Sync(ref historyType);
		Sync(ref intParam);
		Sync(ref strParam);
		Sync(ref historyDate);
		SyncEnd(true);
	}
}

// ------------------------------ 제거하지 마시오 ------------------------------
// Protocol: rs_add_guild_history
// Get Modifier List(UP/DOWN): 
// ------------------------------ ------------------------- ------------------------------
public class rs_add_guild_history : XProtocol
{
	/// <summary>
	/// These are the same first three columns as one row of rs_guild_history, sent as scalars with
	/// no date.
	/// </summary>
	public int historyType;						// 종류
	public int intParam;						// 히스토리 인트 파라미터
	public string strParam;						// 히스토리 문자열 파라미터
	public rs_add_guild_history()
	{
		m_Protocol = -8672;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref historyType);
		Sync(ref intParam);
		Sync(ref strParam);
		SyncEnd(true);
	}
}

// ------------------------------ 제거하지 마시오 ------------------------------
// Protocol: rq_set_agent
// Get Modifier List(UP/DOWN): 
// ------------------------------ ------------------------- ------------------------------
public class rq_set_agent : XProtocol
{
	public long userSerial;						// 대리인으로 지정하려는 유저
	public rq_set_agent()
	{
		m_Protocol = -8671;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref userSerial);
		SyncEnd(true);
	}
}

// ------------------------------ 제거하지 마시오 ------------------------------
// Protocol: rs_set_agent
// Get Modifier List(UP/DOWN): 
// ------------------------------ ------------------------- ------------------------------
public class rs_set_agent : XProtocol
{
	public int result;
	public long userSerial;						// 대리인으로 지정하려는 유저
	public rs_set_agent()
	{
		m_Protocol = -8670;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref result);
		Sync(ref userSerial);
		SyncEnd(true);
	}
}

// ------------------------------ 제거하지 마시오 ------------------------------
// Protocol: rq_donate_guild
// Get Modifier List(UP/DOWN): 
// ------------------------------ ------------------------- ------------------------------
public class rq_donate_guild : XProtocol
{
	public rq_donate_guild()
	{
		// Ids jump here from -8670 to -8660. As with other ids, renumbering changes which type a
		// message decodes as.
		m_Protocol = -8660;
	}

	public override void Sync()
	{
		SyncBegin(true);
		SyncEnd(true);
	}
}

// ------------------------------ 제거하지 마시오 ------------------------------
// Protocol: rs_donate_guild
// Get Modifier List(UP/DOWN): 
// ------------------------------ ------------------------- ------------------------------
public class rs_donate_guild : XProtocol
{
	public int result;							// 0이면 실패 , 1이면 성공
	public int gainGuildPoint;					// 기부로 획득한 길드 포인트
	public int gainGold;						// 기부로 획득한 골드
	public rs_donate_guild()
	{
		m_Protocol = -8659;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref result);
		Sync(ref gainGuildPoint);
		Sync(ref gainGold);
		SyncEnd(true);
	}
}

// ------------------------------ 제거하지 마시오 ------------------------------
// Protocol: rs_guild_status
// Get Modifier List(UP/DOWN): 
// ------------------------------ ------------------------- ------------------------------
public class rs_guild_status : XProtocol
{
	/// <summary>
	/// These three lists are synced independently, so their lengths are not checked against each
	/// other.
	/// </summary>
	public List<int> statusIndex;				// 길드 상황 인덱스
	public List<int> statusValue;				// 길드 상황 값
	public List<long> remainDate;				// 패널티 중인 경우 남은 시간
	public rs_guild_status()
	{
		m_Protocol = -8658;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref statusIndex);
		Sync(ref statusValue);
		Sync(ref remainDate);
		SyncEnd(true);
	}
}

// ------------------------------ 제거하지 마시오 ------------------------------
// Protocol: rq_guild_league_info
// Get Modifier List(UP/DOWN): 
// ------------------------------ ------------------------- ------------------------------
public class rq_guild_league_info : XProtocol
{
	public rq_guild_league_info()
	{
		m_Protocol = -8657;
	}

	public override void Sync()
	{
		SyncBegin(true);
		SyncEnd(true);
	}
}

// ------------------------------ 제거하지 마시오 ------------------------------
// Protocol: rs_guild_league_info
// Get Modifier List(UP/DOWN): 
// ------------------------------ ------------------------- ------------------------------
public class rs_guild_league_info : XProtocol
{
	public int leagueID;						// 현재 합류되어 있는 레이드의 ID. index. -1이면 리그 준비중.
	public int roundID;							// 리그의 라운드 ID
	public int leagueState;						// 현재 길드 리그의 상태(CLOSE=0, OPENED=1)
	public long leagueOpenDate;					// 오픈 날짜
	public long elapseOpenTime;					// 오픈되고 지난 시간
	public long remainTime;						// 리그 종료(미션 에셋 갱신, 보상지급, 리셋 후 재시작)까지 남은 시간
	public int currRank;						// 현재 랭킹
	public int currScore;						// 현재 스코어
	public int myScore;							// 내가 기여한 스코어
	/// <summary>
	/// The seven member lists follow nine scalars. Reading them as rows relies on each list having
	/// the same count.
	/// </summary>
	public List<long> joinMemberSerial;			// Raid서버에 합류해있는 길드원 시리얼
	public List<string> memberNickname;			// 멤버 닉네임
	public List<string> memberProfile;			// 멤버 프로필
	public List<int> memberLocation;			// 멤버 위치
	public List<int> memberGrade;				// 멤버 등급
	public List<int> memberLv;					// 멤버 레벨
	public List<int> memberScore;				// 멤버 스코어
	public rs_guild_league_info()
	{
		m_Protocol = -8656;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref leagueID);
		Sync(ref roundID);
		Sync(ref leagueState);
		Sync(ref leagueOpenDate);
		Sync(ref elapseOpenTime);
		Sync(ref remainTime);
		Sync(ref currRank);
		Sync(ref currScore);
		Sync(ref myScore);
		Sync(ref joinMemberSerial);
		Sync(ref memberNickname);
		Sync(ref memberProfile);
		Sync(ref memberLocation);
		Sync(ref memberGrade);
		Sync(ref memberLv);
		Sync(ref memberScore);
		SyncEnd(true);
	}
}

// ------------------------------ 제거하지 마시오 ------------------------------
// Protocol: rq_league_guildlist
// Get Modifier List(UP/DOWN): 
// ------------------------------ ------------------------- ------------------------------
public class rq_league_guildlist : XProtocol
{
	public int type;
	public rq_league_guildlist()
	{
		m_Protocol = -8655;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref type);
		SyncEnd(true);
	}
}

// ------------------------------ 제거하지 마시오 ------------------------------
// Protocol: rs_league_guildlist
// Get Modifier List(UP/DOWN): 
// ------------------------------ ------------------------- ------------------------------
public class rs_league_guildlist : XProtocol
{
	/// <summary>
	/// The response starts with the same int type field its request sends.
	/// </summary>
	public int type;
	public List<int> guildSerial;				// 길드 시리얼
	public List<string> name;					// 길드명
	public List<int> level;						// 길드의 레벨
	public List<int> membercount;				// 현재 멤버수
	public List<int> maxMembercount;			// 길드의 최대 길드원 카운트
	public List<int> emblem;					// 길드의 도감Index
	public List<int> leagueScore;				// 길드 리그 스코어
	public List<int> leagueRank;				// 길드의 리그 랭킹
	public List<int> weeklyScore;				// 길드의 최근 한주간의 일반 미션의 클리어에 의한 스코어
	public List<int> emblemBorder;				// 길드 엠블렘 보더
	public rs_league_guildlist()
	{
		m_Protocol = -8654;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref type);
		Sync(ref guildSerial);
		Sync(ref name);
		Sync(ref level);
		Sync(ref membercount);
		Sync(ref maxMembercount);
		Sync(ref emblem);
		Sync(ref leagueScore);
		Sync(ref leagueRank);
		Sync(ref weeklyScore);
		Sync(ref emblemBorder);
		SyncEnd(true);
	}
}

// ------------------------------ 제거하지 마시오 ------------------------------
// Protocol: rq_league_guild_score
// Get Modifier List(UP/DOWN): 
// ------------------------------ ------------------------- ------------------------------
public class rq_league_guild_score : XProtocol
{
	public rq_league_guild_score()
	{
		m_Protocol = -8653;
	}

	public override void Sync()
	{
		SyncBegin(true);
		SyncEnd(true);
	}
}

// ------------------------------ 제거하지 마시오 ------------------------------
// Protocol: rs_league_guild_score
// Get Modifier List(UP/DOWN): 
// ------------------------------ ------------------------- ------------------------------
public class rs_league_guild_score : XProtocol
{
	/// <summary>
	/// The two lists are synced separately, so guildSerial and guildScore can differ in length.
	/// </summary>
	public List<int> guildSerial;				// 길드 시리얼
	public List<int> guildScore;				// 길드 기여도 스코어
	public rs_league_guild_score()
	{
		m_Protocol = -8652;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref guildSerial);
		Sync(ref guildScore);
		SyncEnd(true);
	}
}

// ------------------------------ 제거하지 마시오 ------------------------------
// Protocol: rq_league_match_register
// Get Modifier List(UP/DOWN): 
// ------------------------------ ------------------------- ------------------------------
public class rq_league_match_register : XProtocol
{
	public rq_league_match_register()
	{
		m_Protocol = -8651;
	}

	public override void Sync()
	{
		SyncBegin(true);
		SyncEnd(true);
	}
}

// ------------------------------ 제거하지 마시오 ------------------------------
// Protocol: rs_league_match_register
// Get Modifier List(UP/DOWN): 
// ------------------------------ ------------------------- ------------------------------
public class rs_league_match_register : XProtocol
{
	public int result;							// 결과 코드 0:실패 1: 등록 성공
	public rs_league_match_register()
	{
		m_Protocol = -8650;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref result);
		SyncEnd(true);
	}
}

// ------------------------------ 제거하지 마시오 ------------------------------
// Protocol: rs_league_match_info
// Get Modifier List(UP/DOWN): 
// ------------------------------ ------------------------- ------------------------------
public class rs_league_match_info : XProtocol
{
	public int leagueState;						// 리그 상태
	public long remainTime;						// 리그 종료까지 남은 시간
	/// <summary>
	/// gameRule1 is sent as an int, so a KLeagueGameRule value must be cast to int before it is
	/// assigned.
	/// </summary>
	public int gameRule1;						// 게임룰1 (ex. 1: 정복, 2: 지역수)이 들어갑니다. (int)KLeagueGameRule
	public int gameRule2;						// 게임룰2 (ex. 15: 정복 시 남은 지역 수, 4: 지역 수)가 들어갑니다.
	public int targetScore;						// 승자 달성 점수
	public rs_league_match_info()
	{
		m_Protocol = -8649;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref leagueState);
		Sync(ref remainTime);
		Sync(ref gameRule1);
		Sync(ref gameRule2);
		Sync(ref targetScore);
		SyncEnd(true);
	}
}

// ------------------------------ 제거하지 마시오 ------------------------------
// Protocol: rs_league_match_score
// Get Modifier List(UP/DOWN): 
// ------------------------------ ------------------------- ------------------------------
public class rs_league_match_score : XProtocol
{
	/// <summary>
	/// This type sends one guild's serial and score as scalars. rs_league_guild_score sends both as
	/// lists.
	/// </summary>
	public int guildSerial;						// 길드시리얼
	public int guildScore;						// 길드 점수
	public rs_league_match_score()
	{
		m_Protocol = -8648;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref guildSerial);
		Sync(ref guildScore);
		SyncEnd(true);
	}
}

// ------------------------------ 제거하지 마시오 ------------------------------
// Protocol: rs_league_match_result
// Get Modifier List(UP/DOWN): 
// ------------------------------ ------------------------- ------------------------------
public class rs_league_match_result : XProtocol
{
	public int result;
	public rs_league_match_result()
	{
		m_Protocol = -8647;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref result);
		SyncEnd(true);
	}
}

// ------------------------------ 제거하지 마시오 ------------------------------
// Protocol: rs_league_match_pass
// Get Modifier List(UP/DOWN): 
// ------------------------------ ------------------------- ------------------------------
public class rs_league_match_pass : XProtocol
{
	public int guildSerial;						// 공차되는 길드 Serial
	public int passCount;						// 공차 성공 수
	public rs_league_match_pass()
	{
		m_Protocol = -8646;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref guildSerial);
		Sync(ref passCount);
		SyncEnd(true);
	}
}

// ------------------------------ 제거하지 마시오 ------------------------------
// Protocol: rq_guild_change_emblem
// Get Modifier List(UP/DOWN): 
// ------------------------------ ------------------------- ------------------------------
public class rq_guild_change_emblem : XProtocol
{
	public int emblem;							// 길드 도감index
	public rq_guild_change_emblem()
	{
		m_Protocol = -8645;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref emblem);
		SyncEnd(true);
	}
}

// ------------------------------ 제거하지 마시오 ------------------------------
// Protocol: rs_guild_change_emblem
// Get Modifier List(UP/DOWN): 
// ------------------------------ ------------------------- ------------------------------
public class rs_guild_change_emblem : XProtocol
{
	public int result;
	public rs_guild_change_emblem()
	{
		m_Protocol = -8644;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref result);
		SyncEnd(true);
	}
}

// ------------------------------ 제거하지 마시오 ------------------------------
// Protocol: rs_guild_member_list
// Get Modifier List(UP/DOWN): 
// ------------------------------ ------------------------- ------------------------------
public class rs_guild_member_list : XProtocol
{
	/// <summary>
	/// pageIndex is written before all the lists. rs_guild_member_list_end, one id below, carries
	/// no fields.
	/// </summary>
	public int pageIndex;						// 응답의 페이지 번호
	public List<long> memberSerials;
	public List<string> memberNames;
	public List<string> memberProfiles;
	public List<int> memberGrades;
	public List<int> memberLevels;
	public List<int> memberLocations;
	public List<byte> memberLogins;
	public List<long> loginElapseDate;
	public List<int> totalScores;
	public List<int> weeklyScores;
	public List<int> lastWeekScores;
	public List<byte> donateCheck;
	public List<int> memberProfileBorders;		// 멤버의 프로필 보더
	public List<int> memberAvatars;				// 멤버의 아바타 인덱스
	public rs_guild_member_list()
	{
		m_Protocol = -8643;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref pageIndex);
		Sync(ref memberSerials);
		Sync(ref memberNames);
		Sync(ref memberProfiles);
		Sync(ref memberGrades);
		Sync(ref memberLevels);
		Sync(ref memberLocations);
		Sync(ref memberLogins);
		Sync(ref loginElapseDate);
		Sync(ref totalScores);
		Sync(ref weeklyScores);
		Sync(ref lastWeekScores);
		Sync(ref donateCheck);
		Sync(ref memberProfileBorders);
		Sync(ref memberAvatars);
		SyncEnd(true);
	}
}

// ------------------------------ 제거하지 마시오 ------------------------------
// Protocol: rs_guild_member_list_end
// Get Modifier List(UP/DOWN): 
// ------------------------------ ------------------------- ------------------------------
public class rs_guild_member_list_end : XProtocol
{
	/// <summary>
	/// This type has no fields. Its id is one below rs_guild_member_list, and only the id
	/// distinguishes the message.
	/// </summary>
	public rs_guild_member_list_end()
	{
		m_Protocol = -8642;
	}

	public override void Sync()
	{
		SyncBegin(true);
		SyncEnd(true);
	}
}

// ------------------------------ 제거하지 마시오 ------------------------------
// Protocol: rq_set_clubtm_member
// Get Modifier List(UP/DOWN): 
// ------------------------------ ------------------------- ------------------------------
public class rq_set_clubtm_member : XProtocol
{
	public long memberSerial;					// 멤버 시리얼
	/// <summary>
	/// isSet is a byte written after the long memberSerial.
	/// </summary>
	public byte isSet;							// 1이면 잔류, 0이면 제외
	public rq_set_clubtm_member()
	{
		m_Protocol = -8641;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref memberSerial);
		Sync(ref isSet);
		SyncEnd(true);
	}
}

// ------------------------------ 제거하지 마시오 ------------------------------
// Protocol: rs_set_clubtm_member
// Get Modifier List(UP/DOWN): 
// ------------------------------ ------------------------- ------------------------------
public class rs_set_clubtm_member : XProtocol
{
	public int result;							// 0: 실패 1: 성공 2: 이미 잔류
	public rs_set_clubtm_member()
	{
		m_Protocol = -8640;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref result);
		SyncEnd(true);
	}
}

// ------------------------------ 제거하지 마시오 ------------------------------
// Protocol: rq_clubtm_members
// Get Modifier List(UP/DOWN): 
// ------------------------------ ------------------------- ------------------------------
public class rq_clubtm_members : XProtocol
{
	public rq_clubtm_members()
	{
		m_Protocol = -8639;
	}

	public override void Sync()
	{
		SyncBegin(true);
		SyncEnd(true);
	}
}

// ------------------------------ 제거하지 마시오 ------------------------------
// Protocol: rs_clubtm_members
// Get Modifier List(UP/DOWN): 
// ------------------------------ ------------------------- ------------------------------
public class rs_clubtm_members : XProtocol
{
	public List<long> memberSerials;			// 후보 멤버 serial
	public rs_clubtm_members()
	{
		m_Protocol = -8638;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref memberSerials);
		SyncEnd(true);
	}
}

// ------------------------------ 제거하지 마시오 ------------------------------
// Protocol: rs_clubtm_pre_score
// Get Modifier List(UP/DOWN): 
// ------------------------------ ------------------------- ------------------------------
public class rs_clubtm_pre_score : XProtocol
{
	/// <summary>
	/// myRecord, myRank and myName come first and totalRanker comes last. rs_clubtm_pre_rank_list
	/// instead puts totalRanker, start, myRank and myRecord at the front, so the two cannot share
	/// reading code by position.
	/// </summary>
	public long myRecord;						// 내 순위 경신 기록
	public int myRank;							// 내 순위 (-1이면 순위권 밖)
	public string myName;						// 길드 명칭
	public List<long> record;					// 순위 경신 기록
	public List<int> rank;						// 순위
	public List<int> level;						// 레벨
	public List<int> grade;						// 등급
	public List<string> name;					// 명칭
	public List<string> nickname;				// 닉네임
	public int totalRanker;						// 순위 집계 대상 수
	public rs_clubtm_pre_score()
	{
		m_Protocol = -8637;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref myRecord);
		Sync(ref myRank);
		Sync(ref myName);
		Sync(ref record);
		Sync(ref rank);
		Sync(ref level);
		Sync(ref grade);
		Sync(ref name);
		Sync(ref nickname);
		Sync(ref totalRanker);
		SyncEnd(true);
	}
}

// ------------------------------ 제거하지 마시오 ------------------------------
// Protocol: rq_clubtm_pre_register
// Get Modifier List(UP/DOWN): 
// ------------------------------ ------------------------- ------------------------------
public class rq_clubtm_pre_register : XProtocol
{
	public int stageIndex;						// 시작하는 스테이지 index
	public rq_clubtm_pre_register()
	{
		m_Protocol = -8636;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref stageIndex);
		SyncEnd(true);
	}
}

// ------------------------------ 제거하지 마시오 ------------------------------
// Protocol: rs_clubtm_pre_register
// Get Modifier List(UP/DOWN): 
// ------------------------------ ------------------------- ------------------------------
public class rs_clubtm_pre_register : XProtocol
{
	public int result;							// 0: 실패 1: 성공 2: 아이템부족 3: 재료부족
	public rs_clubtm_pre_register()
	{
		m_Protocol = -8635;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref result);
		SyncEnd(true);
	}
}

// ------------------------------ 제거하지 마시오 ------------------------------
// Protocol: rq_clubtm_info
// Get Modifier List(UP/DOWN): 
// ------------------------------ ------------------------- ------------------------------
public class rq_clubtm_info : XProtocol
{
	public rq_clubtm_info()
	{
		m_Protocol = -8634;
	}

	public override void Sync()
	{
		SyncBegin(true);
		SyncEnd(true);
	}
}

// ------------------------------ 제거하지 마시오 ------------------------------
// Protocol: rs_clubtm_info
// Get Modifier List(UP/DOWN): 
// ------------------------------ ------------------------- ------------------------------
public class rs_clubtm_info : XProtocol
{
	public int index;							// 현재 seasonIndex
	public int state;							// 상태
	public int substate;						// 상태세부
	public int tryCount;						// 토전 도전 횟수
	public long remainTime;						// 남은 시간
	public long openDate;						// 리거 시작 날짜
	/// <summary>
	/// qualifier is an sbyte between int and long fields. Retyping it changes the overload used and
	/// shifts roundID and nextIndex.
	/// </summary>
	public sbyte qualifier;						// 출전가능여부
	public int roundID;							// 라운드ID
	public int nextIndex;						// 다음에 진행될 서버의 Index
	public rs_clubtm_info()
	{
		m_Protocol = -8633;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref index);
		Sync(ref state);
		Sync(ref substate);
		Sync(ref tryCount);
		Sync(ref remainTime);
		Sync(ref openDate);
		Sync(ref qualifier);
		Sync(ref roundID);
		Sync(ref nextIndex);
		SyncEnd(true);
	}
}

// ------------------------------ 제거하지 마시오 ------------------------------
// Protocol: rq_clubtm_pre_rank_list
// Get Modifier List(UP/DOWN): 
// ------------------------------ ------------------------- ------------------------------
public class rq_clubtm_pre_rank_list : XProtocol
{
	public int start;							// 랭킹 시작위치
	/// <summary>
	/// Because count is an sbyte, a page holds at most 127 rows, the same limit as
	/// rq_champ_ranklist.
	/// </summary>
	public sbyte count;							// 한번에 요청할 수
	public rq_clubtm_pre_rank_list()
	{
		m_Protocol = -8632;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref start);
		Sync(ref count);
		SyncEnd(true);
	}
}

// ------------------------------ 제거하지 마시오 ------------------------------
// Protocol: rs_clubtm_pre_rank_list
// Get Modifier List(UP/DOWN): 
// ------------------------------ ------------------------- ------------------------------
public class rs_clubtm_pre_rank_list : XProtocol
{
	public int totalRanker;
	public int start;
	public int myRank;
	public long myRecord;
	public List<long> userSerial;
	public List<string> nickname;
	public List<string> profile;
	public List<int> level;
	public List<long> record;
	public List<int> rank;
	public List<string> name;
	public List<int> guildSerial;
	public List<int> profileBorder;
	public List<int> avatar;
	public rs_clubtm_pre_rank_list()
	{
		m_Protocol = -8631;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref totalRanker);
		Sync(ref start);
		Sync(ref myRank);
		Sync(ref myRecord);
		Sync(ref userSerial);
		Sync(ref nickname);
		Sync(ref profile);
		Sync(ref level);
		Sync(ref record);
		Sync(ref rank);
		Sync(ref name);
		Sync(ref guildSerial);
		Sync(ref profileBorder);
		Sync(ref avatar);
		SyncEnd(true);
	}
}

// ------------------------------ 제거하지 마시오 ------------------------------
// Protocol: rq_clubtm_pre_club_rank_list
// Get Modifier List(UP/DOWN): 
// ------------------------------ ------------------------- ------------------------------
public class rq_clubtm_pre_club_rank_list : XProtocol
{
	public rq_clubtm_pre_club_rank_list()
	{
		m_Protocol = -8630;
	}

	public override void Sync()
	{
		SyncBegin(true);
		SyncEnd(true);
	}
}

// ------------------------------ 제거하지 마시오 ------------------------------
// Protocol: rs_clubtm_pre_club_rank_list
// Get Modifier List(UP/DOWN): 
// ------------------------------ ------------------------- ------------------------------
public class rs_clubtm_pre_club_rank_list : XProtocol
{
	/// <summary>
	/// These ten lists match the list part of rs_clubtm_pre_rank_list in the same order, but there
	/// are no leading scalars.
	/// </summary>
	public List<long> userSerial;
	public List<string> nickname;
	public List<string> profile;
	public List<int> level;
	public List<long> record;
	public List<int> rank;
	public List<string> name;
	public List<int> guildSerial;
	public List<int> profileBorder;
	public List<int> avatar;
	public rs_clubtm_pre_club_rank_list()
	{
		m_Protocol = -8629;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref userSerial);
		Sync(ref nickname);
		Sync(ref profile);
		Sync(ref level);
		Sync(ref record);
		Sync(ref rank);
		Sync(ref name);
		Sync(ref guildSerial);
		Sync(ref profileBorder);
		Sync(ref avatar);
		SyncEnd(true);
	}
}


#endregion
