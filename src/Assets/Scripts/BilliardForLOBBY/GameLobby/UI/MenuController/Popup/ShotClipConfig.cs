/*
 * Server settings for the popup: banner and link URLs, hashtag, reward values, remaining share
 * time and an error flag.
 */
using System.Collections.Generic;
using LordeTec;

public class ShotClipConfig
{
    public List<string> bannerURL;

    public string cafeURL;

    public string facebookURL;

    public string hashTag;

    public int rewardType;

    public int rewardAmount;

    public long remainShareTime;

    public bool shotClipConfigerror;
}
