// protocol 25603
public class rs_force_disconnect : XProtocol
{
    public byte reason;

    public rs_force_disconnect()
    {
        m_Protocol = 25603;
    }

    public override void Sync()
    {
        SyncBegin(true);
        // A byte, so 0 to 255; it is the only value synced.
        Sync(ref reason);
        SyncEnd(true);
    }
}
