// protocol 28171
public class rs_confirm_inapp_google : XProtocol
{
    public sbyte result;
    public string signeddata;

    public rs_confirm_inapp_google()
    {
        m_Protocol = 28171;
    }

    /// <summary>
    /// result, a signed byte, is synced before the signeddata string.
    /// </summary>
    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref result);
        Sync(ref signeddata);
        SyncEnd(true);
    }
}
