/*
 * Holds one shot clip as flat fields under protocol id -6594, synced in declaration order. These
 * are five Int32 codes, two strings, six Single coordinates for the cue ball and two targets, and
 * an Int32 playDate. rs_load_shot_clip carries the same fields as lists in the same order.
 * rs_save_shot_clip (-6593) carries a single Int32 result.
 */
using System;
public class rq_save_shot_clip : XProtocol
{
    public Int32 matchType;
    public Int32 gameType;
    public Int32 version;
    public Int32 category;
    public Int32 result;
    public String pattern;
    public String shotdata;
    public Single cueballX;
    public Single cueballY;
    public Single target1X;
    public Single target1Y;
    public Single target2X;
    public Single target2Y;
    public Int32 playDate;

    public rq_save_shot_clip()
    {
        m_Protocol = -6594;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref matchType);
        Sync(ref gameType);
        Sync(ref version);
        Sync(ref category);
        Sync(ref result);
        Sync(ref pattern);
        Sync(ref shotdata);
        Sync(ref cueballX);
        Sync(ref cueballY);
        Sync(ref target1X);
        Sync(ref target1Y);
        Sync(ref target2X);
        Sync(ref target2Y);
        Sync(ref playDate);
        SyncEnd(true);
    }
}
