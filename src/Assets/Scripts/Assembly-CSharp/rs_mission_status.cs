/*
 * Syncs a single byte needrefresh and then three lists: int missions, int amounts and sbyte steps.
 * The plain byte goes first, ahead of all the lists.
 */
using System.Collections.Generic;

// protocol 25858
public class rs_mission_status : XProtocol
{
    public byte needrefresh;
    public List<int> missions;
    public List<int> amounts;
    public List<sbyte> steps;

    public rs_mission_status()
    {
        m_Protocol = 25858;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref needrefresh);
        Sync(ref missions);
        Sync(ref amounts);
        Sync(ref steps);
        SyncEnd(true);
    }
}
