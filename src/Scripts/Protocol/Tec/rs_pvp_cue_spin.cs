/*
 * Carries the four Single spin values of rq_pvp_cue_spin after an Int64 user serial, under
 * protocol id -6595. rs_pvp_cue_spin_b holds the same names as byte lists.
 */
using System;
public class rs_pvp_cue_spin : XProtocol
{
    public Int64 userSerial;
    public Single hitPointX;
    public Single hitPointY;
    public Single cuePosX;
    public Single cuePosY;

    public rs_pvp_cue_spin()
    {
        m_Protocol = -6595;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref userSerial);
        Sync(ref hitPointX);
        Sync(ref hitPointY);
        Sync(ref cuePosX);
        Sync(ref cuePosY);
        SyncEnd(true);
    }
}
