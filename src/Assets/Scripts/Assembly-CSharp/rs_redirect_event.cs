/*
 * Holds seven lists, int types, string imgUrl and linkUrl, int param1 and param2, and long
 * beginDate and endDate, and syncs them by ref in that order. The layout matches
 * rs_cross_promotion except that linkUrl takes the place of storeUrl and there is no metaData
 * list.
 */
using System.Collections.Generic;

// protocol 25640
public class rs_redirect_event : XProtocol
{
    public List<int> types;
    public List<string> imgUrl;
    public List<string> linkUrl;
    public List<int> param1;
    public List<int> param2;
    public List<long> beginDate;
    public List<long> endDate;

    public rs_redirect_event()
    {
        m_Protocol = 25640;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref types);
        Sync(ref imgUrl);
        Sync(ref linkUrl);
        Sync(ref param1);
        Sync(ref param2);
        Sync(ref beginDate);
        Sync(ref endDate);
        SyncEnd(true);
    }
}
