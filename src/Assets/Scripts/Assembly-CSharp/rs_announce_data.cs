/*
 * Holds two List fields from this namespace, types (int) and texts (string), and passes each whole
 * list to Sync by ref, types first.
 */
using System.Collections.Generic;

// protocol 25612
public class rs_announce_data : XProtocol
{
    public List<int> types;
    public List<string> texts;

    public rs_announce_data()
    {
        m_Protocol = 25612;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref types);
        Sync(ref texts);
        SyncEnd(true);
    }
}
