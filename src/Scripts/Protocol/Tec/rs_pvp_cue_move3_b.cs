/*
 * Same layout as rs_pvp_cue_move2_b, a user serial then a cueDir byte list, told apart only by
 * protocol id -6539.
 */
using System;
using System.Collections.Generic;
public class rs_pvp_cue_move3_b : XProtocol
{
    public Int64 userSerial;
    public List<Byte> cueDir;

    public rs_pvp_cue_move3_b()
    {
        m_Protocol = -6539;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref userSerial);
        Sync(ref cueDir);
        SyncEnd(true);
    }
}
