/*
 * Carries one player's match setup under protocol id -6538. It starts with the stage index and
 * initValue. Then come the player's serial, nickname, profile, grade, level, location and coin,
 * and the cue index, grade, level and cueAdvStat list. It ends with the table index, both win
 * counts, an aiPlayer byte, two border values and an avatar. The identity and cue fields appear in
 * the same relative order at the start of rs_pvp_rejoin_match_b, which leaves out location and
 * coin.
 */
using System;
using System.Collections.Generic;
public class rs_pvp_match_info_b : XProtocol
{
    public Int32 stageIndex;
    public Int32 initValue;
    public Int64 userSerial;
    public String nickname;
    public String profile;
    public Int32 grade;
    public Int32 lv;
    public Int32 location;
    public Int64 coin;
    public Int32 cueIndex;
    public Int32 cueGrade;
    public Int32 cueLevel;
    public List<Int32> cueAdvStat;
    public Int32 billiardTableIndex;
    public Int32 myWinCount;
    public Int32 otherWinCount;
    public Byte aiPlayer;
    public Int32 profileBorder;
    public Int32 emblemBorder;
    public Int32 avatar;

    public rs_pvp_match_info_b()
    {
        m_Protocol = -6538;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref stageIndex);
        Sync(ref initValue);
        Sync(ref userSerial);
        Sync(ref nickname);
        Sync(ref profile);
        Sync(ref grade);
        Sync(ref lv);
        Sync(ref location);
        Sync(ref coin);
        Sync(ref cueIndex);
        Sync(ref cueGrade);
        Sync(ref cueLevel);
        Sync(ref cueAdvStat);
        Sync(ref billiardTableIndex);
        Sync(ref myWinCount);
        Sync(ref otherWinCount);
        Sync(ref aiPlayer);
        Sync(ref profileBorder);
        Sync(ref emblemBorder);
        Sync(ref avatar);
        SyncEnd(true);
    }
}
