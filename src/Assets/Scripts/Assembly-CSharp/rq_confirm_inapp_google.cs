// protocol 28167
public class rq_confirm_inapp_google : XProtocol
{
    public sbyte market;
    public string marketpid;
    public int tranid;
    public string receipt;
    public string signature;

    public rq_confirm_inapp_google()
    {
        m_Protocol = 28167;
    }

    /// <summary>
    /// Same five fields, types and order as rq_confirm_inapp_google_promotion; only the id in
    /// m_Protocol differs, 28167 here.
    /// </summary>
    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref market);
        Sync(ref marketpid);
        Sync(ref tranid);
        Sync(ref receipt);
        Sync(ref signature);
        SyncEnd(true);
    }
}
