/*
 * Byte-list counterpart of rs_pvp_cue_spin, under protocol id -6547. It carries a user serial,
 * then hit point X and Y and cue position X and Y, each as a List<Byte>.
 */
using System;
using System.Collections.Generic;
public class rs_pvp_cue_spin_b : XProtocol
{
    public Int64 userSerial;
    public List<Byte> hitPointX;
    public List<Byte> hitPointY;
    public List<Byte> cuePosX;
    public List<Byte> cuePosY;

    public rs_pvp_cue_spin_b()
    {
        m_Protocol = -6547;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref userSerial);
        Sync(ref hitPointX);
        Sync(ref hitPointY);
        Sync(ref cuePosX);
        Sync(ref cuePosY);
        SyncEnd(true);
    }
}
