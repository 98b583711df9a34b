// protocol 25617
public class rs_device_info : XProtocol
{
    public int result;
    public int accountType;

    public rs_device_info()
    {
        m_Protocol = 25617;
    }

    /// <summary>
    /// result is synced first, then accountType; both are ints.
    /// </summary>
    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref result);
        Sync(ref accountType);
        SyncEnd(true);
    }
}
