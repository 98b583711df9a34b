/*
 * Declares the messages of a head-to-head billiards match, each an XProtocol subclass:
 * registration and invitation, matching and readiness, per-shot cue and ball updates, turn and
 * result notices, rejoining after a disconnect, and group and tournament status. Each constructor
 * sets m_Protocol, and each Sync places the fields, in declaration order, between SyncBegin(true)
 * and SyncEnd(true). Wherever a request has a response class, the response id is one above the
 * request id, such as -6655 and -6654 for registration. Many responses repeat the request's fields
 * with a long userSerial added in front. Vector3 comes from UnityEngine and goes through Sync as a
 * single value.
 */
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Has no request class. Its id -8574 sits in the same negative range as the club messages rather
/// than near the other ids in this file.
/// </summary>
public class rs_champ_match_info : XProtocol
{
    public int gameRule;
    public int targetScore;

    public rs_champ_match_info() { m_Protocol = -8574; }

    public override void Sync() {
        SyncBegin(true);
        Sync(ref gameRule);
        Sync(ref targetScore);
        SyncEnd(true);
    }
}



public class rq_pvp_register : XProtocol
{
	public int battleStage;// 필리핀시합은 0-싱글, 1-복식

	public rq_pvp_register() { m_Protocol = -6655; }

	public override void Sync() {
		SyncBegin(true);
		Sync (ref battleStage);
		SyncEnd(true);
	}
}

public class rs_pvp_register : XProtocol
{
	public int result;//1-성공, 2-당빗머니 부족, 3-tp부족, 4-시합진행중, 5-대결신청서시간이 꽉찼다.

	public rs_pvp_register() { m_Protocol = -6654; }

	public override void Sync() {
		SyncBegin(true);
		Sync (ref result);
		SyncEnd(true);
	}
}

/// <summary>
/// Carries no fields, so receiving this id is itself the whole message. rs_pvp_ready, rs_pvp_start,
/// rs_pvp_closed and rs_pvp_unregister are built the same way.
/// </summary>
public class rs_pvp_matched : XProtocol
{
	public rs_pvp_matched() { m_Protocol = -6653; }

	public override void Sync() {
		SyncBegin(true);
		SyncEnd(true);
	}
}

/// <summary>
/// Describes one user together with their cue setup, table choice and running win counts.
/// cueAdvStat is a list, so the number of entries is set by whoever fills the message rather than
/// by this class.
/// </summary>
public class rs_pvp_match_info : XProtocol
{
	public int stageIndex;//스테지순차번호
	public int initValue;//초기화문자렬
	public long userSerial;
	public string nickname;
    public string profile;
    public int grade;//급
	public int lv;//나이
	public int location;
	public long coin;//소유금액
	public int cueIndex;
    public int cueGrade;
	public int cueLevel;
	public List<int> cueAdvStat;//눈장보정치(2, 3, 4)
	public int billiardTableIndex;
	public int myWinCount;//제일 마지막시합을 시작했을때의 자기승리수
	public int otherWinCount;//제일 마지막시합을 시작했을때의 상대승리수

    public rs_pvp_match_info() { m_Protocol = -6652; }

	public override void Sync() {
		SyncBegin(true);
		Sync (ref stageIndex);
		Sync (ref initValue);
		Sync (ref userSerial);
		Sync (ref nickname);
        Sync (ref profile);
        Sync (ref grade);
		Sync (ref lv);
		Sync (ref location);
		Sync (ref coin);
		Sync (ref cueIndex);
        Sync (ref cueGrade);
		Sync (ref cueLevel);
		Sync (ref cueAdvStat);
		Sync (ref billiardTableIndex);
		Sync (ref myWinCount);
		Sync (ref otherWinCount);
		SyncEnd (true);
	}
}

/// <summary>
/// Empty request answered by the equally empty rs_pvp_ready. The exchange consists only of the two
/// ids, and rq_pvp_start with rs_pvp_start follows the same shape.
/// </summary>
public class rq_pvp_ready : XProtocol
{
	public rq_pvp_ready() { m_Protocol = -6651; }

	public override void Sync() {
		SyncBegin(true);
		SyncEnd(true);
	}
}
public class rs_pvp_ready : XProtocol
{
	public rs_pvp_ready() { m_Protocol = -6650; }

	public override void Sync() {
		SyncBegin(true);
		SyncEnd(true);
	}
}
public class rq_pvp_start : XProtocol
{
	public rq_pvp_start() { m_Protocol = -6649; }

