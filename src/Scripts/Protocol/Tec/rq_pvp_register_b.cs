/*
 * Carries two Int32 stage values under protocol id -6537: battleStage first, then eventStage. The
 * order of the two Sync calls fixes which value comes first.
 */
using System;
public class rq_pvp_register_b : XProtocol
{
    public Int32 battleStage;
    public Int32 eventStage;

    public rq_pvp_register_b()
    {
        m_Protocol = -6537;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref battleStage);
        Sync(ref eventStage);
        SyncEnd(true);
    }
}
