using System;
using System.Collections.Generic;
public class rs_load_mission_stages : XProtocol
{
    // Group to have its information updated.
    public Int16 groupid;
    // List of valid stages information
    public List<Int16> stages;
    // List of active stage star count information
    public List<SByte> stars;

    public rs_load_mission_stages()
    {
        m_Protocol = -6584;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref groupid);
        // stages and stars are separate lists, and this class does not check that their counts
        // agree.
        Sync(ref stages);
        Sync(ref stars);
        SyncEnd(true);
    }
}
