// protocol 26116
public class rq_mission_reward : XProtocol
{
    /// <summary>
    /// The single int synced; rs_mission_reward syncs an int index after its result.
    /// </summary>
    public int index;

    public rq_mission_reward()
    {
        m_Protocol = 26116;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref index);
        SyncEnd(true);
    }
}
