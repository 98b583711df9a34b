// protocol 28160
public class rq_inappcode : XProtocol
{
    public rq_inappcode()
    {
        m_Protocol = 28160;
    }

    /// <summary>
    /// Empty body; the id in m_Protocol is all this class sets.
    /// </summary>
    public override void Sync()
    {
        SyncBegin(true);

        SyncEnd(true);
    }
}
