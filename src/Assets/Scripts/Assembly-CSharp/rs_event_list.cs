/*
 * Holds three lists, int eventIndex and long beginDate and endDate, and syncs them by ref one
 * after another in that order between SyncBegin and SyncEnd.
 */
using System.Collections.Generic;

// protocol 25644
public class rs_event_list : XProtocol
{
    public List<int> eventIndex;
    public List<long> beginDate;
    public List<long> endDate;

    public rs_event_list()
    {
        m_Protocol = 25644;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref eventIndex);
        Sync(ref beginDate);
        Sync(ref endDate);
        SyncEnd(true);
    }
}