	public override void Sync() {
		SyncBegin(true);
		SyncEnd(true);
	}
}
public class rs_pvp_start : XProtocol
{
	public rs_pvp_start() { m_Protocol = -6648; }

	public override void Sync() {
		SyncBegin(true);
		SyncEnd(true);
	}
}
public class rs_pvp_closed : XProtocol
{
	public rs_pvp_closed() { m_Protocol = -6647; }

	public override void Sync() {
		SyncBegin(true);
		SyncEnd(true);
	}
}

/// <summary>
/// Empty in both directions, unlike rs_clubmtr_unregister, which returns an int result.
/// </summary>
public class rq_pvp_unregister : XProtocol
{
	public rq_pvp_unregister() { m_Protocol = -6646; }

	public override void Sync() {
		SyncBegin(true);
		SyncEnd(true);
	}
}

public class rs_pvp_unregister : XProtocol
{
	public rs_pvp_unregister() { m_Protocol = -6645; }

	public override void Sync() {
		SyncBegin(true);
		SyncEnd(true);
	}
}

public class rs_pvp_entry_fee : XProtocol
{
	/// <summary>
	/// Both amounts are long, matching coin in rs_pvp_match_info and the money fields in
	/// rs_pvp_rejoin_match.
	/// </summary>
	public long havingMoney;//대결신청을 등록할 당시 당빗머니
	public long entryFee;//대결신청시 소요되는 수수료

	public rs_pvp_entry_fee() { m_Protocol = -6644; }

	public override void Sync() {
		SyncBegin(true);
		Sync (ref havingMoney);
		Sync (ref entryFee);
		SyncEnd(true);
	}
}

public class rq_pvp_send_message : XProtocol
{
	/// <summary>
	/// The request names the pack with a long messagePackSerial, while rs_pvp_send_message returns
	/// an int messagePack. Code handling both messages therefore works with two different field
	/// types for the pack.
	/// </summary>
	public long messagePackSerial;
	public int messageIndex;

	public rq_pvp_send_message() { m_Protocol = -6642; }

	public override void Sync() {
		SyncBegin(true);
		Sync (ref messagePackSerial);
		Sync (ref messageIndex);
		SyncEnd(true);
	}
}
public class rs_pvp_send_message : XProtocol
{
	public long userSerial;
	public int messagePack;
	public int messageIndex;

	public rs_pvp_send_message() { m_Protocol = -6641; }

	public override void Sync() {
		SyncBegin(true);
		Sync (ref userSerial);
		Sync (ref messagePack);
		Sync (ref messageIndex);
		SyncEnd(true);
	}
}

/// <summary>
/// Sends only the cue direction as a float. rs_pvp_cue_move adds a userSerial in front of the same
/// value, and rq_pvp_shot_move with rs_pvp_shot_move follows the same pattern.
/// </summary>
public class rq_pvp_cue_move : XProtocol
{
	public float cueDir;

	public rq_pvp_cue_move() { m_Protocol = -6640; }

	public override void Sync() {
		SyncBegin(true);
		Sync (ref cueDir);
		SyncEnd(true);
	}
}
public class rs_pvp_cue_move : XProtocol
{
	public long userSerial;
	public float cueDir;

	public rs_pvp_cue_move() { m_Protocol = -6639; }

	public override void Sync() {
		SyncBegin(true);
		Sync (ref userSerial);
		Sync (ref cueDir);
		SyncEnd(true);
	}
}

/// <summary>
/// Holds the whole shot setup as five floats plus two Vector3 values. rs_pvp_shot repeats all seven
/// fields in the same order, between a leading userSerial and a trailing long remainTime.
/// </summary>
public class rq_pvp_shot : XProtocol
{
	public float hitPointX;
	public float hitPointY;
	public Vector3 cueBallPos;
	public float cueDir;//큐의 방향
	public float cuePower;
	public float shotParam;
	public Vector3 lineParam;

	public rq_pvp_shot() { m_Protocol = -6638; }

	public override void Sync() {
		SyncBegin(true);
		Sync (ref hitPointX);
		Sync (ref hitPointY);
		Sync (ref cueBallPos);
		Sync (ref cueDir);
		Sync (ref cuePower);
		Sync (ref shotParam);
		Sync (ref lineParam);
		SyncEnd(true);
	}
}
public class rs_pvp_shot : XProtocol
{
	public long userSerial;
	public float hitPointX;
	public float hitPointY;
	public Vector3 cueBallPos;
	public float cueDir;//큐의 방향
	public float cuePower;
	public float shotParam;
	public Vector3 lineParam;
    public long remainTime;

