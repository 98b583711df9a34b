// protocol 25615
public class rs_under_maintenance : XProtocol
{
    public sbyte type;
    public int remainsec;
    public string message;

    public rs_under_maintenance()
    {
        m_Protocol = 25615;
    }

    public override void Sync()
    {
        // type (sbyte), remainsec (int) and message (string) are synced in that order.
        SyncBegin(true);
        Sync(ref type);
        Sync(ref remainsec);
        Sync(ref message);
        SyncEnd(true);
    }
}
