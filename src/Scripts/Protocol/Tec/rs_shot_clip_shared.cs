using System;
public class rs_shot_clip_shared : XProtocol
{
    // 결과 ID, (-1)에러, (1)성공
    public Int32 result;
    // 남은 용사시간(0이 넘으면 활성화 from offset)
    public Int64 remainShareTime;

    public rs_shot_clip_shared()
    {
        m_Protocol = -6576;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref result);
        // remainShareTime is an Int64, as in rs_shot_clip_info.
        Sync(ref remainShareTime);
        SyncEnd(true);
    }
}
