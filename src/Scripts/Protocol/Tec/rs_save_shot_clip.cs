/*
 * Carries one Int32 result under protocol id -6593, one above rq_save_shot_clip's -6594.
 */
using System;
public class rs_save_shot_clip : XProtocol
{
    public Int32 result;

    public rs_save_shot_clip()
    {
        m_Protocol = -6593;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref result);
        SyncEnd(true);
    }
}
