/*
 * Carries an Int32 result and a user serial, then fourteen lists, under protocol id -6591. There
 * is one list for each field of rq_save_shot_clip, in that same order. Nothing in this class
 * checks that the lists have equal lengths. Code that pairs entry i across the lists depends on
 * the other side keeping them aligned.
 */
using System;
using System.Collections.Generic;
public class rs_load_shot_clip : XProtocol
{
    public Int32 result;
    public Int64 userSerial;
    public List<Int32> matchTypeVec;
    public List<Int32> gameTypeVec;
    public List<Int32> versionVec;
    public List<Int32> categoryVec;
    public List<Int32> resultVec;
    public List<String> patternVec;
    public List<String> shotdataVec;
    public List<Single> cueballXVec;
    public List<Single> cueballYVec;
    public List<Single> target1XVec;
    public List<Single> target1YVec;
    public List<Single> target2XVec;
    public List<Single> target2YVec;
    public List<Int32> playDateVec;

    public rs_load_shot_clip()
    {
        m_Protocol = -6591;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref result);
        Sync(ref userSerial);
        Sync(ref matchTypeVec);
        Sync(ref gameTypeVec);
        Sync(ref versionVec);
        Sync(ref categoryVec);
        Sync(ref resultVec);
        Sync(ref patternVec);
        Sync(ref shotdataVec);
        Sync(ref cueballXVec);
        Sync(ref cueballYVec);
        Sync(ref target1XVec);
        Sync(ref target1YVec);
        Sync(ref target2XVec);
        Sync(ref target2YVec);
        Sync(ref playDateVec);
        SyncEnd(true);
    }
}
