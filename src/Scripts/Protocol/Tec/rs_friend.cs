/*
 * Defines the request and response messages for friends, mail posts, chat, nicknames, attendance,
 * social friend lists, cues, user profiles, league and ranking data. Each is an XProtocol subclass
 * whose constructor stores a fixed negative id in m_Protocol and whose Sync override passes every
 * field by ref, which lets the base assign it. The order of those Sync calls, not the order of the
 * field declarations, sets the sequence the base sees. Most ids come in adjacent pairs, an rq_
 * class followed by an rs_ class one higher, such as -9200 and -9199, and no id repeats across
 * these classes. Repeated records travel as parallel List fields, one list per attribute, instead
 * of a list of objects.
 */
using System.IO.Compression;
using System.Collections.Generic;

/// <summary>
/// Holds one page of friend entries as pageIndex plus ten separate lists. Nothing here ties the ten
/// list lengths together, so code that reads them by a shared index relies on the sender keeping
/// them equal.
/// </summary>
public class rs_friend_list : XProtocol
{
	public int pageIndex;
	public List<long> userSerial;
	public List<string> nickName;
	public List<string> profile;
	public List<int> location;
	public List<int> grade;
	public List<int> lv;
	public List<long> score;
	public List<long> lastBattleTime;
	public List<int> profileBorder;
	public List<int> avatar;

	public rs_friend_list() { m_Protocol = -9204; }
	public override void	Sync()
	{
		// Every Sync in this file opens with SyncBegin(true) and closes with SyncEnd(true), with
		// all field calls between them. A new field needs its own call inside this pair, placed
		// where both ends expect it.
		SyncBegin(true);
		// pageIndex is synced before any list, so it comes first in the sequence.
		Sync(ref pageIndex);
		Sync(ref userSerial);
		Sync(ref nickName);
		Sync(ref profile);
		Sync(ref location);
		Sync(ref grade);
		Sync(ref lv);
		Sync(ref score);
		Sync(ref lastBattleTime);
		// profileBorder and avatar follow lastBattleTime here. rs_kakao_friend_list has neither of
		// them and ends with elapsePresentTime instead.
		Sync(ref profileBorder);
		Sync(ref avatar);
		SyncEnd(true);
	}
}
	
/// <summary>
/// Has no fields, so its id -9203, one above rs_friend_list's -9204, is its whole content.
/// </summary>
public class rs_friend_list_end : XProtocol
{
	public rs_friend_list_end() { m_Protocol = -9203; }
	public override void	Sync()
	{
		SyncBegin(true);
		SyncEnd(true);
	}
}
	
/// <summary>
/// Carries one long. It pairs with rs_invite_friend_serial at -9199, which has the same single
/// field.
/// </summary>
public class rq_invite_friend_serial : XProtocol
{
	public long userSerial;

	public rq_invite_friend_serial() { m_Protocol = -9200; }
	public override void	Sync()
	{
		SyncBegin(true);
		Sync(ref userSerial);
		SyncEnd(true);
	}
}
	
public class rs_invite_friend_serial : XProtocol
{
	public long userSerial;

	public rs_invite_friend_serial() { m_Protocol = -9199; }
	public override void	Sync()
	{
		SyncBegin(true);
		Sync(ref userSerial);
		SyncEnd(true);
	}
}
	
/// <summary>
/// Syncs the serial before the nickname. rs_invite_friend_nickname uses the reverse order for the
/// same two kinds of value.
/// </summary>
public class rs_friend_invited : XProtocol
{
	public long userSerial;
	public string nickname;

	public rs_friend_invited() { m_Protocol = -9198; }
	public override void	Sync()
	{
		SyncBegin(true);
		Sync(ref userSerial);
		Sync(ref nickname);
		SyncEnd(true);
	}
}
	
public class rq_remove_friend : XProtocol
{
	public long userSerial;

	public rq_remove_friend() { m_Protocol = -9196; }
	public override void	Sync()
	{
		SyncBegin(true);
		Sync(ref userSerial);
		SyncEnd(true);
	}
}
	
public class rs_remove_friend : XProtocol
{
	public long userSerial;

	public rs_remove_friend() { m_Protocol = -9195; }
	public override void	Sync()
	{
		SyncBegin(true);
		Sync(ref userSerial);
		SyncEnd(true);
	}
}
	
/// <summary>
/// Identifies the target by nickname only, where rq_invite_friend_serial uses a long serial.
/// </summary>
public class rq_invite_friend_nickname : XProtocol
{
	public string nickname;

	public rq_invite_friend_nickname() { m_Protocol = -9194; }
	public override void	Sync()
	{
		SyncBegin(true);
		Sync(ref nickname);
		SyncEnd(true);
	}
}
	
public class rs_invite_friend_nickname : XProtocol
{
	public string nickname;
	public long userSerial;

	public rs_invite_friend_nickname() { m_Protocol = -9193; }
	public override void	Sync()
	{
		SyncBegin(true);
		// nickname is synced before userSerial here, the opposite of rs_friend_invited, so the two
		// layouts are not interchangeable.
		Sync(ref nickname);
		Sync(ref userSerial);
		SyncEnd(true);
	}
}
	
