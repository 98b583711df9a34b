using System;
using System.Collections.Generic;
public class rs_shot_clip_info : XProtocol
{
    // JPG 이미지 주소
    public List<String> bannerURL;
    // 카페 URL
    public String cafeURL;
    // 페이스북 URL
    public String facebookURL;
    // hash tag
    public String hashTag;
    // reward type
    public Int32 rewardType;
    // reward amount
    public Int32 rewardAmount;
    // 남은 용사시간(0이 넘으면 활성화 from offset)
    public Int64 remainShareTime;

    public rs_shot_clip_info()
    {
        m_Protocol = -6578;
    }

    public override void Sync()
    {
        SyncBegin(true);
        // bannerURL is the only list; the three strings and three numbers after it are single
        // values.
        Sync(ref bannerURL);
        Sync(ref cafeURL);
        Sync(ref facebookURL);
        Sync(ref hashTag);
        Sync(ref rewardType);
        Sync(ref rewardAmount);
        Sync(ref remainShareTime);
        SyncEnd(true);
    }
}