    public rs_pvp_shot() { m_Protocol = -6637; }

	public override void Sync() {
		SyncBegin(true);
		Sync (ref userSerial);
		Sync (ref hitPointX);
		Sync (ref hitPointY);
		Sync (ref cueBallPos);
		Sync (ref cueDir);
		Sync (ref cuePower);
		Sync (ref shotParam);
		Sync (ref lineParam);
        Sync(ref remainTime);
		SyncEnd(true);
	}
}

public class rq_pvp_shot_result : XProtocol
{
	/// <summary>
	/// contectBall and cushionBall are single ints, while ballInfo, tableInfo and ballDirInfo are
	/// lists whose lengths come from the sender. tableInfo and ballDirInfo hold Vector3 entries
	/// here, whereas rs_pvp_rejoin_match declares fields with the same names as byte lists.
	/// </summary>
	public int contectBall;
	public int cushionBall;
	public List<int> ballInfo;
	public List<Vector3> tableInfo;
	public List<Vector3> ballDirInfo;

	public rq_pvp_shot_result() { m_Protocol = -6636; }

	public override void Sync() {
		SyncBegin(true);
		Sync (ref contectBall);
		Sync (ref cushionBall);
		Sync (ref ballInfo);
		Sync (ref tableInfo);
		Sync (ref ballDirInfo);
		SyncEnd(true);
	}
}
public class rs_pvp_shot_result : XProtocol
{
	public long userSerial;
	public int contectBall;
	public int cushionBall;
	public List<int> ballInfo;
	public List<Vector3> tableInfo;
	public List<Vector3> ballDirInfo;

    public rs_pvp_shot_result() { m_Protocol = -6635; }

	public override void Sync() {
		SyncBegin(true);
		Sync (ref userSerial);
		Sync (ref contectBall);
		Sync (ref cushionBall);
		Sync (ref ballInfo);
		Sync (ref tableInfo);
		Sync (ref ballDirInfo);
		SyncEnd(true);
	}
}

public class rs_pvp_my_ball_group : XProtocol
{
	public int groupType;

    public rs_pvp_my_ball_group() { m_Protocol = -6634; }

	public override void Sync() {
		SyncBegin(true);
		Sync (ref groupType);
		SyncEnd(true);
	}
}

/// <summary>
/// Sends the position as two separate floats rather than as a Vector3 like cueBallPos in
/// rq_pvp_shot. The response adds a userSerial in front of them.
/// </summary>
public class rq_pvp_ball_inhand : XProtocol
{
    public float ballPosX;
    public float ballPosY;

    public rq_pvp_ball_inhand() { m_Protocol = -6633; }

    public override void Sync() {
        SyncBegin(true);
        Sync(ref ballPosX);
        Sync(ref ballPosY);
        SyncEnd(true);
    }
}
public class rs_pvp_ball_inhand : XProtocol
{
	public long userSerial;
    public float ballPosX;
    public float ballPosY;
    public rs_pvp_ball_inhand() { m_Protocol = -6632; }

	public override void Sync() {
		SyncBegin(true);
		Sync (ref userSerial);
		Sync (ref ballPosX);
		Sync (ref ballPosY);
		SyncEnd(true);
	}
}
/// <summary>
/// One int callInfo. The response repeats it after a userSerial, just as the other echo-style
/// responses in this file do.
/// </summary>
public class rq_pvp_call_pocket : XProtocol
{
	public int callInfo;

	public rq_pvp_call_pocket() { m_Protocol = -6631; }

	public override void Sync() {
		SyncBegin(true);
		Sync (ref callInfo);
		SyncEnd(true);
	}
}
public class rs_pvp_call_pocket : XProtocol
{
	public long userSerial;
	public int callInfo;

    public rs_pvp_call_pocket() { m_Protocol = -6630; }

	public override void Sync() {
		SyncBegin(true);
		Sync (ref userSerial);
		Sync (ref callInfo);
		SyncEnd(true);
	}
}

