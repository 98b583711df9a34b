/*
 * Carries the group, stage and step ids of rq_step_mission_stage plus an unsigned tryremains byte,
 * under protocol id -6587. tryremains is synced before the signed result and, being a Byte, ranges
 * from 0 to 255.
 */
using System;
public class rs_step_mission_stage : XProtocol
{
    public Int16 groupid;
    public Int16 stageid;
    public SByte stepid;
    // How many retries left for fail
    public Byte tryremains;
    // 0: SUCCESS, 1: FAILED
    public SByte result;

    public rs_step_mission_stage()
    {
        m_Protocol = -6587;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref groupid);
        Sync(ref stageid);
        Sync(ref stepid);
        Sync(ref tryremains);
        Sync(ref result);
        SyncEnd(true);
    }
}