/// <summary>
/// An empty request. Its response, rs_dashboard_info, has the next id, -9191.
/// </summary>
public class rq_dashboard_info : XProtocol
{
	public rq_dashboard_info() { m_Protocol = -9192; }
	public override void	Sync()
	{
		SyncBegin(true);
		SyncEnd(true);
	}
}
	
public class rs_dashboard_info : XProtocol
{
	/// <summary>
	/// Two counts, synced in declaration order. rs_post_count carries a separate count in its own
	/// message.
	/// </summary>
	public int waitingFriendCount;
	public int mailCount;

	public rs_dashboard_info() { m_Protocol = -9191; }
	public override void	Sync()
	{
		SyncBegin(true);
		Sync(ref waitingFriendCount);
		Sync(ref mailCount);
		SyncEnd(true);
	}
}
	
public class rq_post_count : XProtocol
{
	public rq_post_count() { m_Protocol = -9187; }
	public override void	Sync()
	{
		SyncBegin(true);
		SyncEnd(true);
	}
}
	
public class rs_post_count : XProtocol
{
	public int postCount;

	public rs_post_count() { m_Protocol = -9186; }
	public override void	Sync()
	{
		SyncBegin(true);
		Sync(ref postCount);
		SyncEnd(true);
	}
}
	
/// <summary>
/// The request has no page field, while each rs_post_list response carries its own pageIndex.
/// </summary>
public class rq_post_list : XProtocol
{
	public rq_post_list() { m_Protocol = -9185; }
	public override void	Sync()
	{
		SyncBegin(true);
		SyncEnd(true);
	}
}
	
/// <summary>
/// Holds one page of posts as pageIndex plus fifteen lists. The from-prefixed lists describe the
/// sender of each post, and remainTime is a long like postSerial and fromSerial.
/// </summary>
public class rs_post_list : XProtocol
{
	public int pageIndex;
	public List<long> postSerial;
	public List<long> fromSerial;
	public List<string> fromNickName;
	public List<string> fromProfile;
	public List<string> message;
	public List<int> grade;
	public List<int> lv;
	/// <summary>
	/// sendType, postType, itemIndex and the two item parameters are plain ints. The meaning of
	/// their values is not defined in this file.
	/// </summary>
	public List<int> sendType;
	public List<int> postType;
	public List<int> itemIndex;
	public List<int> itemParam1;
	public List<int> itemParam2;
	public List<long> remainTime;
	public List<int> fromProfileBorder;
	public List<int> fromAvatar;

	public rs_post_list() { m_Protocol = -9184; }
	public override void	Sync()
	{
		SyncBegin(true);
		Sync(ref pageIndex);
		Sync(ref postSerial);
		Sync(ref fromSerial);
		Sync(ref fromNickName);
		Sync(ref fromProfile);
		Sync(ref message);
		Sync(ref grade);
		Sync(ref lv);
		Sync(ref sendType);
		Sync(ref postType);
		Sync(ref itemIndex);
		Sync(ref itemParam1);
		Sync(ref itemParam2);
		Sync(ref remainTime);
		Sync(ref fromProfileBorder);
		Sync(ref fromAvatar);
		SyncEnd(true);
	}
}
	
/// <summary>
/// Has no fields; the id -9183 alone distinguishes it from rs_post_list at -9184.
/// </summary>
public class rs_post_list_end : XProtocol
{
	public rs_post_list_end() { m_Protocol = -9183; }
	public override void	Sync()
	{
		SyncBegin(true);
		SyncEnd(true);
	}
}
	
public class rq_read_post : XProtocol
{
	/// <summary>
	/// A single serial. rq_read_post_list sends many serials in one message instead.
	/// </summary>
	public long postSerial;

	public rq_read_post() { m_Protocol = -9182; }
	public override void	Sync()
	{
		SyncBegin(true);
		Sync(ref postSerial);
		SyncEnd(true);
	}
}
	
public class rs_read_post : XProtocol
{
	/// <summary>
	/// Echoes the serial first, then postType, itemIndex, itemParam1 and itemParam2 in the same
	/// relative order used by rs_post_list.
	/// </summary>
	public long postSerial;
	public int postType;
	public int itemIndex;
	public int itemParam1;
	public int itemParam2;

	public rs_read_post() { m_Protocol = -9181; }
	public override void	Sync()
	{
		SyncBegin(true);
		Sync(ref postSerial);
		Sync(ref postType);
		Sync(ref itemIndex);
		Sync(ref itemParam1);
		Sync(ref itemParam2);
		SyncEnd(true);
	}
}
	
public class rq_read_post_list : XProtocol
{
	/// <summary>
	/// The batch form of rq_read_post. Its response, rs_read_post_list, has id -9177, one above
	/// this class's -9178.
	/// </summary>
	public List<long> postSerial;

