// protocol 23305
public class rq_enter_background : XProtocol
{
    /// <summary>
    /// The single int synced; rq_enter_foreground syncs no fields at all.
    /// </summary>
    public int param;

    public rq_enter_background()
    {
        m_Protocol = 23305;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref param);
        SyncEnd(true);
    }
}
