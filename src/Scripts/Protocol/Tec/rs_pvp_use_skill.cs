/*
 * Puts an Int32 result ahead of the skill type and two parameters from rq_pvp_use_skill, under
 * protocol id -6570.
 */
using System;
public class rs_pvp_use_skill : XProtocol
{
    public Int32 result;
    public Int16 skillType;
    public Int32 param1;
    public Int32 param2;

    public rs_pvp_use_skill()
    {
        m_Protocol = -6570;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref result);
        Sync(ref skillType);
        Sync(ref param1);
        Sync(ref param2);
        SyncEnd(true);
    }
}
