// protocol 28182
public class rq_coupon_all : XProtocol
{
    public rq_coupon_all()
    {
        m_Protocol = 28182;
    }

    /// <summary>
    /// No fields are synced; the body between SyncBegin and SyncEnd is empty.
    /// </summary>
    public override void Sync()
    {
        SyncBegin(true);

        SyncEnd(true);
    }
}
