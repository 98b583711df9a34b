/*
 * Carries a full match snapshot, synced in declaration order under protocol id -6543. It holds
 * player identity and cue fields, then match and turn state with Int64 times, table and
 * ball-direction byte lists, and the cue ball position. After these come win counts, money fields,
 * two flag bytes and both players' card lists.
 */
using System;
using System.Collections.Generic;
public class rs_pvp_rejoin_match_b : XProtocol
{
    public Int64 userSerial;
    public String nickname;
    public String profile;
    public Int32 grade;
    public Int32 lv;
    public Int32 cueIndex;
    public Int32 cueGrade;
    public Int32 cueLevel;
    public List<Int32> cueAdvStat;
    public Int32 billiardTableIndex;
    public Int32 myBall;
    public Int32 ballState;
    public Int32 matchState;
    /// <summary>
    /// turnPlayer is an Int64 like userSerial. turnTime, remainTime and matchTime are also Int64,
    /// and their unit is not set anywhere in this class.
    /// </summary>
    public Int64 turnPlayer;
    public Int64 turnTime;
    public Int64 remainTime;
    public Int64 matchTime;
    public Int32 pocketState;
    /// <summary>
    /// tableInfo and ballDirInfo have the same types here as in rs_pvp_shot_result_b and
    /// rs_pvp_second_chance.
    /// </summary>
    public List<Byte> tableInfo;
    public List<Byte> ballDirInfo;
    public Int32 initValue;
    /// <summary>
    /// cueBallPos is a single byte list here, whereas rs_pvp_shot_b sends cueBallPosX and
    /// cueBallPosY as separate lists.
    /// </summary>
    public List<Byte> cueBallPos;
    public Int64 lastWinnerSerial;
    public Int32 myWinCnt;
    public Int32 otherWinCnt;
    public Int64 entryFee;
    public Int32 comboCount;
    public Int64 havingMoney;
    public Int64 tableMoney;
    public Int64 takeMoney1;
    public Int64 takeMoney2;
    public Byte noMoreDisconn;
    public Byte aiPlayer;
    public List<SByte> myCard;
    public List<SByte> otherCard;

    public rs_pvp_rejoin_match_b()
    {
        m_Protocol = -6543;
    }

    public override void Sync()
    {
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
        Sync(ref myCard);
        Sync(ref otherCard);
        SyncEnd(true);
    }
}
