// protocol 25606
public class rq_login : XProtocol
{
    /// <summary>
    /// A long; rs_login also syncs a long userSerial.
    /// </summary>
    public long userSerial;

    public rq_login()
    {
        m_Protocol = 25606;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref userSerial);
        SyncEnd(true);
    }
}
