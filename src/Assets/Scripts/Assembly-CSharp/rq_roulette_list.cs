// protocol 26371
public class rq_roulette_list : XProtocol
{
    public rq_roulette_list()
    {
        m_Protocol = 26371;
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
