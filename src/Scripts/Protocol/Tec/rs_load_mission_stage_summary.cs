using System;
using System.Collections.Generic;
public class rs_load_mission_stage_summary : XProtocol
{
    // List of the group #
    public List<Int16> groups;
    // List of the last stage # from group
    public List<Int16> laststages;

    public rs_load_mission_stage_summary()
    {
        m_Protocol = -6589;
    }

    public override void Sync()
    {
        SyncBegin(true);
        // Nothing here checks that groups and laststages have the same length.
        Sync(ref groups);
        Sync(ref laststages);
        SyncEnd(true);
    }
}
