// protocol 25632
public class rq_save_user : XProtocol
{
    public rq_save_user()
    {
        m_Protocol = 25632;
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
