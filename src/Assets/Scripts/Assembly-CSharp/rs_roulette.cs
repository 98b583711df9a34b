/*
 * Syncs one sbyte result and then six int lists, itemIndex, types, values, param1, param2 and
 * isRare, in that order. isRare is a list of ints rather than a list of bools or bytes.
 */
using System.Collections.Generic;

// protocol 26370
public class rs_roulette : XProtocol
{
    public sbyte result;
    public List<int> itemIndex;
    public List<int> types;
    public List<int> values;
    public List<int> param1;
    public List<int> param2;
    public List<int> isRare;

    public rs_roulette()
    {
        m_Protocol = 26370;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref result);
        Sync(ref itemIndex);
        Sync(ref types);
        Sync(ref values);
        Sync(ref param1);
        Sync(ref param2);
        Sync(ref isRare);
        SyncEnd(true);
    }
}
