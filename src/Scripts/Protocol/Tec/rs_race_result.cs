/*
 * Carries winnerSerial then secondSerial, both Int64, under protocol id -6598.
 */
using System;
public class rs_race_result : XProtocol
{
    // 승자
    public Int64 winnerSerial;
    public Int64 secondSerial;

    public rs_race_result()
    {
        m_Protocol = -6598;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref winnerSerial);
        Sync(ref secondSerial);
        SyncEnd(true);
    }
}
