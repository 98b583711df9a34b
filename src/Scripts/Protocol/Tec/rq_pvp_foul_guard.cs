/// <summary>
/// Message with protocol id -6530 and no fields. rs_pvp_foul_guard (-6529) carries only a user
/// serial.
/// </summary>
public class rq_pvp_foul_guard : XProtocol
{
    public rq_pvp_foul_guard()
    {
        m_Protocol = -6530;
    }

    public override void Sync()
    {
        SyncBegin(true);
        SyncEnd(true);
    }
}
