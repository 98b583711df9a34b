// protocol 28163
public class rs_open_transaction : XProtocol
{
    public byte result;
    public int tranid;
    public string itemcode;
    public string marketpid;
    public long receiverid;

    public rs_open_transaction()
    {
        m_Protocol = 28163;
    }

    /// <summary>
    /// result (byte), tranid, itemcode, marketpid and receiverid are synced in that order.
    /// </summary>
    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref result);
        Sync(ref tranid);
        Sync(ref itemcode);
        Sync(ref marketpid);
        Sync(ref receiverid);
        SyncEnd(true);
    }
}
