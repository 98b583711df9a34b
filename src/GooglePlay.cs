#if UNITY_EDITOR
#else
using GoogleMobileAds;
using GoogleMobileAds.Api;
using UnityEngine;
using System;
using LordeTec;

public class GoogleAdmobManager : ScriptSingleton<GoogleAdmobManager>
{
	private bool showAdTime = false;

    private InterstitialAd interstitial;
    private RewardBasedVideoAd rewardBasedVideo;

    private bool isVideoFinish;
    private bool isLoadFinish;

    private bool once = true;

    public void Initialize()
    {
        if (once)
        {
            once = false;

            isVideoFinish = false;
            isLoadFinish = false;

            this.RequestInterstitial();
            this.InitRewardBasedVideo();
            this.RequestRewardBasedVideo();
        }
    }

    public bool isOnceInitialized()
    {
        return !once;
    }

    public bool IsRewardBasedVideoLoaded()
    {
        return isLoadFinish;
    }

	public void SetFlagShowAdTime()
	{
		showAdTime = true;
	}

	public void ShowAD()
	{
		if(interstitial != null && showAdTime == true)
		{
			if (interstitial.IsLoaded())
			{
				MonoSingleton<LordeTec.NetworkSession>.Instant.InApp_enterBackgroundParam = InAp_enterBackground.ENTER_ADVERTISEMENT;
			    interstitial.Show();
				showAdTime = false;
                MonoSingleton<LordeTec.NetworkSession>.Instant.On_rq_advertisement_finish();
			}
			else
			{
				RequestInterstitial();
			}
		}
	}

    /// <summary>
    /// 리워드 광고 플레이
    /// </summary>
    public void ShowRewardAD()
    {
        if (rewardBasedVideo != null)
        {
            if (rewardBasedVideo.IsLoaded())
            {
                MonoSingleton<LordeTec.NetworkSession>.Instant.InApp_enterBackgroundParam = InAp_enterBackground.ENTER_ADVERTISEMENT;
                rewardBasedVideo.Show();
            }
            else
            {
                RequestRewardBasedVideo();
            }
        }
    }

    private void RequestInterstitial()
    {
        string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";

        // Initialize an InterstitialAd.
        interstitial = new InterstitialAd(adUnitId);

        // Called when an ad request failed to load.
        interstitial.OnAdFailedToLoad += HandleAdFail;
        // Called when the ad is closed.
        interstitial.OnAdClosed += HandleAdClosed;
        // Called when an ad request has successfully loaded.
        interstitial.OnAdLoaded += HandleAdAdLoaded;

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder()
            .Build();
        // Load the interstitial with the request.
        interstitial.LoadAd(request);
    }

    private void HandleAdFail(object sender, EventArgs args)
    {
    }

    private void HandleAdClosed(object sender, EventArgs args)
    {
        RequestInterstitial();
    }

    private void HandleAdAdLoaded(object sender, EventArgs args)
    {
    }

    private void InitRewardBasedVideo()
    {
        rewardBasedVideo = RewardBasedVideoAd.Instance;

        if (rewardBasedVideo != null)
        {
            // Called when an ad request has successfully loaded.
            rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
            // Called when an ad request failed to load.
            rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
            // Called when an ad is shown.
            rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
            // Called when the ad starts to play.
            rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
            // Called when the user should be rewarded for watching a video.
            rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
            // Called when the ad is closed.
            rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
            // Called when the ad click caused the user to leave the application.
            rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;
        }
    }

    public void RequestRewardBasedVideo()
    {
        string adUnitId = "YOUR_REWARDED_VIDEO_AD_UNIT_ID";

        if (rewardBasedVideo != null)
        {
            AdRequest request = new AdRequest.Builder().Build();
            rewardBasedVideo.LoadAd(request, adUnitId);
        }
    }

    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        isLoadFinish = true;
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        isLoadFinish = false;
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        isVideoFinish = false;
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        isVideoFinish = false;
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        isVideoFinish = true;
        MonoSingleton<LordeTec.NetworkSession>.Instant.On_rq_ads_event();
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        if(isVideoFinish == false)
        {
            MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22041007"));
        }

        isVideoFinish = false;
        isLoadFinish = false;
        this.RequestRewardBasedVideo();
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        this.RequestRewardBasedVideo();
    }

    private void OnDestroy()
    {
        if (interstitial != null)
        {
            interstitial.Destroy();
            interstitial = null;
        }
        if (rewardBasedVideo != null)
        {
            rewardBasedVideo = null;
        }
    }
}
#endif
