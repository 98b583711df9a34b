// protocol 23299
public class rq_unregister_push : XProtocol
{
    public rq_unregister_push()
    {
        m_Protocol = 23299;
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
