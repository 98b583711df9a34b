/*
 * Carries an Int32 result and a changed score, then table and ball-direction byte lists, under
 * protocol id -6535. The two lists have the same shape as in rs_pvp_shot_result_b.
 */
using System;
using System.Collections.Generic;
public class rs_pvp_second_chance : XProtocol
{
    public Int32 result;
    public Int32 changedScore;
    public List<Byte> tableInfo;
    public List<Byte> ballDirInfo;

    public rs_pvp_second_chance()
    {
        m_Protocol = -6535;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref result);
        Sync(ref changedScore);
        Sync(ref tableInfo);
        Sync(ref ballDirInfo);
        SyncEnd(true);
    }
}
