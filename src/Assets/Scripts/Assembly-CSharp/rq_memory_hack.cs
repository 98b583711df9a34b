// protocol 23326
public class rq_memory_hack : XProtocol
{
    /// <summary>
    /// The only field, synced as a 16-bit signed short.
    /// </summary>
    public short hackidx;

    public rq_memory_hack()
    {
        m_Protocol = 23326;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref hackidx);
        SyncEnd(true);
    }
}
