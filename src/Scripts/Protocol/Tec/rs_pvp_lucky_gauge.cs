/*
 * Pairs a user serial with an Int32 lucky gauge value, synced in that order under protocol id
 * -6534.
 */
using System;
public class rs_pvp_lucky_gauge : XProtocol
{
    public Int64 userSerial;
    public Int32 luckyGauge;

    public rs_pvp_lucky_gauge()
    {
        m_Protocol = -6534;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref userSerial);
        Sync(ref luckyGauge);
        SyncEnd(true);
    }
}
