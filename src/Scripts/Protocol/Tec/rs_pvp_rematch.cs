/*
 * Carries the winner's Int64 serial and an Int32 result under protocol id -6603.
 */
using System;
public class rs_pvp_rematch : XProtocol
{
    public Int64 winnerSerial;
    public Int32 result;

    public rs_pvp_rematch()
    {
        m_Protocol = -6603;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref winnerSerial);
        Sync(ref result);
        SyncEnd(true);
    }
}
