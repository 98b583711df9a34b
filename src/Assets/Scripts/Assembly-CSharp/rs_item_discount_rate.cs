/*
 * Holds five int lists, shopIndex, shopGroupType, cost, discountCost and discountRate, and syncs
 * them by ref in that order. Each is its own List, so nothing in this class ties their lengths
 * together.
 */
using System.Collections.Generic;

// protocol 15393
public class rs_item_discount_rate : XProtocol
{
    public List<int> shopIndex;
    public List<int> shopGroupType;
    public List<int> cost;
    public List<int> discountCost;
    public List<int> discountRate;

    public rs_item_discount_rate()
    {
        m_Protocol = 15393;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref shopIndex);
        Sync(ref shopGroupType);
        Sync(ref cost);
        Sync(ref discountCost);
        Sync(ref discountRate);
        SyncEnd(true);
    }
}
