// protocol 15399
public class rs_set_state : XProtocol
{
    public int type;
    public int result;

    public rs_set_state()
    {
        m_Protocol = 15399;
    }

    public override void Sync()
    {
        // type is synced before result; both are ints.
        SyncBegin(true);
        Sync(ref type);
        Sync(ref result);
        SyncEnd(true);
    }
}
