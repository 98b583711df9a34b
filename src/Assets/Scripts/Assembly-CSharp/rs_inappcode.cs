// protocol 28161
public class rs_inappcode : XProtocol
{
    public string inappcode;

    public rs_inappcode()
    {
        m_Protocol = 28161;
    }

    public override void Sync()
    {
        SyncBegin(true);
        // The single string inappcode is the only value synced.
        Sync(ref inappcode);
        SyncEnd(true);
    }
}
