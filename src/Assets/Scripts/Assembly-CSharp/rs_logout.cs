// protocol 25609
public class rs_logout : XProtocol
{
    public rs_logout()
    {
        m_Protocol = 25609;
    }

    public override void Sync()
    {
        SyncBegin(true);

        // No fields are synced; only SyncBegin and SyncEnd run.
        SyncEnd(true);
    }
}
