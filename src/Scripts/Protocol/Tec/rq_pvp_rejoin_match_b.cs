/// <summary>
/// Message with protocol id -6544 and no fields. The large match snapshot is carried by
/// rs_pvp_rejoin_match_b at -6543.
/// </summary>
public class rq_pvp_rejoin_match_b : XProtocol
{
    public rq_pvp_rejoin_match_b()
    {
        m_Protocol = -6544;
    }

    public override void Sync()
    {
        SyncBegin(true);
        SyncEnd(true);
    }
}
