// protocol 25633
public class rq_option : XProtocol
{
    /// <summary>
    /// Two signed bytes, with inviteFriendDeny synced before inviteMatchDeny; rs_option carries
    /// only an int result.
    /// </summary>
    public sbyte inviteFriendDeny;
    public sbyte inviteMatchDeny;

    public rq_option()
    {
        m_Protocol = 25633;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref inviteFriendDeny);
        Sync(ref inviteMatchDeny);
        SyncEnd(true);
    }
}