	public rq_read_post_list() { m_Protocol = -9178; }
	public override void	Sync()
	{
		SyncBegin(true);
		Sync(ref postSerial);
		SyncEnd(true);
	}
}
	
public class rs_read_post_list : XProtocol
{
	/// <summary>
	/// result is a list synced before postSerial, so each post carries its own result. The
	/// single-post response rs_read_post has no result field at all.
	/// </summary>
	public List<int> result;
	public List<long> postSerial;
	public List<int> postType;
	public List<int> itemIndex;
	public List<int> itemParam1;
	public List<int> itemParam2;

	public rs_read_post_list() { m_Protocol = -9177; }
	public override void	Sync()
	{
		SyncBegin(true);
		Sync(ref result);
		Sync(ref postSerial);
		Sync(ref postType);
		Sync(ref itemIndex);
		Sync(ref itemParam1);
		Sync(ref itemParam2);
		SyncEnd(true);
	}
}
	
public class rs_new_post : XProtocol
{
	/// <summary>
	/// A lone int, the same kind of value as the sendType entries in rs_post_list.
	/// </summary>
	public int sendType;

	public rs_new_post() { m_Protocol = -9176; }
	public override void	Sync()
	{
		SyncBegin(true);
		Sync(ref sendType);
		SyncEnd(true);
	}
}
	
public class rq_send_chat : XProtocol
{
	public enum chat_type { club = 4 }

	/// <summary>
	/// Only the message text is synced; the nested enum adds no field.
	/// </summary>
	public string message;

	public rq_send_chat() { m_Protocol = -9172; }
	public override void	Sync()
	{
		SyncBegin(true);
		Sync(ref message);
		SyncEnd(true);
	}
}
	
public class rs_send_chat : XProtocol
{
	/// <summary>
	/// SHOP_GACHA is 8 and SPECIAL_GACHA is 9. chatType below is an int, so a comparison needs a
	/// cast, for example chatType == (int)ChatType.SHOP_GACHA, which tests for 8.
	/// </summary>
	public enum ChatType { SHOP_GACHA = 8, SPECIAL_GACHA = 9 }

	public int chatType;
	public int chatIndex;
	/// <summary>
	/// intArgs and strArgs are independent lists whose lengths are not tied to each other.
	/// </summary>
	public List<int> intArgs;
	public List<string> strArgs;
	public long chatSerial;

	public rs_send_chat() { m_Protocol = -9171; }
	public override void	Sync()
	{
		SyncBegin(true);
		Sync(ref chatType);
		Sync(ref chatIndex);
		Sync(ref intArgs);
		Sync(ref strArgs);
		// chatSerial is synced last. rq_broadcast syncs the same four leading fields in the same
		// order but has no chatSerial.
		Sync(ref chatSerial);
		SyncEnd(true);
	}
}
	
public class rq_check_nickname : XProtocol
{
	public string nickName;

	public rq_check_nickname() { m_Protocol = -9170; }
	public override void	Sync()
	{
		SyncBegin(true);
		Sync(ref nickName);
		SyncEnd(true);
	}
}
	
public class rs_check_nickname : XProtocol
{
	/// <summary>
	/// A bare int result. No enum for its values is declared in this class.
	/// </summary>
	public int result;

	public rs_check_nickname() { m_Protocol = -9169; }
	public override void	Sync()
	{
		SyncBegin(true);
		Sync(ref result);
		SyncEnd(true);
	}
}
	
public class rq_create_nickname : XProtocol
{
	public string nickName;

	public rq_create_nickname() { m_Protocol = -9168; }
	public override void	Sync()
	{
		SyncBegin(true);
		Sync(ref nickName);
		SyncEnd(true);
	}
}
	
public class rs_create_nickname : XProtocol
{
	/// <summary>
	/// RS_NewAccount is set to 1 and each later member counts up from it: RS_ExistAccount 2,
	/// RS_ValidNickname 3, RS_DuplicatedNickname 4, RS_QueryError 5. No member equals 0, so an int
	/// result left at 0 matches none of them.
	/// </summary>
	public enum Result { RS_NewAccount = 1, RS_ExistAccount, RS_ValidNickname, RS_DuplicatedNickname, RS_QueryError }

	/// <summary>
	/// Stored as int rather than Result. Compare with a cast, such as result ==
	/// (int)Result.RS_DuplicatedNickname, which tests for 4.
	/// </summary>
	public int result;
	public string nickName;

	public rs_create_nickname() { m_Protocol = -9167; }
	public override void	Sync()
	{
		SyncBegin(true);
		Sync(ref result);
		Sync(ref nickName);
		SyncEnd(true);
	}
}
	
public class rq_set_location : XProtocol
{
	public int location;

	public rq_set_location() { m_Protocol = -9166; }
	public override void	Sync()
	{
		SyncBegin(true);
		Sync(ref location);
		SyncEnd(true);
	}
}
	
public class rs_set_location : XProtocol
{
	/// <summary>
	/// result is synced before the echoed location.
	/// </summary>
	public int result;
	public int location;

