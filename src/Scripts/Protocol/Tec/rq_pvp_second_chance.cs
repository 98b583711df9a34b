/// <summary>
/// Has no fields, so its Sync under protocol id -6536 only calls SyncBegin and SyncEnd.
/// rs_pvp_second_chance uses -6535.
/// </summary>
public class rq_pvp_second_chance : XProtocol
{
    public rq_pvp_second_chance()
    {
        m_Protocol = -6536;
    }

    public override void Sync()
    {
        SyncBegin(true);
        SyncEnd(true);
    }
}
