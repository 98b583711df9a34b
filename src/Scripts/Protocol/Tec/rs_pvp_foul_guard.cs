/*
 * Carries only a user serial under protocol id -6529. rq_pvp_foul_guard, at -6530, has no fields.
 */
using System;
public class rs_pvp_foul_guard : XProtocol
{
    public Int64 userSerial;

    public rs_pvp_foul_guard()
    {
        m_Protocol = -6529;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref userSerial);
        SyncEnd(true);
    }
}
