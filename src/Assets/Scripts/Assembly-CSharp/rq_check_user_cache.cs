// protocol 25620
public class rq_check_user_cache : XProtocol
{
    public long userSerial;
    /// <summary>
    /// A signed byte, synced right after userSerial.
    /// </summary>
    public sbyte isDirty;

    public rq_check_user_cache()
    {
        m_Protocol = 25620;
    }

    /// <summary>
    /// userSerial goes first, then isDirty; swapping these calls changes the sequence Sync
    /// receives.
    /// </summary>
    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref userSerial);
        Sync(ref isDirty);
        SyncEnd(true);
    }
}
