// protocol 23302
public class rq_send_push : XProtocol
{
    public long userid;
    public int groupid;
    /// <summary>
    /// An unsigned byte, so it holds 0 to 255; osType and dupcheck are signed bytes.
    /// </summary>
    public byte badge;
    public string sound;
    public int timeafter;
    public string message;
    public sbyte osType;
    public sbyte dupcheck;

    public rq_send_push()
    {
        m_Protocol = 23302;
    }

    /// <summary>
    /// Eight fields synced in declaration order, opening with userid and groupid just as
    /// rq_register_push_group does.
    /// </summary>
    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref userid);
        Sync(ref groupid);
        Sync(ref badge);
        Sync(ref sound);
        Sync(ref timeafter);
        Sync(ref message);
        Sync(ref osType);
        Sync(ref dupcheck);
        SyncEnd(true);
    }
}
