/*
 * Holds a user serial, then an offset, then a count, synced in that fixed order under protocol id
 * -6592. rs_load_shot_clip uses -6591.
 */
using System;
public class rq_load_shot_clip : XProtocol
{
    public Int64 userSerial;
    public Int32 offset;
    public Int32 count;

    public rq_load_shot_clip()
    {
        m_Protocol = -6592;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref userSerial);
        Sync(ref offset);
        Sync(ref count);
        SyncEnd(true);
    }
}