	public rs_set_location() { m_Protocol = -9165; }
	public override void	Sync()
	{
		SyncBegin(true);
		Sync(ref result);
		Sync(ref location);
		SyncEnd(true);
	}
}
	
public class rq_kakao_friend_list : XProtocol
{
	public int pageIndex;
	/// <summary>
	/// A single string, not a list, unlike the kakaoID list of longs in the response. Its internal
	/// format is not defined here.
	/// </summary>
	public string userIDList;

	public rq_kakao_friend_list() { m_Protocol = -9158; }
	public override void	Sync()
	{
		SyncBegin(true);
		Sync(ref pageIndex);
		Sync(ref userIDList);
		SyncEnd(true);
	}
}
	
/// <summary>
/// Carries one int, noUpdate. Despite the rq_ prefix, its id -9157 sits directly after
/// rq_kakao_friend_list at -9158.
/// </summary>
public class rq_kakao_friend_list_end : XProtocol
{
	public int noUpdate;

	public rq_kakao_friend_list_end() { m_Protocol = -9157; }
	public override void	Sync()
	{
		SyncBegin(true);
		Sync(ref noUpdate);
		SyncEnd(true);
	}
}
	
/// <summary>
/// Holds pageIndex plus ten lists. It matches rs_friend_list up to lastBattleTime, with kakaoID
/// inserted after userSerial, and it ends with elapsePresentTime instead of profileBorder and
/// avatar.
/// </summary>
public class rs_kakao_friend_list : XProtocol
{
	public int pageIndex;
	public List<long> userSerial;
	public List<long> kakaoID;
	public List<string> nickName;
	public List<string> profile;
	public List<int> location;
	public List<int> grade;
	public List<int> lv;
	public List<long> score;
	public List<long> lastBattleTime;
	public List<long> elapsePresentTime;

	public rs_kakao_friend_list() { m_Protocol = -9156; }
	public override void	Sync()
	{
		SyncBegin(true);
		Sync(ref pageIndex);
		Sync(ref userSerial);
		Sync(ref kakaoID);
		Sync(ref nickName);
		Sync(ref profile);
		Sync(ref location);
		Sync(ref grade);
		Sync(ref lv);
		Sync(ref score);
		Sync(ref lastBattleTime);
		Sync(ref elapsePresentTime);
		SyncEnd(true);
	}
}
	
/// <summary>
/// Has no fields, unlike rs_facebook_friend_list_end, which carries five ints.
/// </summary>
public class rs_kakao_friend_list_end : XProtocol
{
	public rs_kakao_friend_list_end() { m_Protocol = -9155; }
	public override void	Sync()
	{
		SyncBegin(true);
		SyncEnd(true);
	}
}
	
public class rq_check_attendance : XProtocol
{
	public rq_check_attendance() { m_Protocol = -9143; }
	public override void	Sync()
	{
		SyncBegin(true);
		SyncEnd(true);
	}
}
	
public class rs_check_attendance : XProtocol
{
	/// <summary>
	/// month is a single int synced before five lists. beginDate and endDate are longs, and the
	/// other three lists are ints.
	/// </summary>
	public int month;
	public List<int> type;
	public List<int> count;
	public List<int> received;
	public List<long> beginDate;
	public List<long> endDate;

	public rs_check_attendance() { m_Protocol = -9142; }
	public override void	Sync()
	{
		SyncBegin(true);
		Sync(ref month);
		Sync(ref type);
		Sync(ref count);
		Sync(ref received);
		Sync(ref beginDate);
		Sync(ref endDate);
		SyncEnd(true);
	}
}
	
public class rq_register_attendance : XProtocol
{
	public int type;

	public rq_register_attendance() { m_Protocol = -9141; }
	public override void	Sync()
	{
		SyncBegin(true);
		Sync(ref type);
		SyncEnd(true);
	}
}
	
public class rs_register_attendance : XProtocol
{
	/// <summary>
	/// result comes first, then type, month and count, echoing the fields rs_check_attendance keeps
	/// as lists.
	/// </summary>
	public int result;
	public int type;
	public int month;
	public int count;

	public rs_register_attendance() { m_Protocol = -9140; }
	public override void	Sync()
	{
		SyncBegin(true);
		Sync(ref result);
		Sync(ref type);
		Sync(ref month);
		Sync(ref count);
		SyncEnd(true);
	}
}
	
/// <summary>
/// An empty request. No class here uses the id -9138.
/// </summary>
public class rq_additional_attendance : XProtocol
{
	public rq_additional_attendance() { m_Protocol = -9139; }
	public override void	Sync()
	{
		SyncBegin(true);
		SyncEnd(true);
	}
}
	
/// <summary>
/// Its fields and their order match the first four fields of rs_send_chat, but it has no
/// chatSerial.
/// </summary>
public class rq_broadcast : XProtocol
{
	public int chatType;
	public int chatIndex;
	public List<int> intArgs;
	public List<string> strArgs;

