/*
 * Describes one shot as ten byte lists, synced in declaration order under protocol id -6554. The
 * order is hit point, cue ball position, cue direction, power, shotParam, lineParam, then the two
 * additional parameters. rs_pvp_shot_b (-6553) carries the same ten lists after a user serial and
 * adds remainTime at the end.
 */
using System;
using System.Collections.Generic;
public class rq_pvp_shot_b : XProtocol
{
    public List<Byte> hitPointX;
    public List<Byte> hitPointY;
    public List<Byte> cueBallPosX;
    public List<Byte> cueBallPosY;
    public List<Byte> cueDir;
    public List<Byte> cuePower;
    public List<Byte> shotParam;
    public List<Byte> lineParam;
    public List<Byte> additionalParam1;
    public List<Byte> additionalParam2;

    public rq_pvp_shot_b()
    {
        m_Protocol = -6554;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref hitPointX);
        Sync(ref hitPointY);
        Sync(ref cueBallPosX);
        Sync(ref cueBallPosY);
        Sync(ref cueDir);
        Sync(ref cuePower);
        Sync(ref shotParam);
        Sync(ref lineParam);
        Sync(ref additionalParam1);
        Sync(ref additionalParam2);
        SyncEnd(true);
    }
}
