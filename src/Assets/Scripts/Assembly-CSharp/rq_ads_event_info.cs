// protocol 15396
public class rq_ads_event_info : XProtocol
{
    public rq_ads_event_info()
    {
        m_Protocol = 15396;
    }

    /// <summary>
    /// Carries no fields, so SyncBegin and SyncEnd wrap an empty body.
    /// </summary>
    public override void Sync()
    {
        SyncBegin(true);

        SyncEnd(true);
    }
}
