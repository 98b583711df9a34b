// protocol 25613
public class rq_device_info : XProtocol
{
    public int OSType;
    public int clientMajorVer;
    public int clientMinorVer;
    public string deviceModel;
    public string email;
    public string phoneNumber;
    public string OSVersion;
    public string deviceID;

    public rq_device_info()
    {
        m_Protocol = 25613;
    }

    /// <summary>
    /// Begins with the same OSType, version and deviceModel sequence as rq_account_create, then
    /// adds email, phoneNumber, OSVersion and deviceID; OSVersion is a string while OSType is an
    /// int.
    /// </summary>
    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref OSType);
        Sync(ref clientMajorVer);
        Sync(ref clientMinorVer);
        Sync(ref deviceModel);
        Sync(ref email);
        Sync(ref phoneNumber);
        Sync(ref OSVersion);
        Sync(ref deviceID);
        SyncEnd(true);
    }
}
