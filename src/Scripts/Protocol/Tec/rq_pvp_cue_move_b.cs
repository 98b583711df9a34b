/*
 * Syncs one cueDir byte list under protocol id -6556. rs_pvp_cue_move_b carries the same list
 * after a user serial, at -6555.
 */
using System;
using System.Collections.Generic;
public class rq_pvp_cue_move_b : XProtocol
{
    public List<Byte> cueDir;

    public rq_pvp_cue_move_b()
    {
        m_Protocol = -6556;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref cueDir);
        SyncEnd(true);
    }
}
