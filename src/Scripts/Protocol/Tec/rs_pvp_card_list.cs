/*
 * Describes a set of cards as twelve lists, synced in declaration order under protocol id -6572.
 * Element types differ from list to list. serial, index, turn, rune and runeValue are Int16, while
 * type, owner, eventOwner and eventType are SByte. Among the event parameters, eventParam1 is
 * Int16 but eventParam2 and eventParam3 are SByte.
 */
using System;
using System.Collections.Generic;
public class rs_pvp_card_list : XProtocol
{
    public List<Int16> serial;
    public List<Int16> index;
    public List<Int16> turn;
    public List<SByte> type;
    public List<SByte> owner;
    public List<SByte> eventOwner;
    public List<SByte> eventType;
    public List<Int16> eventParam1;
    public List<SByte> eventParam2;
    public List<SByte> eventParam3;
    public List<Int16> rune;
    public List<Int16> runeValue;

    public rs_pvp_card_list()
    {
        m_Protocol = -6572;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref serial);
        Sync(ref index);
        Sync(ref turn);
        Sync(ref type);
        Sync(ref owner);
        Sync(ref eventOwner);
        Sync(ref eventType);
        Sync(ref eventParam1);
        Sync(ref eventParam2);
        Sync(ref eventParam3);
        Sync(ref rune);
        Sync(ref runeValue);
        SyncEnd(true);
    }
}
