// protocol 15397
public class rs_ads_event_info : XProtocol
{
    public int remainCount;
    public int totalCount;
    public int maxCount;
    public int scale;
    /// <summary>
    /// The only long here; the four counts before it are ints.
    /// </summary>
    public long remainTime;

    public rs_ads_event_info()
    {
        m_Protocol = 15397;
    }

    /// <summary>
    /// The four int fields are synced first and remainTime last.
    /// </summary>
    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref remainCount);
        Sync(ref totalCount);
        Sync(ref maxCount);
        Sync(ref scale);
        Sync(ref remainTime);
        SyncEnd(true);
    }
}
