// protocol 23301
public class rq_give_cross_app : XProtocol
{
    public string email;
    public string phoneNo;

    public rq_give_cross_app()
    {
        m_Protocol = 23301;
    }

    /// <summary>
    /// Two strings, synced email first and phoneNo second.
    /// </summary>
    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref email);
        Sync(ref phoneNo);
        SyncEnd(true);
    }
}
