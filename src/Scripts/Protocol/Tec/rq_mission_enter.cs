/*
 * Declares rq_enter_single_game, which carries a signed-byte mode and an Int16 stage id under
 * protocol id -6582. The mode is synced before the stage id.
 */
using System;
public class rq_enter_single_game : XProtocol
{
    // 0 -> Self, 1 -> Skill, 2 -> 2P
    public SByte type;
    public Int16 stageid;

    public rq_enter_single_game()
    {
        m_Protocol = -6582;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref type);
        Sync(ref stageid);
        SyncEnd(true);
    }
}