	public rq_broadcast() { m_Protocol = -9134; }
	public override void	Sync()
	{
		SyncBegin(true);
		Sync(ref chatType);
		Sync(ref chatIndex);
		Sync(ref intArgs);
		Sync(ref strArgs);
		SyncEnd(true);
	}
}
	
public class rq_invite_kakao_friend : XProtocol
{
	/// <summary>
	/// The target is a single long id, synced alone.
	/// </summary>
	public long invitedFriendKakaoID;

	public rq_invite_kakao_friend() { m_Protocol = -9127; }
	public override void	Sync()
	{
		SyncBegin(true);
		Sync(ref invitedFriendKakaoID);
		SyncEnd(true);
	}
}
	
public class rs_invite_kakao_friend : XProtocol
{
	/// <summary>
	/// A bare int result. rs_invite_facebook_friend also returns an updated count.
	/// </summary>
	public int result;

	public rs_invite_kakao_friend() { m_Protocol = -9126; }
	public override void	Sync()
	{
		SyncBegin(true);
		Sync(ref result);
		SyncEnd(true);
	}
}
	
public class rq_cue_change : XProtocol
{
	/// <summary>
	/// The request names a cue only by its long serial.
	/// </summary>
	public long cueSerial;

	public rq_cue_change() { m_Protocol = -9125; }
	public override void	Sync()
	{
		SyncBegin(true);
		Sync(ref cueSerial);
		SyncEnd(true);
	}
}
	
public class rs_cue_change : XProtocol
{
	/// <summary>
	/// Leads with userSerial, then the cue's serial, index, grade and level as ints, and ends with
	/// cueAdvStat as a list.
	/// </summary>
	public long userSerial;
	public long cueSerial;
	public int cueIndex;
	public int cueGrade;
	public int cueLevel;
	public List<int> cueAdvStat;

	public rs_cue_change() { m_Protocol = -9124; }
	public override void	Sync()
	{
		SyncBegin(true);
		Sync(ref userSerial);
		Sync(ref cueSerial);
		Sync(ref cueIndex);
		Sync(ref cueGrade);
		Sync(ref cueLevel);
		Sync(ref cueAdvStat);
		SyncEnd(true);
	}
}
	
public class rq_user_info_old : XProtocol
{
	public long userSerial;

	public rq_user_info_old() { m_Protocol = -9123; }
	public override void	Sync()
	{
		SyncBegin(true);
		Sync(ref userSerial);
		SyncEnd(true);
	}
}
	
/// <summary>
/// Nineteen fields. rs_user_info repeats them in the same order and adds three more at the end.
/// </summary>
public class rs_user_info_old : XProtocol
{
	public long userSerial;
	public int grade;
	public int lv;
	public string profile;
	public string nickname;
	public int location;
	/// <summary>
	/// winCnt and playCnt are lists, while myWinCount and myLoseCount further down are single ints.
	/// </summary>
	public List<int> winCnt;
	public List<int> playCnt;
	public long wonPrize;
	public int consWinCnt;
	public int inPocketCnt;
	public int successCushion;
	public int equippedCueIndex;
	public int equippedCueGrade;
	public int equippedCueLv;
	public List<int> cueAdvStat;
	public int myWinCount;
	public int myLoseCount;
	public int totalRank;

	public rs_user_info_old() { m_Protocol = -9122; }
	public override void	Sync()
	{
		SyncBegin(true);
		Sync(ref userSerial);
		Sync(ref grade);
		Sync(ref lv);
		Sync(ref profile);
		Sync(ref nickname);
		Sync(ref location);
		Sync(ref winCnt);
		Sync(ref playCnt);
		Sync(ref wonPrize);
		Sync(ref consWinCnt);
		Sync(ref inPocketCnt);
		Sync(ref successCushion);
		Sync(ref equippedCueIndex);
		Sync(ref equippedCueGrade);
		Sync(ref equippedCueLv);
		Sync(ref cueAdvStat);
		Sync(ref myWinCount);
		Sync(ref myLoseCount);
		Sync(ref totalRank);
		SyncEnd(true);
	}
}
	
public class rq_my_league_status : XProtocol
{
	public rq_my_league_status() { m_Protocol = -9121; }
	public override void	Sync()
	{
		SyncBegin(true);
		SyncEnd(true);
	}
}
	
public class rs_my_league_status : XProtocol
{
	/// <summary>
	/// Five ints synced in declaration order; the two tournament win counts are separate fields
	/// rather than a list.
	/// </summary>
	public int grade;
	public int rank;
	public int rankRate;
	public int leagueTournWinCnt1;
	public int leagueTournWinCnt2;

	public rs_my_league_status() { m_Protocol = -9120; }
	public override void	Sync()
	{
		SyncBegin(true);
		Sync(ref grade);
		Sync(ref rank);
		Sync(ref rankRate);
		Sync(ref leagueTournWinCnt1);
		Sync(ref leagueTournWinCnt2);
		SyncEnd(true);
	}
}
	
public class rq_confirm_daily_rank_reward : XProtocol
{
	public rq_confirm_daily_rank_reward() { m_Protocol = -9119; }
	public override void	Sync()
	{
		SyncBegin(true);
		SyncEnd(true);
	}
}
	
