// protocol 23298
public class rs_register_push : XProtocol
{
    public sbyte result;

    public rs_register_push()
    {
        m_Protocol = 23298;
    }

    /// <summary>
    /// The sbyte result is the only value synced.
    /// </summary>
    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref result);
        SyncEnd(true);
    }
}
