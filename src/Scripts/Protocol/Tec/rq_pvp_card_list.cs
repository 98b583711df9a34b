/// <summary>
/// Message with protocol id -6573 and no fields. The card fields are in rs_pvp_card_list, which
/// uses id -6572.
/// </summary>
public class rq_pvp_card_list : XProtocol
{
    public rq_pvp_card_list()
    {
        m_Protocol = -6573;
    }

    public override void Sync()
    {
        SyncBegin(true);
        SyncEnd(true);
    }
}