/// <summary>
/// turnTime and remainTime are long, comboCount is an int and suddenDeath is a single byte, so
/// suddenDeath can range from 0 to 255.
/// </summary>
public class rs_pvp_turn_start : XProtocol
{
	public long userSerial;
	public int ballInHand;
	public long turnTime;
	public long remainTime;
    public int comboCount;
    public byte suddenDeath;

    public rs_pvp_turn_start() { m_Protocol = -6629; }

	public override void Sync() {
		SyncBegin(true);
		Sync (ref userSerial);
		Sync (ref ballInHand);
		Sync (ref turnTime);
		Sync (ref remainTime);
        Sync(ref comboCount);
        Sync(ref suddenDeath);
        SyncEnd(true);
	}
}
public class rs_pvp_result : XProtocol
{
	public long winnerSerial;
	public int result;

	public rs_pvp_result() { m_Protocol = -6628; }

	public override void Sync() {
		SyncBegin(true);
		Sync (ref winnerSerial);
		Sync (ref result);
		SyncEnd(true);
	}
}
/// <summary>
/// Empty request whose reply carries only a userSerial. rq_pvp_leave and rs_pvp_leave below have
/// the same shape.
/// </summary>
public class rq_pvp_reentry : XProtocol
{
	public rq_pvp_reentry() { m_Protocol = -6627; }

	public override void Sync() {
		SyncBegin(true);
		SyncEnd(true);
	}
}
public class rs_pvp_reentry : XProtocol
{
	public long userSerial;

	public rs_pvp_reentry() { m_Protocol = -6626; }

	public override void Sync() {
		SyncBegin(true);
		Sync (ref userSerial);
		SyncEnd(true);
	}
}
public class rq_pvp_leave : XProtocol
{
	public rq_pvp_leave() { m_Protocol = -6625; }

	public override void Sync() {
		SyncBegin(true);
		SyncEnd(true);
	}
}
public class rs_pvp_leave : XProtocol
{
	public long userSerial;

	public rs_pvp_leave() { m_Protocol = -6624; }

	public override void Sync() {
		SyncBegin(true);
		Sync (ref userSerial);
		SyncEnd(true);
	}
}

/// <summary>
/// The reply holds two int lists, stageIndex and userCount. Nothing in this class checks that they
/// arrive with equal length, so reading entry i of one together with entry i of the other depends
/// on the sender filling both lists to the same size.
/// </summary>
public class rq_stage_list : XProtocol
{
	public rq_stage_list() { m_Protocol = -6623; }

	public override void Sync() {
		SyncBegin(true);
		SyncEnd(true);
	}
}
public class rs_stage_list : XProtocol
{
	public List<int> stageIndex;
	public List<int> userCount;

	public rs_stage_list() { m_Protocol = -6622; }

	public override void Sync() {
		SyncBegin(true);
		Sync (ref stageIndex);
		Sync (ref userCount);
		SyncEnd(true);
	}
}

public class rq_pvp_shot_move : XProtocol
{
    public float shotMove;

    public rq_pvp_shot_move() { m_Protocol = -6621; }

    public override void Sync() {
        SyncBegin(true);
        Sync(ref shotMove);
        SyncEnd(true);
    }
}
public class rs_pvp_shot_move : XProtocol
{
    public long userSerial;
    public float shotMove;

    public rs_pvp_shot_move() { m_Protocol = -6620; }

    public override void Sync() {
        SyncBegin(true);
        Sync(ref userSerial);
        Sync(ref shotMove);
        SyncEnd(true);
    }
}



public class rs_group_match_user_count : XProtocol
{
    public int userCount;

    public rs_group_match_user_count() { m_Protocol = -6619; }

    public override void Sync() {
        SyncBegin(true);
        Sync(ref userCount);
        SyncEnd(true);
    }
}

/// <summary>
/// One list per attribute for a set of users, in the order serial, nickname, profile, grade, lv,
/// profileBorder and avatar. Any reader must index all seven lists in step.
/// </summary>
public class rs_group_match_user_info : XProtocol
{
    public List<long> userSerial;
    public List<string> nickname;
    public List<string> profile;
    public List<int> grade;
    public List<int> lv;
    public List<int> profileBorder;
    public List<int> avatar;

    public rs_group_match_user_info() { m_Protocol = -6618; }

    public override void Sync() {
        SyncBegin(true);
        Sync(ref userSerial);
        Sync(ref nickname);
        Sync(ref profile);
        Sync(ref grade);
        Sync(ref lv);
        Sync(ref profileBorder);
        Sync(ref avatar);
        SyncEnd(true);
    }
}

