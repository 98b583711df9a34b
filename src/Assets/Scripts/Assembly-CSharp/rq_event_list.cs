// protocol 25643
public class rq_event_list : XProtocol
{
    public rq_event_list()
    {
        m_Protocol = 25643;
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
