/*
 * Carries a single cueDir byte list under protocol id -6542. It differs from rq_pvp_cue_move_b and
 * rq_pvp_cue_move3_b only in that id.
 */
using System;
using System.Collections.Generic;
public class rq_pvp_cue_move2_b : XProtocol
{
    public List<Byte> cueDir;

    public rq_pvp_cue_move2_b()
    {
        m_Protocol = -6542;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref cueDir);
        SyncEnd(true);
    }
}
