/*
 * Holds Int64 user serials and Int32 scores as two lists, serials first, under protocol id -6600.
 * Their lengths are not checked against each other here.
 */
using System;
using System.Collections.Generic;
public class rs_race_match_info : XProtocol
{
    public List<Int64> userSerial;
    public List<Int32> score;

    public rs_race_match_info()
    {
        m_Protocol = -6600;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref userSerial);
        Sync(ref score);
        SyncEnd(true);
    }
}