/// <summary>
/// matchState is synced before the two serial lists, so for each match slot the state and both
/// player serials come from separate lists.
/// </summary>
public class rs_tournament_match_info : XProtocol
{
    public List<int> matchState;
    public List<long> userSerial1;
    public List<long> userSerial2;

    public rs_tournament_match_info() { m_Protocol = -6617; }

    public override void Sync() {
        SyncBegin(true);
        Sync(ref matchState);
        Sync(ref userSerial1);
        Sync(ref userSerial2);
        SyncEnd(true);
    }
}

/// <summary>
/// turnPlayer is a long like the userSerial fields elsewhere, while matchIndex, ballState and
/// breakTable are ints.
/// </summary>
public class rs_sub_tournament_info : XProtocol
{
    public int matchIndex;
    public long turnPlayer;
    public int ballState;
    public int breakTable;
    
    public rs_sub_tournament_info() { m_Protocol = -6616; }

    public override void Sync() {
        SyncBegin(true);
        Sync(ref matchIndex);
        Sync(ref turnPlayer);
        Sync(ref ballState);
        Sync(ref breakTable);
        SyncEnd(true);
    }
}

public class rs_tournament_result : XProtocol
{
    public long winnerSerial;
    
    public rs_tournament_result() { m_Protocol = -6615; }

    public override void Sync() {
        SyncBegin(true);
        Sync(ref winnerSerial);
        SyncEnd(true);
    }
}


public class rq_pvp_invite : XProtocol
{
    public long partnerSerial;
    public int battleStage;// 필리핀시합은 0-싱글, 1-복식
    /// <summary>
    /// An int synced after battleStage. rs_pvp_invite answers with the same partnerSerial followed
    /// by an int result.
    /// </summary>
    public int mutedPartner;

    public rq_pvp_invite() { m_Protocol = -6614; }

    public override void Sync() {
        SyncBegin(true);
        Sync(ref partnerSerial);
        Sync(ref battleStage);
        Sync(ref mutedPartner);
        SyncEnd(true);
    }
}

public class rs_pvp_invite : XProtocol
{
    public long partnerSerial;
    public int result;
    // -1-회원이 아니다., -2-등급이낮아서, -3-당빗머니가 부족하다., -4-수수료가 부족하다., -5-대결을 등록해놓은 상태이다., -6-대결도중이다.
    public rs_pvp_invite() { m_Protocol = -6613; }

    public override void Sync() {
        SyncBegin(true);
        Sync(ref partnerSerial);
        Sync(ref result);
        SyncEnd(true);
    }
}

/// <summary>
/// Three lists, so one message can list several users at once, each with a nickname and a
/// battleStage at the same index.
/// </summary>
public class rs_pvp_invited : XProtocol
{
    public List<long> userSerial;
    public List<string> nickname;
    public List<int> battleStage;
    public rs_pvp_invited() { m_Protocol = -6612; }

    public override void Sync() {
        SyncBegin(true);
        Sync(ref userSerial);
        Sync(ref nickname);
        Sync(ref battleStage);
        SyncEnd(true);
    }
}

public class rq_pvp_accept : XProtocol
{
    /// <summary>
    /// result is synced before partnerSerial here, which is the reverse of rs_pvp_invite's order,
    /// so the two messages cannot share one Sync order.
    /// </summary>
    public int result;
    //-1-거절, -2-수락했지만 조건이 맞지 않아서 무효, 1-수락
    public long partnerSerial;

    public rq_pvp_accept() { m_Protocol = -6611; }

    public override void Sync() {
        SyncBegin(true);
        Sync(ref result);
        Sync(ref partnerSerial);
        SyncEnd(true);
    }
}

public class rs_pvp_accept : XProtocol
{
    public int battleStage;// 필리핀시합은 0-싱글, 1-복식

    public rs_pvp_accept() { m_Protocol = -6610; }

    public override void Sync() {
        SyncBegin(true);
        Sync(ref battleStage);
        SyncEnd(true);
    }
}

/// <summary>
/// Empty request. rs_pvp_rejoinable_match answers with a single int stageIndex.
/// </summary>
public class rq_pvp_rejoinable_match : XProtocol
{
    public rq_pvp_rejoinable_match() { m_Protocol = -6609; }

    public override void Sync() {
        SyncBegin(true);
        SyncEnd(true);
    }
}

