/*
 * Carries a finished stage under protocol id -6586, synced in this order: group and stage ids, a
 * signed-byte star count, an Int32 gold amount and an Int32 item list.
 */
using System;
using System.Collections.Generic;
public class rs_mission_stage_complete : XProtocol
{
    public Int16 groupid;
    public Int16 stageid;
    public SByte stars;
    public Int32 goldamount;
    public List<Int32> items;

    public rs_mission_stage_complete()
    {
        m_Protocol = -6586;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref groupid);
        Sync(ref stageid);
        Sync(ref stars);
        Sync(ref goldamount);
        Sync(ref items);
        SyncEnd(true);
    }
}
