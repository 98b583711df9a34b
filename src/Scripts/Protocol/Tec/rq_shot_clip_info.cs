/// <summary>
/// Message with protocol id -6579 and no fields. The data fields are in rs_shot_clip_info (-6578).
/// </summary>
public class rq_shot_clip_info : XProtocol
{
    public rq_shot_clip_info()
    {
        m_Protocol = -6579;
    }

    public override void Sync()
    {
        SyncBegin(true);
        SyncEnd(true);
    }
}
