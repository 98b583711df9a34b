// protocol 23300
public class rs_unregister_push : XProtocol
{
    public sbyte result;

    public rs_unregister_push()
    {
        m_Protocol = 23300;
    }

    public override void Sync()
    {
        // The sbyte result is the only value synced.
        SyncBegin(true);
        Sync(ref result);
        SyncEnd(true);
    }
}
