/*
 * Carries one Int32 aim count under protocol id -6528. rs_pvp_aim_count uses -6527 and puts a user
 * serial before the count.
 */
using System;
public class rq_pvp_aim_count : XProtocol
{
    public Int32 aimCount;

    public rq_pvp_aim_count()
    {
        m_Protocol = -6528;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref aimCount);
        SyncEnd(true);
    }
}