public class rs_confirm_daily_rank_reward : XProtocol
{
	/// <summary>
	/// Carries both oldRank and rank, along with result, grade and amount, all as ints.
	/// </summary>
	public int result;
	public int grade;
	public int oldRank;
	public int rank;
	public int amount;

	public rs_confirm_daily_rank_reward() { m_Protocol = -9118; }
	public override void	Sync()
	{
		SyncBegin(true);
		Sync(ref result);
		Sync(ref grade);
		Sync(ref oldRank);
		Sync(ref rank);
		Sync(ref amount);
		SyncEnd(true);
	}
}
	
public class rq_billiard_table_change : XProtocol
{
	/// <summary>
	/// The request sends a long serial, but the response returns an int index. The two are
	/// different kinds of value, not an echo.
	/// </summary>
	public long billiardTableSerial;

	public rq_billiard_table_change() { m_Protocol = -9117; }
	public override void	Sync()
	{
		SyncBegin(true);
		Sync(ref billiardTableSerial);
		SyncEnd(true);
	}
}
	
public class rs_billiard_table_change : XProtocol
{
	public int billiardTableIndex;

	public rs_billiard_table_change() { m_Protocol = -9116; }
	public override void	Sync()
	{
		SyncBegin(true);
		Sync(ref billiardTableIndex);
		SyncEnd(true);
	}
}
	
public class rq_facebook_friend_list : XProtocol
{
	public int pageIndex;
	/// <summary>
	/// Same shape as rq_kakao_friend_list: a pageIndex and a single string of ids.
	/// </summary>
	public string userIDList;

	public rq_facebook_friend_list() { m_Protocol = -9115; }
	public override void	Sync()
	{
		SyncBegin(true);
		Sync(ref pageIndex);
		Sync(ref userIDList);
		SyncEnd(true);
	}
}
	
public class rq_facebook_friend_list_end : XProtocol
{
	/// <summary>
	/// Carries one int noUpdate, like rq_kakao_friend_list_end, with id -9114 right after -9115.
	/// </summary>
	public int noUpdate;

	public rq_facebook_friend_list_end() { m_Protocol = -9114; }
	public override void	Sync()
	{
		SyncBegin(true);
		Sync(ref noUpdate);
		SyncEnd(true);
	}
}
	
/// <summary>
/// pageIndex plus twelve lists. It has the kakao list's layout with facebookID in place of kakaoID,
/// plus profileBorder and avatar appended after elapsePresentTime.
/// </summary>
public class rs_facebook_friend_list : XProtocol
{
	public int pageIndex;
	public List<long> userSerial;
	public List<long> facebookID;
	public List<string> nickName;
	public List<string> profile;
	public List<int> location;
	public List<int> grade;
	public List<int> lv;
	public List<long> score;
	public List<long> lastBattleTime;
	public List<long> elapsePresentTime;
	public List<int> profileBorder;
	public List<int> avatar;

	public rs_facebook_friend_list() { m_Protocol = -9113; }
	public override void	Sync()
	{
		SyncBegin(true);
		Sync(ref pageIndex);
		Sync(ref userSerial);
		Sync(ref facebookID);
		Sync(ref nickName);
		Sync(ref profile);
		Sync(ref location);
		Sync(ref grade);
		Sync(ref lv);
		Sync(ref score);
		Sync(ref lastBattleTime);
		Sync(ref elapsePresentTime);
		Sync(ref profileBorder);
		Sync(ref avatar);
		SyncEnd(true);
	}
}
	
public class rs_facebook_friend_list_end : XProtocol
{
	/// <summary>
	/// Five ints. inviteFacebookFriendCount shares its name with the count returned by
	/// rs_invite_facebook_friend.
	/// </summary>
	public int inviteFacebookFriendCount;
	public int presentFacebookFriendCount;
	public int presentRewardType;
	public int presentRewardValue;
	public int maxDailyPresentCount;

	public rs_facebook_friend_list_end() { m_Protocol = -9112; }
	public override void	Sync()
	{
		SyncBegin(true);
		Sync(ref inviteFacebookFriendCount);
		Sync(ref presentFacebookFriendCount);
		Sync(ref presentRewardType);
		Sync(ref presentRewardValue);
		Sync(ref maxDailyPresentCount);
		SyncEnd(true);
	}
}
	
public class rq_invite_facebook_friend : XProtocol
{
	/// <summary>
	/// A single long id, synced alone.
	/// </summary>
	public long invitedFriendFacebookID;

	public rq_invite_facebook_friend() { m_Protocol = -9111; }
	public override void	Sync()
	{
		SyncBegin(true);
		Sync(ref invitedFriendFacebookID);
		SyncEnd(true);
	}
}
	
public class rs_invite_facebook_friend : XProtocol
{
	/// <summary>
	/// result precedes the count, so a reader must take both in that order.
	/// </summary>
	public int result;
	public int inviteFacebookFriendCount;

