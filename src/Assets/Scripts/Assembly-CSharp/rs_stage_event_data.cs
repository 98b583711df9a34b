/*
 * Holds five lists, int stageIndex, eventIndex and groupID and long beginTime and endTime, and
 * syncs them by ref in that order between SyncBegin and SyncEnd.
 */
using System.Collections.Generic;

// protocol 25623
public class rs_stage_event_data : XProtocol
{
    public List<int> stageIndex;
    public List<int> eventIndex;
    public List<int> groupID;
    public List<long> beginTime;
    public List<long> endTime;

    public rs_stage_event_data()
    {
        m_Protocol = 25623;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref stageIndex);
        Sync(ref eventIndex);
        Sync(ref groupID);
        Sync(ref beginTime);
        Sync(ref endTime);
        SyncEnd(true);
    }
}
