// protocol 28418
public class rq_item_decrease : XProtocol
{
    public long userSerial;
    public int view;
    public int itemIndex;
    public int itemElementType;
    /// <summary>
    /// decCount is the only unsigned field here, and subType is a signed byte.
    /// </summary>
    public uint decCount;
    public sbyte subType;
    public int spotIndex;

    public rq_item_decrease()
    {
        m_Protocol = 28418;
    }

    /// <summary>
    /// Syncs seven fields in declaration order, starting with userSerial, with long, int, uint and
    /// sbyte values each passed through its own Sync call.
    /// </summary>
    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref userSerial);
        Sync(ref view);
        Sync(ref itemIndex);
        Sync(ref itemElementType);
        Sync(ref decCount);
        Sync(ref subType);
        Sync(ref spotIndex);
        SyncEnd(true);
    }
}
