/*
 * Defines the club tournament and club match messages exchanged with the game server, each one an
 * XProtocol subclass. Every constructor stores a fixed identifier in m_Protocol. Every Sync
 * override places its fields between SyncBegin(true) and SyncEnd(true) and passes each field by
 * ref to Sync in declaration order, so the same call sequence can fill the fields as well as read
 * them. Each rq_ request uses the id one below its rs_ response, for example -8628 and -8627 for
 * the hall of fame pair. rs_clubmtr_unearned_result and rs_clubmtr_tournament_finish have no
 * request class.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Carries no payload. Sync emits only the SyncBegin and SyncEnd brackets, so the message is
/// identified by m_Protocol alone, and rq_clubtm_post_season_hall_of_fame, rq_clubmtr_user_info,
/// rq_clubmtr_match_info, rq_clubmtr_unregister and rq_clubmtr_remain_time are built the same way.
/// </summary>
public class rq_clubtm_hall_of_fame : XProtocol
{
    public rq_clubtm_hall_of_fame() 
    { 
		m_Protocol = -8628; 
	}

    public override void Sync() 
    {
		SyncBegin(true);
		SyncEnd(true);
	}
}

public class rs_clubtm_hall_of_fame : XProtocol
{
    /// <summary>
    /// Each attribute travels as its own list, one list per column. Sync handles each list
    /// separately, and nothing in this class checks that roundID, nickname, avatar and the rest
    /// hold the same number of entries, so code that reads entry i from every list relies on each
    /// list having at least i+1 items.
    /// </summary>
    public List<int> roundID;
    public List<long> userSerial;
    public List<int> lv;
    public List<string> nickname;
    public List<string> profile;
    public List<string> clubname;
    public List<int> clubemblem;
    public List<long> createdate;
    public List<int> emblemBorder;
    public List<int> profileBorder;
    public List<int> avatar;

    public rs_clubtm_hall_of_fame() 
    { 
		m_Protocol = -8627; 
	}

    public override void Sync() 
    {
		SyncBegin(true);
        // Reordering these calls changes which incoming value lands in which field, because the
        // fields are passed to Sync by position rather than by name.
        Sync(ref roundID);
        Sync(ref userSerial);
        Sync(ref lv);
        Sync(ref nickname);
        Sync(ref profile);
        Sync(ref clubname);
        Sync(ref clubemblem);
        Sync(ref createdate);
        Sync(ref emblemBorder);
        Sync(ref profileBorder);
        Sync(ref avatar);
		SyncEnd(true);
	}
}

public class rq_clubtm_post_season_hall_of_fame : XProtocol
{
    public rq_clubtm_post_season_hall_of_fame() 
    { 
		m_Protocol = -8626; 
	}

    public override void Sync() 
    {
		SyncBegin(true);
		SyncEnd(true);
	}
}

/// <summary>
/// Uses the hall of fame layout with clubLevel, the two member counts, the two scores and the three
/// ranks inserted between clubemblem and createdate. As a result, neither response can be read with
/// the other's Sync order, even though their first seven lists match.
/// </summary>
public class rs_clubtm_post_season_hall_of_fame : XProtocol
{
    public List<int> roundID;
    public List<long> userSerial;
    public List<int> lv;
    public List<string> nickname;
    public List<string> profile;
    public List<string> clubname;
    public List<int> clubemblem;
    public List<int> clubLevel;
    public List<int> memberCount;
    public List<int> maxMemberCount;
    public List<int> totalScore;
    public List<int> weeklyScore;
    public List<int> totalRank;
    public List<int> weeklyRank;
    public List<int> leagueRank;
    public List<long> createdate;
    public List<int> emblemBorder;
    public List<int> profileBorder;
    public List<int> avatar;

    public rs_clubtm_post_season_hall_of_fame() 
    { 
		m_Protocol = -8625; 
	}

    public override void Sync() 
    {
		SyncBegin(true);
        Sync(ref roundID);
        Sync(ref userSerial);
        Sync(ref lv);
        Sync(ref nickname);
        Sync(ref profile);
        Sync(ref clubname);
        Sync(ref clubemblem);
        Sync(ref clubLevel);
        Sync(ref memberCount);
        Sync(ref maxMemberCount);
        Sync(ref totalScore);
        Sync(ref weeklyScore);
        Sync(ref totalRank);
        Sync(ref weeklyRank);
        Sync(ref leagueRank);
        Sync(ref createdate);
        Sync(ref emblemBorder);
        Sync(ref profileBorder);
        Sync(ref avatar);
		SyncEnd(true);
	}
}


public class rq_clubmtr_user_info : XProtocol
{
	public rq_clubmtr_user_info() 
    { 
		m_Protocol = -8603; 
	}

	public override void Sync() 
    {
		SyncBegin(true);
		SyncEnd(true);
	}
}

/// <summary>
/// Also one list per attribute, but it adds grade and club level, rank and member counts, and has
/// no roundID or createdate.
/// </summary>
public class rs_clubmtr_user_info : XProtocol
{
	public List<long> userSerial;
	public List<int> lv;
	public List<string> nickname;
	public List<string> profile;
	public List<int> grade;
	public List<string> clubname;
	public List<int> clubemblem;
	public List<int> clubLv;
	public List<int> clubRank;
	public List<int> clubMemberCount;
	public List<int> clubMaxMemberCount;
    public List<int> emblemBorder;
    public List<int> profileBorder;
    public List<int> avatar;

    public rs_clubmtr_user_info() 
    { 
		m_Protocol = -8602; 
	}

	public override void Sync() 
    {
		SyncBegin(true);
		Sync(ref userSerial);
		Sync(ref lv);
		Sync(ref nickname);
		Sync(ref profile);
		Sync(ref grade);
		Sync(ref clubname);
		Sync(ref clubemblem);
        Sync(ref clubLv);
        Sync(ref clubRank);
        Sync(ref clubMemberCount);
        Sync(ref clubMaxMemberCount);
        Sync(ref emblemBorder);
        Sync(ref profileBorder);
        Sync(ref avatar);
        SyncEnd(true);
	}
}

public class rq_clubmtr_match_info : XProtocol
{
	public rq_clubmtr_match_info() 
    { 
		m_Protocol = -8601; 
	}

	public override void Sync() 
    {
		SyncBegin(true);
		SyncEnd(true);
	}
}

public class rs_clubmtr_match_info : XProtocol
{
	/// <summary>
	/// matchSeed, tournamentTier, state and winner are sbyte lists, so each entry is limited to
	/// -128..127, while the scores and observerCnt are int lists.
	/// </summary>
	public List<sbyte> matchSeed;
	public List<sbyte> tournamentTier;
	public List<long> userSerial1;
	public List<int> score1;
	public List<long> userSerial2;
	public List<int> score2;
	public List<sbyte> state;
	public List<sbyte> winner;
	public List<int> observerCnt;
		
	public rs_clubmtr_match_info() 
    { 
		m_Protocol = -8600; 
	}

	public override void Sync() 
    {
		SyncBegin(true);
		Sync (ref matchSeed);
		Sync (ref tournamentTier);
		Sync (ref userSerial1);
		Sync (ref score1);
		Sync (ref userSerial2);
		Sync (ref score2);
		Sync (ref state);
		Sync (ref winner);
		Sync (ref observerCnt);
		SyncEnd(true);
	}
}

public class rq_clubmtr_register : XProtocol
{
	/// <summary>
	/// Single int payload with the same name and type as rq_pvp_register's battleStage, but sent
	/// under -8599 instead of -6655. Its reply carries only an int result.
	/// </summary>
	public int battleStage;

	public rq_clubmtr_register() 
    { 
		m_Protocol = -8599; 
	}

	public override void Sync() 
    {
		SyncBegin(true);
		Sync (ref battleStage);
		SyncEnd(true);
	}
}

public class rs_clubmtr_register : XProtocol
{
	public int result;

	public rs_clubmtr_register() 
    { 
		m_Protocol = -8598; 
	}

	public override void Sync() 
    {
		SyncBegin(true);
		Sync (ref result);
		SyncEnd(true);
	}
}

public class rq_clubmtr_unregister : XProtocol
{
	public rq_clubmtr_unregister() 
    { 
		m_Protocol = -8597; 
	}

	public override void Sync() 
    {
		SyncBegin(true);
		SyncEnd(true);
	}
}

public class rs_clubmtr_unregister : XProtocol
{
	public int result;

	public rs_clubmtr_unregister() 
    { 
		m_Protocol = -8596; 
	}

	public override void Sync() 
    {
		SyncBegin(true);
		Sync (ref result);
		SyncEnd(true);
	}
}

public class rq_clubmtr_remain_time : XProtocol
{
	public rq_clubmtr_remain_time() 
    { 
		m_Protocol = -8595; 
	}

	public override void Sync() 
    {
		SyncBegin(true);
		SyncEnd(true);
	}
}

/// <summary>
/// Fixed-size reply of five ints and no lists, so the message has the same length every time
/// regardless of the values.
/// </summary>
public class rs_clubmtr_remain_time : XProtocol
{
	public int state;
	public int subState;
	public int remainTime;
	public int stageIndex;
	public int matchLimitTime;

	public rs_clubmtr_remain_time() 
    { 
		m_Protocol = -8594; 
	}

	public override void Sync() 
    {
		SyncBegin(true);
		Sync (ref state);
		Sync (ref subState);
		Sync (ref remainTime);
		Sync (ref stageIndex);
		Sync (ref matchLimitTime);
		SyncEnd(true);
	}
}

/// <summary>
/// Has no request class. It carries single values under the same names and types as five of the
/// rs_clubmtr_match_info lists, but has no scores, state or observerCnt.
/// </summary>
public class rs_clubmtr_unearned_result : XProtocol
{
	public long userSerial1;
	public long userSerial2;
	public sbyte matchSeed;
	public sbyte tournamentTier;
	public sbyte winner;

	public rs_clubmtr_unearned_result() 
    { 
		m_Protocol = -8593; 
	}

	public override void Sync() 
    {
		SyncBegin(true);
		Sync (ref userSerial1);
		Sync (ref userSerial2);
		Sync (ref matchSeed);
		Sync (ref tournamentTier);
		Sync (ref winner);
		SyncEnd(true);
	}
}

/// <summary>
/// Has no request class. Its id -8592 follows -8593 of rs_clubmtr_unearned_result, and its only
/// field is a single sbyte.
/// </summary>
public class rs_clubmtr_tournament_finish : XProtocol
{
	public sbyte curState;

	public rs_clubmtr_tournament_finish() 
    { 
		m_Protocol = -8592; 
	}

	public override void Sync() 
    {
		SyncBegin(true);
		Sync (ref curState);
		SyncEnd(true);
	}
}

/// <summary>
/// Sends the clip data as a byte list after three ints. The reply echoes roundID, num and clipSize
/// and adds an int result, so a reply can be compared against the upload it answers.
/// </summary>
public class rq_clubtm_clip_share : XProtocol
{
	public int roundID;
	public int num;
	public int clipSize;
	public List<byte> metaData;

	public rq_clubtm_clip_share() 
    { 
		m_Protocol = -8591; 
	}

	public override void Sync() 
    {
		SyncBegin(true);
		Sync (ref roundID);
		Sync (ref num);
		Sync (ref clipSize);
		Sync (ref metaData);
		SyncEnd(true);
	}
}

public class rs_clubtm_clip_share : XProtocol
{
	public int roundID;
	public int num;
	public int clipSize;
	public int result;

	public rs_clubtm_clip_share() 
    { 
		m_Protocol = -8590; 
	}

	public override void Sync() 
    {
		SyncBegin(true);
		Sync (ref roundID);
		Sync (ref num);
		Sync (ref clipSize);
		Sync (ref result);
		SyncEnd(true);
	}
}

/// <summary>
/// Asks by roundID only. rs_clubtm_clip_show returns result, num, clipSize and the byte list but no
/// roundID, so the caller has to keep track of which round it asked for.
/// </summary>
public class rq_clubtm_clip_show : XProtocol
{
	public int roundID;

	public rq_clubtm_clip_show() 
    { 
		m_Protocol = -8589; 
	}

	public override void Sync() 
    {
		SyncBegin(true);
		Sync (ref roundID);
		SyncEnd(true);
	}
}

public class rs_clubtm_clip_show : XProtocol
{
	public int result;
	public int num;
	public int clipSize;
	public List<byte> metaData;

	public rs_clubtm_clip_show() 
    { 
		m_Protocol = -8588; 
	}

	public override void Sync() 
    {
		SyncBegin(true);
		Sync (ref result);
		Sync (ref num);
		Sync (ref clipSize);
		Sync (ref metaData);
		SyncEnd(true);
	}
}

/// <summary>
/// Same payload shape as rq_clubtm_clip_share except that a long userSerial takes the place of the
/// int roundID. Its reply echoes num and clipSize but not userSerial.
/// </summary>
public class rq_clubtm_pre_clip_share : XProtocol
{
	public long userSerial;
	public int num;
	public int clipSize;
	public List<byte> metaData;

	public rq_clubtm_pre_clip_share() 
    { 
		m_Protocol = -8587; 
	}

	public override void Sync() 
    {
		SyncBegin(true);
		Sync (ref userSerial);
		Sync (ref num);
		Sync (ref clipSize);
		Sync (ref metaData);
		SyncEnd(true);
	}
}

public class rs_clubtm_pre_clip_share : XProtocol
{
	public int num;
	public int clipSize;
	public int result;

	public rs_clubtm_pre_clip_share() 
    { 
		m_Protocol = -8586; 
	}

	public override void Sync() 
    {
		SyncBegin(true);
		Sync (ref num);
		Sync (ref clipSize);
		Sync (ref result);
		SyncEnd(true);
	}
}

public class rq_clubtm_pre_clip_show : XProtocol
{
	public long userSerial;

	public rq_clubtm_pre_clip_show() 
    { 
		m_Protocol = -8585; 
	}

	public override void Sync() 
    {
		SyncBegin(true);
		Sync (ref userSerial);
		SyncEnd(true);
	}
}
/// <summary>
/// Unlike rs_clubtm_clip_show, this response syncs result last instead of first, so the two replies
/// cannot share one Sync order.
/// </summary>
public class rs_clubtm_pre_clip_show : XProtocol
{
	public int num;
	public int clipSize;
	public List<byte> metaData;
	public int result;

	public rs_clubtm_pre_clip_show() 
    { 
		m_Protocol = -8584; 
	}

	public override void Sync() 
    {
		SyncBegin(true);
		Sync (ref num);
		Sync (ref clipSize);
		Sync (ref metaData);
		Sync (ref result);
		SyncEnd(true);
	}
}
