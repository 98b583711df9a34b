// protocol 15398
public class rq_set_state : XProtocol
{
    public int type;
    public int param1;
    public int param2;

    public rq_set_state()
    {
        m_Protocol = 15398;
    }

    /// <summary>
    /// Three ints synced in the order type, param1, param2; rs_set_state also has an int type,
    /// followed by result.
    /// </summary>
    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref type);
        Sync(ref param1);
        Sync(ref param2);
        SyncEnd(true);
    }
}
