// protocol 15395
public class rs_ads_event : XProtocol
{
    public int result;
    public int rewardMoney;

    public rs_ads_event()
    {
        m_Protocol = 15395;
    }

    /// <summary>
    /// result is synced before rewardMoney; both are ints.
    /// </summary>
    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref result);
        Sync(ref rewardMoney);
        SyncEnd(true);
    }
}
