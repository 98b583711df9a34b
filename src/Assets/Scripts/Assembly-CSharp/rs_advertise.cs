// protocol 25635
public class rs_advertise : XProtocol
{
    public rs_advertise()
    {
        m_Protocol = 25635;
    }

    /// <summary>
    /// No fields are synced; only SyncBegin and SyncEnd run.
    /// </summary>
    public override void Sync()
    {
        SyncBegin(true);

        SyncEnd(true);
    }
}
