// protocol 23303
public class rq_register_push_group : XProtocol
{
    public long userid;
    public int groupid;

    public rq_register_push_group()
    {
        m_Protocol = 23303;
    }

    /// <summary>
    /// Same userid and groupid fields, in the same order, as rq_unregister_push_group; only
    /// m_Protocol tells the two classes apart.
    /// </summary>
    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref userid);
        Sync(ref groupid);
        SyncEnd(true);
    }
}