	public rs_invite_facebook_friend() { m_Protocol = -9110; }
	public override void	Sync()
	{
		SyncBegin(true);
		Sync(ref result);
		Sync(ref inviteFacebookFriendCount);
		SyncEnd(true);
	}
}
	
public class rq_guild_chat_list : XProtocol
{
	/// <summary>
	/// A single chatSerial is sent, while the response returns one chatSerial per entry in a list.
	/// </summary>
	public long chatSerial;

	public rq_guild_chat_list() { m_Protocol = -9109; }
	public override void	Sync()
	{
		SyncBegin(true);
		Sync(ref chatSerial);
		SyncEnd(true);
	}
}
	
/// <summary>
/// pageIndex plus eight lists. The level list is named level here, where the friend lists use lv.
/// </summary>
public class rs_guild_chat_list : XProtocol
{
	public int pageIndex;
	public List<long> chatSerial;
	public List<string> nickname;
	public List<string> profile;
	public List<string> message;
	public List<int> level;
	public List<long> elapseTime;
	public List<int> profileBorder;
	public List<int> avatar;

	public rs_guild_chat_list() { m_Protocol = -9108; }
	public override void	Sync()
	{
		SyncBegin(true);
		Sync(ref pageIndex);
		Sync(ref chatSerial);
		Sync(ref nickname);
		Sync(ref profile);
		Sync(ref message);
		Sync(ref level);
		Sync(ref elapseTime);
		Sync(ref profileBorder);
		Sync(ref avatar);
		SyncEnd(true);
	}
}
	
public class rs_guild_chat_list_end : XProtocol
{
	/// <summary>
	/// The members take the implicit values OK 0, fail 1 and no_Guild 2. Unlike
	/// rs_create_nickname.Result, here 0 is a defined value.
	/// </summary>
	public enum result_flag { OK, fail, no_Guild }

	public int result;

	public rs_guild_chat_list_end() { m_Protocol = -9107; }
	public override void	Sync()
	{
		SyncBegin(true);
		Sync(ref result);
		SyncEnd(true);
	}
}
	
public class rq_user_info : XProtocol
{
	public long userSerial;

	public rq_user_info() { m_Protocol = -9106; }
	public override void	Sync()
	{
		SyncBegin(true);
		Sync(ref userSerial);
		SyncEnd(true);
	}
}
	
/// <summary>
/// Repeats all nineteen fields of rs_user_info_old in the same order, then appends guildSerial,
/// profileBorder and avatar.
/// </summary>
public class rs_user_info : XProtocol
{
	public long userSerial;
	public int grade;
	public int lv;
	public string profile;
	public string nickname;
	public int location;
	public List<int> winCnt;
	public List<int> playCnt;
	public long wonPrize;
	public int consWinCnt;
	public int inPocketCnt;
	public int successCushion;
	public int equippedCueIndex;
	public int equippedCueGrade;
	public int equippedCueLv;
	public List<int> cueAdvStat;
	public int myWinCount;
	public int myLoseCount;
	public int totalRank;
	/// <summary>
	/// guildSerial is an int, while userSerial and the other serials here are longs.
	/// </summary>
	public int guildSerial;
	public int profileBorder;
	public int avatar;

	public rs_user_info() { m_Protocol = -9105; }
	public override void	Sync()
	{
		SyncBegin(true);
		Sync(ref userSerial);
		Sync(ref grade);
		Sync(ref lv);
		Sync(ref profile);
		Sync(ref nickname);
		Sync(ref location);
		Sync(ref winCnt);
		Sync(ref playCnt);
		Sync(ref wonPrize);
		Sync(ref consWinCnt);
		Sync(ref inPocketCnt);
		Sync(ref successCushion);
		Sync(ref equippedCueIndex);
		Sync(ref equippedCueGrade);
		Sync(ref equippedCueLv);
		Sync(ref cueAdvStat);
		Sync(ref myWinCount);
		Sync(ref myLoseCount);
		Sync(ref totalRank);
		Sync(ref guildSerial);
		Sync(ref profileBorder);
		Sync(ref avatar);
		SyncEnd(true);
	}
}
	
public class rq_gem_pass_info : XProtocol
{
	public rq_gem_pass_info() { m_Protocol = -9104; }
	public override void	Sync()
	{
		SyncBegin(true);
		SyncEnd(true);
	}
}
	
public class rs_gem_pass_info : XProtocol
{
	/// <summary>
	/// A single int count of days.
	/// </summary>
	public int leftDay;

	public rs_gem_pass_info() { m_Protocol = -9103; }
	public override void	Sync()
	{
		SyncBegin(true);
		Sync(ref leftDay);
		SyncEnd(true);
	}
}
	
public class rq_inapp_purchase_info : XProtocol
{
	public rq_inapp_purchase_info() { m_Protocol = -9102; }
	public override void	Sync()
	{
		SyncBegin(true);
		SyncEnd(true);
	}
}
	
public class rs_inapp_purchase_info : XProtocol
{
	/// <summary>
	/// result and purchaseUser are ints; lastPurchaseDate is a long.
	/// </summary>
	public int result;
	public int purchaseUser;
	public long lastPurchaseDate;

