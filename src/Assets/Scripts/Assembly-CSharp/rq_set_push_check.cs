// protocol 23315
public class rq_set_push_check : XProtocol
{
    public long userid;
    public sbyte check;

    public rq_set_push_check()
    {
        m_Protocol = 23315;
    }

    /// <summary>
    /// userid (long) is synced first, then check (sbyte).
    /// </summary>
    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref userid);
        Sync(ref check);
        SyncEnd(true);
    }
}
