/*
 * Carries a shot outcome under protocol id -6546. It holds two Int32 counters, contectBall and
 * cushionBall, then an Int32 ballInfo list, then byte lists for table and ball direction.
 * rs_pvp_shot_result_b has the same fields after a user serial.
 */
using System;
using System.Collections.Generic;
public class rq_pvp_shot_result_b : XProtocol
{
    public Int32 contectBall;
    public Int32 cushionBall;
    public List<Int32> ballInfo;
    public List<Byte> tableInfo;
    public List<Byte> ballDirInfo;

    public rq_pvp_shot_result_b()
    {
        m_Protocol = -6546;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref contectBall);
        Sync(ref cushionBall);
        Sync(ref ballInfo);
        Sync(ref tableInfo);
        Sync(ref ballDirInfo);
        SyncEnd(true);
    }
}
