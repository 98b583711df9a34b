/// <summary>
/// rq_leave_single_game has no fields, so its Sync under protocol id -6581 only calls SyncBegin and
/// SyncEnd.
/// </summary>
public class rq_leave_single_game : XProtocol
{
    public rq_leave_single_game()
    {
        m_Protocol = -6581;
    }

    public override void Sync()
    {
        SyncBegin(true);
        SyncEnd(true);
    }
}
