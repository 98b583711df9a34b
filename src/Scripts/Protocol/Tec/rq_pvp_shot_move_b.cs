/*
 * Wraps one shotMove byte list under protocol id -6550. The rs_ form (-6549) puts a user serial
 * before it.
 */
using System;
using System.Collections.Generic;
public class rq_pvp_shot_move_b : XProtocol
{
    public List<Byte> shotMove;

    public rq_pvp_shot_move_b()
    {
        m_Protocol = -6550;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref shotMove);
        SyncEnd(true);
    }
}
