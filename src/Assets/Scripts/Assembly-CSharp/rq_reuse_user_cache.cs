// protocol 25618
public class rq_reuse_user_cache : XProtocol
{
    public rq_reuse_user_cache()
    {
        m_Protocol = 25618;
    }

    /// <summary>
    /// Empty body; only SyncBegin and SyncEnd run.
    /// </summary>
    public override void Sync()
    {
        SyncBegin(true);

        SyncEnd(true);
    }
}
