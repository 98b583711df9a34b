/*
 * Syncs a byte result and then five lists: string titles and msgs, long param1, and int param2 and
 * readCount. The titles, msgs, param1 and param2 layout matches rs_login_event_data.
 */
using System.Collections.Generic;

// protocol 25642
public class rs_starterpack_list : XProtocol
{
    public byte result;
    public List<string> titles;
    public List<string> msgs;
    public List<long> param1;
    public List<int> param2;
    public List<int> readCount;

    public rs_starterpack_list()
    {
        m_Protocol = 25642;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref result);
        Sync(ref titles);
        Sync(ref msgs);
        Sync(ref param1);
        Sync(ref param2);
        Sync(ref readCount);
        SyncEnd(true);
    }
}
