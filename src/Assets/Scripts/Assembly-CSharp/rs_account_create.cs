// protocol 25605
public class rs_account_create : XProtocol
{
    public int result;

    public rs_account_create()
    {
        m_Protocol = 25605;
    }

    /// <summary>
    /// One int result is the only value passed to Sync.
    /// </summary>
    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref result);
        SyncEnd(true);
    }
}
