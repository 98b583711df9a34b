// protocol 25630
public class rs_access_token : XProtocol
{
    public string token;

    public rs_access_token()
    {
        m_Protocol = 25630;
    }

    /// <summary>
    /// The single string token is the only value synced.
    /// </summary>
    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref token);
        SyncEnd(true);
    }
}
