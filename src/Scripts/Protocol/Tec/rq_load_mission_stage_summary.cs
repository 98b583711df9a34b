/// <summary>
/// Message with protocol id -6590 and no fields, so Sync has nothing between SyncBegin and SyncEnd.
/// rs_load_mission_stage_summary uses the next id up, -6589.
/// </summary>
public class rq_load_mission_stage_summary : XProtocol
{
    public rq_load_mission_stage_summary()
    {
        m_Protocol = -6590;
    }

    public override void Sync()
    {
        SyncBegin(true);
        SyncEnd(true);
    }
}
