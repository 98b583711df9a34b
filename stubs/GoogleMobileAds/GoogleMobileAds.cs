// Stand-in for the Google Mobile Ads Unity plugin (GoogleMobileAds.Api): no ad ever loads; a load request fails at once.
using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		AdRequest() { }

		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}

	public class Reward : EventArgs
	{
		public string Type { get; set; }
		public double Amount { get; set; }
	}

	public class InterstitialAd
	{
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdClosed;

		/// <summary>
		/// The ad unit id is ignored in this stub; the plugin's interstitial requests its ads for
		/// that unit.
		/// </summary>
		public InterstitialAd(string adUnitId) { }

		public void LoadAd(AdRequest request)
		{
			EventHandler<AdFailedToLoadEventArgs> handler = OnAdFailedToLoad;
			if (handler != null) handler(this, new AdFailedToLoadEventArgs { Message = "No fill" });
		}

		public bool IsLoaded() { return false; }
		/// <summary>
		/// Show does nothing here; the plugin displays the interstitial once one has loaded.
		/// </summary>
		public void Show() { }
		public void Destroy() { }
	}

	public class RewardBasedVideoAd
	{
		static readonly RewardBasedVideoAd instance = new RewardBasedVideoAd();

		public static RewardBasedVideoAd Instance { get { return instance; } }

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdStarted;
		public event EventHandler<Reward> OnAdRewarded;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<EventArgs> OnAdLeavingApplication;

		RewardBasedVideoAd() { }

		public void LoadAd(AdRequest request, string adUnitId)
		{
			EventHandler<AdFailedToLoadEventArgs> handler = OnAdFailedToLoad;
			if (handler != null) handler(this, new AdFailedToLoadEventArgs { Message = "No fill" });
		}

		public bool IsLoaded() { return false; }
		public void Show() { }
	}
}
