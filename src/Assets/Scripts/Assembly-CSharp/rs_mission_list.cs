/*
 * Holds three lists, int index and amount and sbyte isTaken, and syncs them by ref in that order
 * between SyncBegin and SyncEnd.
 */
using System.Collections.Generic;

// protocol 26114
public class rs_mission_list : XProtocol
{
    public List<int> index;
    public List<int> amount;
    public List<sbyte> isTaken;

    public rs_mission_list()
    {
        m_Protocol = 26114;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref index);
        Sync(ref amount);
        Sync(ref isTaken);
        SyncEnd(true);
    }
}
