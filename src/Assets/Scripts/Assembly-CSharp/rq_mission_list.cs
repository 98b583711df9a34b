// protocol 26113
public class rq_mission_list : XProtocol
{
    public rq_mission_list()
    {
        m_Protocol = 26113;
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
