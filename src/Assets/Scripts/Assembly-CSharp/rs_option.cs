// protocol 25634
public class rs_option : XProtocol
{
    public int result;

    public rs_option()
    {
        m_Protocol = 25634;
    }

    /// <summary>
    /// The int result is the only value synced.
    /// </summary>
    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref result);
        SyncEnd(true);
    }
}
