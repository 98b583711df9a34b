// protocol 26117
public class rs_mission_reward : XProtocol
{
    public sbyte result;
    public int index;

    public rs_mission_reward()
    {
        m_Protocol = 26117;
    }

    /// <summary>
    /// result, an sbyte, is synced before the int index.
    /// </summary>
    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref result);
        Sync(ref index);
        SyncEnd(true);
    }
}
