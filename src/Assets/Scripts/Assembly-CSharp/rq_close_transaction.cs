// protocol 28164
public class rq_close_transaction : XProtocol
{
    public int tranid;
    public sbyte resultcode;

    public rq_close_transaction()
    {
        m_Protocol = 28164;
    }

    /// <summary>
    /// tranid is synced before resultcode; rs_open_transaction and the receipt classes also carry
    /// an int tranid.
    /// </summary>
    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref tranid);
        Sync(ref resultcode);
        SyncEnd(true);
    }
}
