/*
 * Holds two int lists, clientMajorVer and clientMinorVer, and syncs major before minor.
 * rq_account_create and rq_device_info carry these as single ints rather than lists.
 */
using System.Collections.Generic;

// protocol 25602
public class rs_version : XProtocol
{
    public List<int> clientMajorVer;
    public List<int> clientMinorVer;

    public rs_version()
    {
        m_Protocol = 25602;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref clientMajorVer);
        Sync(ref clientMinorVer);
        SyncEnd(true);
    }
}
