/*
 * Carries an Int64 clip id and an Int32 share type under protocol id -6577. rs_shot_clip_shared
 * (-6576) carries a result and a remaining share time.
 */
using System;
public class rq_shot_clip_shared : XProtocol
{
    public Int64 shotClipID;
    public Int32 sharedType;

    public rq_shot_clip_shared()
    {
        m_Protocol = -6577;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref shotClipID);
        Sync(ref sharedType);
        SyncEnd(true);
    }
}
