// protocol 25601
public class rq_version : XProtocol
{
    /// <summary>
    /// An int, unlike the sbyte osType in rq_register_push.
    /// </summary>
    public int OSType;

    public rq_version()
    {
        m_Protocol = 25601;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref OSType);
        SyncEnd(true);
    }
}
