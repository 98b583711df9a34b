// protocol 28169
public class rq_verify_iap_receipt : XProtocol
{
    public sbyte market;
    public string marketpid;
    public int tranid;
    public string receipt;
    public string auxinfo;
    public long receiverid;

    public rq_verify_iap_receipt()
    {
        m_Protocol = 28169;
    }

    /// <summary>
    /// Shares market, marketpid, tranid and receipt with rq_confirm_inapp_google, but after receipt
    /// it syncs auxinfo and receiverid in place of signature.
    /// </summary>
    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref market);
        Sync(ref marketpid);
        Sync(ref tranid);
        Sync(ref receipt);
        Sync(ref auxinfo);
        Sync(ref receiverid);
        SyncEnd(true);
    }
}
