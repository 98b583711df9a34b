/*
 * Carries an Int32 info type and two Int64 parameters, in that order, under protocol id -6599.
 * Both parameters are Int64 whatever the value of infoType.
 */
using System;
public class rs_race_match_sub_info : XProtocol
{
    // enum XE_BALL_INFO
    public Int32 infoType;
    public Int64 param;
    public Int64 param2;

    public rs_race_match_sub_info()
    {
        m_Protocol = -6599;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref infoType);
        Sync(ref param);
        Sync(ref param2);
        SyncEnd(true);
    }
}
