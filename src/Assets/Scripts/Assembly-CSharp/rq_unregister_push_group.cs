// protocol 23304
public class rq_unregister_push_group : XProtocol
{
    public long userid;
    public int groupid;

    public rq_unregister_push_group()
    {
        m_Protocol = 23304;
    }

    /// <summary>
    /// Field for field, the same as rq_register_push_group; only m_Protocol, 23304 against 23303,
    /// differs.
    /// </summary>
    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref userid);
        Sync(ref groupid);
        SyncEnd(true);
    }
}
