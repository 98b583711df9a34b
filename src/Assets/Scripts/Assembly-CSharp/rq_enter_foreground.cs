// protocol 23306
public class rq_enter_foreground : XProtocol
{
    public rq_enter_foreground()
    {
        m_Protocol = 23306;
    }

    /// <summary>
    /// Unlike rq_enter_background, this class has no param; nothing is synced between SyncBegin and
    /// SyncEnd.
    /// </summary>
    public override void Sync()
    {
        SyncBegin(true);

        SyncEnd(true);
    }
}
