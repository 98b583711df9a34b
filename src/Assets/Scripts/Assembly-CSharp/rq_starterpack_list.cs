// protocol 25641
public class rq_starterpack_list : XProtocol
{
    public rq_starterpack_list()
    {
        m_Protocol = 25641;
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
