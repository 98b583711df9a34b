// protocol 25604
public class rq_account_create : XProtocol
{
    public string account;
    public string pw;
    public int OSType;
    public int clientMajorVer;
    public int clientMinorVer;
    public string deviceModel;

    /// <summary>
    /// Stores the id 25604 in the inherited m_Protocol field; every class here sets its own id this
    /// way.
    /// </summary>
    public rq_account_create()
    {
        m_Protocol = 25604;
    }

    /// <summary>
    /// Hands each field to Sync by ref, between SyncBegin and SyncEnd, so Sync may both read and
    /// assign it.
    /// </summary>
    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref account);
        Sync(ref pw);
        Sync(ref OSType);
        Sync(ref clientMajorVer);
        Sync(ref clientMinorVer);
        Sync(ref deviceModel);
        SyncEnd(true);
    }
}
