// protocol 26369
public class rq_roulette : XProtocol
{
    /// <summary>
    /// The single int synced between SyncBegin and SyncEnd.
    /// </summary>
    public int index;

    public rq_roulette()
    {
        m_Protocol = 26369;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref index);
        SyncEnd(true);
    }
}
