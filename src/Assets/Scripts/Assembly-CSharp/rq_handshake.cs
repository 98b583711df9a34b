// protocol 25610
public class rq_handshake : XProtocol
{
    public rq_handshake()
    {
        m_Protocol = 25610;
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
