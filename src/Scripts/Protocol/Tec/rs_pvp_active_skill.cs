/*
 * Lists a user's active characters as three Int32 lists (index, grade, level) after the user
 * serial, under protocol id -6533. It has the same layout as rs_pvp_char_info and differs only in
 * the id.
 */
using System;
using System.Collections.Generic;
public class rs_pvp_active_skill : XProtocol
{
    public Int64 userSerial;
    public List<Int32> actCharIndex;
    public List<Int32> actCharGrade;
    public List<Int32> actCharLevel;

    public rs_pvp_active_skill()
    {
        m_Protocol = -6533;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref userSerial);
        Sync(ref actCharIndex);
        Sync(ref actCharGrade);
        Sync(ref actCharLevel);
        SyncEnd(true);
    }
}
