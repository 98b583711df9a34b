// protocol 23297
public class rq_register_push : XProtocol
{
    public string registeredId;
    /// <summary>
    /// An sbyte here, while OSType in rq_version and rq_device_info is an int.
    /// </summary>
    public sbyte osType;

    public rq_register_push()
    {
        m_Protocol = 23297;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref registeredId);
        Sync(ref osType);
        SyncEnd(true);
    }
}
