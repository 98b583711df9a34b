// protocol 25614
public class rs_messagebox : XProtocol
{
    public sbyte type;
    public string cmd;
    public string message;

    public rs_messagebox()
    {
        m_Protocol = 25614;
    }

    /// <summary>
    /// type, a signed byte, is synced before the two strings cmd and message.
    /// </summary>
    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref type);
        Sync(ref cmd);
        Sync(ref message);
        SyncEnd(true);
    }
}
