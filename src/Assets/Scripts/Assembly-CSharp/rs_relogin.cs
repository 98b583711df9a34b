// protocol 28417
public class rs_relogin : XProtocol
{
    public rs_relogin()
    {
        m_Protocol = 28417;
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
