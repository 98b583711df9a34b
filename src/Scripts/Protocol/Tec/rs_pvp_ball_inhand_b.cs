/*
 * Puts a user serial, synced first, ahead of the two position byte lists from
 * rq_pvp_ball_inhand_b, under protocol id -6551.
 */
using System;
using System.Collections.Generic;
public class rs_pvp_ball_inhand_b : XProtocol
{
    public Int64 userSerial;
    public List<Byte> ballPosX;
    public List<Byte> ballPosY;

    public rs_pvp_ball_inhand_b()
    {
        m_Protocol = -6551;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref userSerial);
        Sync(ref ballPosX);
        Sync(ref ballPosY);
        SyncEnd(true);
    }
}
