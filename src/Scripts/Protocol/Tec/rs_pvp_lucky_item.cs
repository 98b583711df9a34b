/*
 * Lists items as five Int32 lists (type, index, amount and two parameters) under protocol id
 * -6532. No user serial is included, and nothing here checks that the lists have equal lengths.
 */
using System;
using System.Collections.Generic;
public class rs_pvp_lucky_item : XProtocol
{
    public List<Int32> itemType;
    public List<Int32> itemIndex;
    public List<Int32> itemAmount;
    public List<Int32> param1;
    public List<Int32> param2;

    public rs_pvp_lucky_item()
    {
        m_Protocol = -6532;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref itemType);
        Sync(ref itemIndex);
        Sync(ref itemAmount);
        Sync(ref param1);
        Sync(ref param2);
        SyncEnd(true);
    }
}
