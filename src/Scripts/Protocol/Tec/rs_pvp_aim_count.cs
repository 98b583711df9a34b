/*
 * Pairs a user serial with an Int32 aim count under protocol id -6527. This is one above
 * rq_pvp_aim_count's -6528.
 */
using System;
public class rs_pvp_aim_count : XProtocol
{
    public Int64 userSerial;
    public Int32 aimCount;

    public rs_pvp_aim_count()
    {
        m_Protocol = -6527;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref userSerial);
        Sync(ref aimCount);
        SyncEnd(true);
    }
}
