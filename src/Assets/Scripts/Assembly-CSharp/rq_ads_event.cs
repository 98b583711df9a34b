// protocol 15394
public class rq_ads_event : XProtocol
{
    public rq_ads_event()
    {
        m_Protocol = 15394;
    }

    /// <summary>
    /// No fields are synced; only SyncBegin and SyncEnd run.
    /// </summary>
    public override void Sync()
    {
        SyncBegin(true);

        SyncEnd(true);
    }
}
