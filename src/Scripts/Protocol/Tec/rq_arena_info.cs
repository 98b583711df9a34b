/// <summary>
/// Message with protocol id -6525 and no payload fields, so its Sync only calls SyncBegin and
/// SyncEnd.
/// </summary>
public class rq_arena_info : XProtocol
{
    public rq_arena_info()
    {
        m_Protocol = -6525;
    }

    public override void Sync()
    {
        SyncBegin(true);
        SyncEnd(true);
    }
}