public class rs_pvp_rejoinable_match : XProtocol
{
    public int stageIndex;//-2-다른 콤피유저들과 시합중, -1-총시합이 끝났다., 정상값-재입장할수 잇는 시합이 있음., 결과값과 세션에 있는값이 같지 않을때는 재입장단추를 시합보기단추로 봐꾸어준다.

    public rs_pvp_rejoinable_match() { m_Protocol = -6608; }

    public override void Sync() {
        SyncBegin(true);
        Sync(ref stageIndex);
        SyncEnd(true);
    }
}

public class rq_pvp_rejoin_match : XProtocol
{
    public rq_pvp_rejoin_match() { m_Protocol = -6607; }

    public override void Sync() {
        SyncBegin(true);
        SyncEnd(true);
    }
}

/// <summary>
/// The largest message in the file: one user's profile and cue, the table, turn and timing state,
/// win counts, fees and money, two byte flags, and the border and avatar values. tableInfo,
/// ballDirInfo and cueBallPos are byte lists here, unlike the Vector3 forms of rs_pvp_shot and
/// rs_pvp_shot_result, so they cannot be assigned to those fields directly.
/// </summary>
public class rs_pvp_rejoin_match : XProtocol
{
    public long userSerial;                 //self
    public string nickname;                 //self
    public string profile;                  //self
    public int grade;                       //self
    public int lv;                          //self
    public int cueIndex;                    //self
    public int cueGrade;                    //self
    public int cueLevel;                    //self
    public List<int> cueAdvStat;            //self
    public int billiardTableIndex;          //billiardtable
    public int myBall;                      //billiard
    public int ballState;
    public int matchState;
    public long turnPlayer;
    public long turnTime;
    public long remainTime;
    public long matchTime;
    public int pocketState;
    public List<byte> tableInfo;
    public List<byte> ballDirInfo;
    public int initValue;
    public List<byte> cueBallPos;
    public long lastWinnerSerial;                                                //progress
    public int myWinCnt;                                                         //progress 
    public int otherWinCnt;                                                      //progress
    public long entryFee;   //fee                                              //fee
    public int comboCount;
    public long havingMoney;                                                    //Money
    public long tableMoney;                                                     //Money      
    public long takeMoney1;                                                     //Money      
    public long takeMoney2;                                                     //Money  
    public byte noMoreDisconn;
    // 0-보통, 1-더이상 Disconnect없다,
    public byte aiPlayer;

    public int emblemBorder;
    public int profileBorder;
    public int avatar;

    public rs_pvp_rejoin_match() { m_Protocol = -6606; }

    public override void Sync() {
        SyncBegin(true);
        Sync(ref userSerial);
        Sync(ref nickname);
        Sync(ref profile);
        Sync(ref grade);
        Sync(ref lv);
        Sync(ref cueIndex);
        Sync(ref cueGrade);
        Sync(ref cueLevel);
        Sync(ref cueAdvStat);
        Sync(ref billiardTableIndex);
        Sync(ref myBall);
        Sync(ref ballState);
        Sync(ref matchState);
        Sync(ref turnPlayer);
        Sync(ref turnTime);
        Sync(ref remainTime);
        Sync(ref matchTime);
        Sync(ref pocketState);
        Sync(ref tableInfo);
        Sync(ref ballDirInfo);
        Sync(ref initValue);
        Sync(ref cueBallPos);
        Sync(ref lastWinnerSerial);
        Sync(ref myWinCnt);
        Sync(ref otherWinCnt);
        Sync(ref entryFee);
        Sync(ref comboCount);
        Sync(ref havingMoney);
        Sync(ref tableMoney);
        Sync(ref takeMoney1);
        Sync(ref takeMoney2);
        Sync(ref noMoreDisconn);
        Sync(ref aiPlayer);

        // These three ints are synced last, after the two byte flags, so their position in the
        // sequence follows every other field of this message.
        Sync(ref emblemBorder);
        Sync(ref profileBorder);
        Sync(ref avatar);


        SyncEnd(true);
    }
}

/// <summary>
/// watingTime is a long synced after the userSerial it refers to.
/// </summary>
public class rs_pvp_disconnect : XProtocol
{
    public long userSerial;
    public long watingTime;

    public rs_pvp_disconnect() { m_Protocol = -6605; }

    public override void Sync() {
        SyncBegin(true);
        Sync(ref userSerial);
        Sync(ref watingTime);
        SyncEnd(true);
    }
}