	public rs_inapp_purchase_info() { m_Protocol = -9101; }
	public override void	Sync()
	{
		SyncBegin(true);
		Sync(ref result);
		Sync(ref purchaseUser);
		Sync(ref lastPurchaseDate);
		SyncEnd(true);
	}
}
	
public class rq_rb_mystatus : XProtocol
{
	public rq_rb_mystatus() { m_Protocol = -8959; }
	public override void	Sync()
	{
		SyncBegin(true);
		SyncEnd(true);
	}
}
	
/// <summary>
/// Uses ints for round, snapshot, rank, total and score. The three play counts are shorts, so each
/// holds at most 32767.
/// </summary>
public class rs_rb_mystatus : XProtocol
{
	public int roundid;
	public int snapshotid;
	public int rank;
	public int totalcount;
	public short playcount;
	public short wincount;
	public short contwincount;
	public int score;

	public rs_rb_mystatus() { m_Protocol = -8958; }
	public override void	Sync()
	{
		SyncBegin(true);
		Sync(ref roundid);
		Sync(ref snapshotid);
		Sync(ref rank);
		Sync(ref totalcount);
		Sync(ref playcount);
		Sync(ref wincount);
		Sync(ref contwincount);
		Sync(ref score);
		SyncEnd(true);
	}
}
	
public class rq_rb_ranklist : XProtocol
{
	public int rankType;
	public int start;
	/// <summary>
	/// count is an sbyte, so only values from -128 to 127 fit. In unchecked code, (sbyte)200
	/// becomes -56.
	/// </summary>
	public sbyte count;
	public rq_rb_ranklist() { m_Protocol = -8957; }
	public override void	Sync()
	{
		SyncBegin(true);
		Sync(ref rankType);
		Sync(ref start);
		Sync(ref count);
		SyncEnd(true);
	}
}
	
/// <summary>
/// Its id -8954 is three above the request's -8957, not one. start and rankType are repeated ahead
/// of the ten lists.
/// </summary>
public class rs_rb_ranklist : XProtocol
{
	public int rankType;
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

	public rs_rb_ranklist() { m_Protocol = -8954; }
	public override void	Sync()
	{
		SyncBegin(true);
		Sync(ref rankType);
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
	
public class rq_send_teasemsg : XProtocol
{
	/// <summary>
	/// Syncs two longs, then the int msgid, then the message string, in that order.
	/// </summary>
	public long battleID;
	public long receiver;
	public int msgid;
	public string message;
	public rq_send_teasemsg() { m_Protocol = -8950; }
	public override void	Sync()
	{
		SyncBegin(true);
		Sync(ref battleID);
		Sync(ref receiver);
		Sync(ref msgid);
		Sync(ref message);
		SyncEnd(true);
	}
}
	
public class rs_send_teasemsg : XProtocol
{
	/// <summary>
	/// An sbyte result, a narrower type than the int results used elsewhere.
	/// </summary>
	public sbyte result;
	public rs_send_teasemsg() { m_Protocol = -8949; }
	public override void	Sync()
	{
		SyncBegin(true);
		Sync(ref result);
		SyncEnd(true);
	}
}
public class rq_rb_weekresult : XProtocol
{
	public int rankType;

	public rq_rb_weekresult() { m_Protocol = -8948; }
	public override void	Sync()
	{
		SyncBegin(true);
		Sync(ref rankType);
		SyncEnd(true);
	}
}
	
/// <summary>
/// The per-rank lists run grade, lv, location. rs_rb_ranklist uses location, grade, level, so code
/// shared between the two must not rely on the same order.
/// </summary>
public class rs_rb_weekresult : XProtocol
{
	public int rankType;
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

	public rs_rb_weekresult() { m_Protocol = -8947; }
	public override void	Sync()
	{
		SyncBegin(true);
		Sync(ref rankType);
		Sync(ref userSerial);
		Sync(ref nickname);
		Sync(ref profile);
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
public class rq_rb_confirm_weekresult : XProtocol
{
	public rq_rb_confirm_weekresult() { m_Protocol = -8946; }
	public override void	Sync()
	{
		SyncBegin(true);
		SyncEnd(true);
	}
}
	
public class rs_rb_confirm_weekresult : XProtocol
{
	/// <summary>
	/// An sbyte result followed by four int lists. Each reward is split across rewardGroup,
	/// rewardInfo, rewardType and rewardValue, with no count tying their lengths together.
	/// </summary>
	public sbyte result;
	public List<int> rewardGroup;
	public List<int> rewardInfo;
	public List<int> rewardType;
	public List<int> rewardValue;

	public rs_rb_confirm_weekresult() { m_Protocol = -8945; }
	public override void	Sync()
	{
		SyncBegin(true);
		Sync(ref result);
		Sync(ref rewardGroup);
		Sync(ref rewardInfo);
		Sync(ref rewardType);
		Sync(ref rewardValue);
		SyncEnd(true);
	}
}
