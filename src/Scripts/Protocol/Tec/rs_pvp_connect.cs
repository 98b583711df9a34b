/*
 * Carries only a user serial, synced between SyncBegin and SyncEnd, under protocol id -6604.
 */
using System;
public class rs_pvp_connect : XProtocol
{
    public Int64 userSerial;

    public rs_pvp_connect()
    {
        m_Protocol = -6604;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref userSerial);
        SyncEnd(true);
    }
}
