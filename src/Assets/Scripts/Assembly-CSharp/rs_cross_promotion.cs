/*
 * Holds eight lists and passes each by ref to Sync in declaration order: int types, string imgUrl,
 * storeUrl and metaData, int param1 and param2, and long beginDate and endDate. Each list goes
 * through its own Sync call, so this class never compares their lengths.
 */
using System.Collections.Generic;

// protocol 25639
public class rs_cross_promotion : XProtocol
{
    public List<int> types;
    public List<string> imgUrl;
    public List<string> storeUrl;
    public List<string> metaData;
    public List<int> param1;
    public List<int> param2;
    public List<long> beginDate;
    public List<long> endDate;

    public rs_cross_promotion()
    {
        m_Protocol = 25639;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref types);
        Sync(ref imgUrl);
        Sync(ref storeUrl);
        Sync(ref metaData);
        Sync(ref param1);
        Sync(ref param2);
        Sync(ref beginDate);
        Sync(ref endDate);
        SyncEnd(true);
    }
}
