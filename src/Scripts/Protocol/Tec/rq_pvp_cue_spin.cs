/*
 * Carries the cue hit point and the cue position as four Single values under protocol id -6596. X
 * comes before Y, and the hit point comes before the position. rq_pvp_cue_spin_b has the same four
 * names as byte lists.
 */
using System;
public class rq_pvp_cue_spin : XProtocol
{
    public Single hitPointX;
    public Single hitPointY;
    public Single cuePosX;
    public Single cuePosY;

    public rq_pvp_cue_spin()
    {
        m_Protocol = -6596;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref hitPointX);
        Sync(ref hitPointY);
        Sync(ref cuePosX);
        Sync(ref cuePosY);
        SyncEnd(true);
    }
}
