/*
 * Identifies a mission step by group id (Int16), stage id (Int16) and step id (signed byte),
 * synced in that order under protocol id -6580. rq_step_mission_stage uses the same three fields.
 */
using System;
public class rq_retry_mission_stage : XProtocol
{
    public Int16 groupid;
    public Int16 stageid;
    public SByte stepid;

    public rq_retry_mission_stage()
    {
        m_Protocol = -6580;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref groupid);
        Sync(ref stageid);
        Sync(ref stepid);
        SyncEnd(true);
    }
}
