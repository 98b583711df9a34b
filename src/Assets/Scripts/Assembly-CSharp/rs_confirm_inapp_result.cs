// protocol 28165
public class rs_confirm_inapp_result : XProtocol
{
    /// <summary>
    /// An unsigned byte, unlike the sbyte result in rs_confirm_inapp_google.
    /// </summary>
    public byte result;
    public string itemcode;
    public string marketpid;
    public int tranid;
    public int gemcount;
    public string currency;
    /// <summary>
    /// The only float in these classes, synced between currency and receiverid.
    /// </summary>
    public float price;
    public long receiverid;
    public string nickname;

    public rs_confirm_inapp_result()
    {
        m_Protocol = 28165;
    }

    /// <summary>
    /// Nine fields synced in declaration order; tranid, marketpid and receiverid have the same
    /// types as in rs_open_transaction.
    /// </summary>
    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref result);
        Sync(ref itemcode);
        Sync(ref marketpid);
        Sync(ref tranid);
        Sync(ref gemcount);
        Sync(ref currency);
        Sync(ref price);
        Sync(ref receiverid);
        Sync(ref nickname);
        SyncEnd(true);
    }
}
