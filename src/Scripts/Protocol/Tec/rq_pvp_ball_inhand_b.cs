/*
 * Carries the ball position as two byte lists, X synced before Y, under protocol id -6552.
 * rs_pvp_ball_inhand_b (-6551) repeats both lists after a user serial.
 */
using System;
using System.Collections.Generic;
public class rq_pvp_ball_inhand_b : XProtocol
{
    public List<Byte> ballPosX;
    public List<Byte> ballPosY;

    public rq_pvp_ball_inhand_b()
    {
        m_Protocol = -6552;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref ballPosX);
        Sync(ref ballPosY);
        SyncEnd(true);
    }
}
