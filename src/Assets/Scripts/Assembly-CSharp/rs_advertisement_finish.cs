// protocol 25637
public class rs_advertisement_finish : XProtocol
{
    public rs_advertisement_finish()
    {
        m_Protocol = 25637;
    }

    /// <summary>
    /// Empty body; the id in m_Protocol is all this class sets.
    /// </summary>
    public override void Sync()
    {
        SyncBegin(true);

        SyncEnd(true);
    }
}
