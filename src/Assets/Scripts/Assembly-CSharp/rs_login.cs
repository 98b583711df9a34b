// protocol 25607
public class rs_login : XProtocol
{
    /// <summary>
    /// Synced first, ahead of every profile field.
    /// </summary>
    public int result;
    public long userSerial;
    public string nickName;
    public int adminLevel;
    public int grade;
    public int lv;
    public int exp;
    public int cash;
    /// <summary>
    /// coin is a long, while cash, crystal and battleCoin are ints.
    /// </summary>
    public long coin;
    public int crystal;
    public int battleCoin;
    public int location;
    public int eventMask;
    public long equippedCueSerial;
    public int goldTrophy;
    public int profileBorder;
    public int avatar;

    public rs_login()
    {
        m_Protocol = 25607;
    }

    /// <summary>
    /// Seventeen fields are synced in declaration order, from result through avatar; userSerial and
    /// equippedCueSerial are the two long fields among them.
    /// </summary>
    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref result);
        Sync(ref userSerial);
        Sync(ref nickName);
        Sync(ref adminLevel);
        Sync(ref grade);
        Sync(ref lv);
        Sync(ref exp);
        Sync(ref cash);
        Sync(ref coin);
        Sync(ref crystal);
        Sync(ref battleCoin);
        Sync(ref location);
        Sync(ref eventMask);
        Sync(ref equippedCueSerial);
        Sync(ref goldTrophy);
        Sync(ref profileBorder);
        Sync(ref avatar);
        SyncEnd(true);
    }
}
