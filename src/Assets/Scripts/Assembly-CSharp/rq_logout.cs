// protocol 25608
public class rq_logout : XProtocol
{
    public rq_logout()
    {
        m_Protocol = 25608;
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
