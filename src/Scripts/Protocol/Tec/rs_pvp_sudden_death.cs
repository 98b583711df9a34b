/// <summary>
/// Has no fields, so its Sync under protocol id -6583 only calls SyncBegin and SyncEnd.
/// </summary>
public class rs_pvp_sudden_death : XProtocol
{
    public rs_pvp_sudden_death()
    {
        m_Protocol = -6583;
    }

    public override void Sync()
    {
        SyncBegin(true);
        SyncEnd(true);
    }
}
