// protocol 25636
public class rq_advertisement_finish : XProtocol
{
    public rq_advertisement_finish()
    {
        m_Protocol = 25636;
    }

    /// <summary>
    /// Empty between SyncBegin and SyncEnd; the id in m_Protocol is the only data this class sets.
    /// </summary>
    public override void Sync()
    {
        SyncBegin(true);

        SyncEnd(true);
    }
}
