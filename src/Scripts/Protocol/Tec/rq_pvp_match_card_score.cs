/*
 * Like rq_pvp_match_score, but adds a second Int32, cardResult, synced after result, and uses
 * protocol id -6575.
 */
using System;
public class rq_pvp_match_card_score : XProtocol
{
    // 1 : Draw, 2 : Loss
    public Int32 result;
    public Int32 cardResult;

    public rq_pvp_match_card_score()
    {
        m_Protocol = -6575;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref result);
        Sync(ref cardResult);
        SyncEnd(true);
    }
}
