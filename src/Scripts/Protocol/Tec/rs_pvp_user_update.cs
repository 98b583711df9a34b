/*
 * Pairs a user serial with an Int64 coin value, synced in that order under protocol id -6597.
 */
using System;
public class rs_pvp_user_update : XProtocol
{
    public Int64 userSerial;
    public Int64 coin;

    public rs_pvp_user_update()
    {
        m_Protocol = -6597;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref userSerial);
        Sync(ref coin);
        SyncEnd(true);
    }
}
