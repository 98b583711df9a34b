/*
 * Puts a user serial ahead of the shotMove byte list from rq_pvp_shot_move_b, under protocol id
 * -6549.
 */
using System;
using System.Collections.Generic;
public class rs_pvp_shot_move_b : XProtocol
{
    public Int64 userSerial;
    public List<Byte> shotMove;

    public rs_pvp_shot_move_b()
    {
        m_Protocol = -6549;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref userSerial);
        Sync(ref shotMove);
        SyncEnd(true);
    }
}
