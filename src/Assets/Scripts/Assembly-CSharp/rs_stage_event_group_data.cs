/*
 * Holds six lists, int id, eventType, maxCount and count and long beginDate and endDate, and syncs
 * them by ref in that order. Each list has its own Sync call, so their lengths are never compared
 * here.
 */
using System.Collections.Generic;

// protocol 25622
public class rs_stage_event_group_data : XProtocol
{
    public List<int> id;
    public List<int> eventType;
    public List<int> maxCount;
    public List<int> count;
    public List<long> beginDate;
    public List<long> endDate;

    public rs_stage_event_group_data()
    {
        m_Protocol = 25622;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref id);
        Sync(ref eventType);
        Sync(ref maxCount);
        Sync(ref count);
        Sync(ref beginDate);
        Sync(ref endDate);
        SyncEnd(true);
    }
}
