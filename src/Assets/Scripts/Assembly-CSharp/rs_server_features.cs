/*
 * Holds one set of values: ten single ints, a byte recommenderRegister and two int lists,
 * dectrExpMateCount1 and dectrExpMateCount2. Sync passes all twelve fields by ref in declaration
 * order, with the two lists placed right after dectrCost and dectrRate.
 */
using System.Collections.Generic;

// protocol 25619
public class rs_server_features : XProtocol
{
    public int dectrCost;
    public int dectrRate;
    public List<int> dectrExpMateCount1;
    public List<int> dectrExpMateCount2;
    public int stageFlag;
    /// <summary>
    /// The only byte field; every other scalar here is an int.
    /// </summary>
    public byte recommenderRegister;
    public int leagueMemberCount;
    public int equalCharExpRate;
    public int diffCharExpRate;
    public int maxLuckyGauge;
    public int maxCharSkillUseCount;
    public int memCheckLevel;

    public rs_server_features()
    {
        m_Protocol = 25619;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref dectrCost);
        Sync(ref dectrRate);
        Sync(ref dectrExpMateCount1);
        Sync(ref dectrExpMateCount2);
        Sync(ref stageFlag);
        Sync(ref recommenderRegister);
        Sync(ref leagueMemberCount);
        Sync(ref equalCharExpRate);
        Sync(ref diffCharExpRate);
        Sync(ref maxLuckyGauge);
        Sync(ref maxCharSkillUseCount);
        Sync(ref memCheckLevel);
        SyncEnd(true);
    }
}
