/*
 * Has the same single cueDir byte list as the other cue_move messages and is told apart only by
 * protocol id -6540. rs_pvp_cue_move3_b pairs with it at -6539.
 */
using System;
using System.Collections.Generic;
public class rq_pvp_cue_move3_b : XProtocol
{
    public List<Byte> cueDir;

    public rq_pvp_cue_move3_b()
    {
        m_Protocol = -6540;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref cueDir);
        SyncEnd(true);
    }
}
