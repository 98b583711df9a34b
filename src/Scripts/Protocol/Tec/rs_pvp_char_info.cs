/*
 * Gives a user's characters as Int32 index, grade and level lists after the user serial, under
 * protocol id -6531. rs_pvp_active_skill has the same layout under -6533.
 */
using System;
using System.Collections.Generic;
public class rs_pvp_char_info : XProtocol
{
    public Int64 userSerial;
    public List<Int32> charIndex;
    public List<Int32> charGrade;
    public List<Int32> charLevel;

    public rs_pvp_char_info()
    {
        m_Protocol = -6531;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref userSerial);
        Sync(ref charIndex);
        Sync(ref charGrade);
        Sync(ref charLevel);
        SyncEnd(true);
    }
}
