/*
 * Carries the ten shot byte lists of rq_pvp_shot_b in the same order, under protocol id -6553. A
 * user serial comes before them and an Int64 remainTime comes after. Only these two are scalars.
 * Every shot value is a List<Byte> whose contents this class does not interpret.
 */
using System;
using System.Collections.Generic;
public class rs_pvp_shot_b : XProtocol
{
    public Int64 userSerial;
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
    public Int64 remainTime;

    public rs_pvp_shot_b()
    {
        m_Protocol = -6553;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref userSerial);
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
        Sync(ref remainTime);
        SyncEnd(true);
    }
}
