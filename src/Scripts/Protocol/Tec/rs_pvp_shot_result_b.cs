/*
 * Has the same shot-result fields as rq_pvp_shot_result_b, preceded by a user serial, under
 * protocol id -6545. These are contectBall, cushionBall, the Int32 ballInfo list, and the table
 * and ball-direction byte lists.
 */
using System;
using System.Collections.Generic;
public class rs_pvp_shot_result_b : XProtocol
{
    public Int64 userSerial;
    public Int32 contectBall;
    public Int32 cushionBall;
    public List<Int32> ballInfo;
    public List<Byte> tableInfo;
    public List<Byte> ballDirInfo;

    public rs_pvp_shot_result_b()
    {
        m_Protocol = -6545;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref userSerial);
        Sync(ref contectBall);
        Sync(ref cushionBall);
        Sync(ref ballInfo);
        Sync(ref tableInfo);
        Sync(ref ballDirInfo);
        SyncEnd(true);
    }
}
