/*
 * Names a skill by an Int16 type with two Int32 parameters, under protocol id -6571.
 * rs_pvp_use_skill repeats these after an Int32 result.
 */
using System;
public class rq_pvp_use_skill : XProtocol
{
    public Int16 skillType;
    public Int32 param1;
    public Int32 param2;

    public rq_pvp_use_skill()
    {
        m_Protocol = -6571;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref skillType);
        Sync(ref param1);
        Sync(ref param2);
        SyncEnd(true);
    }
}
