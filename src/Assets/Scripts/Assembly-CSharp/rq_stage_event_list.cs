// protocol 25621
public class rq_stage_event_list : XProtocol
{
    public rq_stage_event_list()
    {
        m_Protocol = 25621;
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
