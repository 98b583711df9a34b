/*
 * Carries the group, stage and step ids followed by a signed-byte result, synced in that order
 * under protocol id -6588. rs_step_mission_stage (-6587) carries the same ids and adds tryremains
 * before result.
 */
using System;
public class rq_step_mission_stage : XProtocol
{
    public Int16 groupid;
    public Int16 stageid;
    public SByte stepid;
    // 0: SUCCESS
    public SByte result;

    public rq_step_mission_stage()
    {
        m_Protocol = -6588;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref groupid);
        Sync(ref stageid);
        Sync(ref stepid);
        Sync(ref result);
        SyncEnd(true);
    }
}
