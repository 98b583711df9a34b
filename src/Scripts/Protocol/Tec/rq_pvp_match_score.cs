/*
 * Carries one Int32 match result, coded as the field comment lists, under protocol id -6602.
 */
using System;
public class rq_pvp_match_score : XProtocol
{
    // 1 : Draw, 2 : Loss
    public Int32 result;

    public rq_pvp_match_score()
    {
        m_Protocol = -6602;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref result);
        SyncEnd(true);
    }
}
