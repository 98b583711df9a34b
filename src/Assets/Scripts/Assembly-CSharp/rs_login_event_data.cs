/*
 * Holds seven lists, int types, string titles and msgs, long param1, int param2, and long
 * beginDate and endDate, and syncs them by ref in that order between SyncBegin and SyncEnd.
 */
using System.Collections.Generic;

// protocol 25616
public class rs_login_event_data : XProtocol
{
    public List<int> types;
    public List<string> titles;
    public List<string> msgs;
    /// <summary>
    /// A long list, while param2 is an int list.
    /// </summary>
    public List<long> param1;
    public List<int> param2;
    public List<long> beginDate;
    public List<long> endDate;

    public rs_login_event_data()
    {
        m_Protocol = 25616;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref types);
        Sync(ref titles);
        Sync(ref msgs);
        Sync(ref param1);
        Sync(ref param2);
        Sync(ref beginDate);
        Sync(ref endDate);
        SyncEnd(true);
    }
}
