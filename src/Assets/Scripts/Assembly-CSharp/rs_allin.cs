// protocol 25638
public class rs_allin : XProtocol
{
    public int shopIndex;
    public string imgLink;
    public long rechargeGold;
    public int shopIndex2;
    public string imgLink2;

    public rs_allin()
    {
        m_Protocol = 25638;
    }

    /// <summary>
    /// Syncs two shop index and image link pairs, with the long rechargeGold placed between them:
    /// shopIndex, imgLink, rechargeGold, shopIndex2, imgLink2.
    /// </summary>
    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref shopIndex);
        Sync(ref imgLink);
        Sync(ref rechargeGold);
        Sync(ref shopIndex2);
        Sync(ref imgLink2);
        SyncEnd(true);
    }
}
