// protocol 28168
public class rq_confirm_inapp_ios : XProtocol
{
    public string marketpid;
    public int tranid;
    public string receipt;

    public rq_confirm_inapp_ios()
    {
        m_Protocol = 28168;
    }

    /// <summary>
    /// Like rq_confirm_inapp_google without market and signature: marketpid, tranid and receipt, in
    /// that order.
    /// </summary>
    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref marketpid);
        Sync(ref tranid);
        Sync(ref receipt);
        SyncEnd(true);
    }
}
