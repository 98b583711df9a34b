/*
 * Byte-list form of rq_pvp_cue_spin, sent under protocol id -6548. It has the same four fields in
 * the same order, but each is a List<Byte>. Nothing here interprets the bytes inside each list.
 */
using System;
using System.Collections.Generic;
public class rq_pvp_cue_spin_b : XProtocol
{
    public List<Byte> hitPointX;
    public List<Byte> hitPointY;
    public List<Byte> cuePosX;
    public List<Byte> cuePosY;

    public rq_pvp_cue_spin_b()
    {
        m_Protocol = -6548;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref hitPointX);
        Sync(ref hitPointY);
        Sync(ref cuePosX);
        Sync(ref cuePosY);
        SyncEnd(true);
    }
}
