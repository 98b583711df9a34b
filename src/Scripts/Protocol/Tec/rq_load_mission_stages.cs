/*
 * Carries one Int16 group id under protocol id -6585. The field is passed by ref between SyncBegin
 * and SyncEnd, so the same Sync method can either fill it or read it.
 */
using System;
public class rq_load_mission_stages : XProtocol
{
    // Group to have its information loaded.
    public Int16 groupid;

    public rq_load_mission_stages()
    {
        m_Protocol = -6585;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref groupid);
        SyncEnd(true);
    }
}
