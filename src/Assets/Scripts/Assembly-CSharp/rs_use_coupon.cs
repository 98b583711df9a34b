// protocol 28181
public class rs_use_coupon : XProtocol
{
    public sbyte result;
    public int couponGroup;

    public rs_use_coupon()
    {
        m_Protocol = 28181;
    }

    public override void Sync()
    {
        // result, an sbyte, is synced before the int couponGroup.
        SyncBegin(true);
        Sync(ref result);
        Sync(ref couponGroup);
        SyncEnd(true);
    }
}
