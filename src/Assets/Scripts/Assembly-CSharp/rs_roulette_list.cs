/*
 * Syncs an int price and then two groups of six int lists: index, types, values, param1, param2
 * and isRare, followed by the same six names with a Hidden suffix. All thirteen values pass by ref
 * in declaration order between SyncBegin and SyncEnd, so the first group is always synced in full
 * before any Hidden list.
 */
using System.Collections.Generic;

// protocol 26372
public class rs_roulette_list : XProtocol
{
    public int price;
    public List<int> index;
    public List<int> types;
    public List<int> values;
    public List<int> param1;
    public List<int> param2;
    public List<int> isRare;
    /// <summary>
    /// From here on, the fields have the same types as the six before them, under names ending in
    /// Hidden.
    /// </summary>
    public List<int> indexHidden;
    public List<int> typesHidden;
    public List<int> valuesHidden;
    public List<int> param1Hidden;
    public List<int> param2Hidden;
    public List<int> isRareHidden;

    public rs_roulette_list()
    {
        m_Protocol = 26372;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref price);
        Sync(ref index);
        Sync(ref types);
        Sync(ref values);
        Sync(ref param1);
        Sync(ref param2);
        Sync(ref isRare);
        Sync(ref indexHidden);
        Sync(ref typesHidden);
        Sync(ref valuesHidden);
        Sync(ref param1Hidden);
        Sync(ref param2Hidden);
        Sync(ref isRareHidden);
        SyncEnd(true);
    }
}
