// protocol 28162
public class rq_open_transaction : XProtocol
{
    public sbyte market;
    public string itemcode;
    public long receiverid;

    public rq_open_transaction()
    {
        m_Protocol = 28162;
    }

    /// <summary>
    /// market (sbyte), itemcode (string) and receiverid (long) are synced in that order;
    /// rs_open_transaction carries the same itemcode and receiverid.
    /// </summary>
    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref market);
        Sync(ref itemcode);
        Sync(ref receiverid);
        SyncEnd(true);
    }
}
