// protocol 28180
public class rq_use_coupon : XProtocol
{
    /// <summary>
    /// The only field, a string, synced between SyncBegin and SyncEnd.
    /// </summary>
    public string couponcode;

    public rq_use_coupon()
    {
        m_Protocol = 28180;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref couponcode);
        SyncEnd(true);
    }
}
