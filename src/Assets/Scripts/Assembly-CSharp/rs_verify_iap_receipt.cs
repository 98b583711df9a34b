// protocol 28170
public class rs_verify_iap_receipt : XProtocol
{
    /// <summary>
    /// An int here, while the result fields in rs_confirm_inapp_google and rs_use_coupon are
    /// sbytes.
    /// </summary>
    public int result;
    public string marketpid;
    public int tranid;
    public sbyte market;
    public string receipt;
    public string marketorderid;
    public long receiverid;

    public rs_verify_iap_receipt()
    {
        m_Protocol = 28170;
    }

    /// <summary>
    /// Seven fields are synced in declaration order; unlike rq_verify_iap_receipt, market comes
    /// after tranid, and marketorderid sits between receipt and receiverid.
    /// </summary>
    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref result);
        Sync(ref marketpid);
        Sync(ref tranid);
        Sync(ref market);
        Sync(ref receipt);
        Sync(ref marketorderid);
        Sync(ref receiverid);
        SyncEnd(true);
    }
}
