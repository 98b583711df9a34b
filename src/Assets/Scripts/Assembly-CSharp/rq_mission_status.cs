// protocol 25857
public class rq_mission_status : XProtocol
{
    /// <summary>
    /// An int that is only passed to Sync here and never computed in this class.
    /// </summary>
    public int crc;

    public rq_mission_status()
    {
        m_Protocol = 25857;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref crc);
        SyncEnd(true);
    }
}
