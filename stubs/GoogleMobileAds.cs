// Stand-in for the Google Mobile Ads SDK's missing GoogleMobileAds.Api types (not the ad service).
// Loading succeeds at once and raises the events that the code subscribes to; showing prints what
// would be shown. Settings: ADS_FAIL=1 makes every load fail (the adblock path); ADS_VIDEO_CLOSED_EARLY=1
// closes the rewarded video before its reward.
using System;

namespace GoogleMobileAds.Api
{
	public static class AdStandIn
	{
		public static bool loadFails = Environment.GetEnvironmentVariable("ADS_FAIL") == "1";
		public static bool videoClosedEarly = Environment.GetEnvironmentVariable("ADS_VIDEO_CLOSED_EARLY") == "1";
	}

	public class AdRequest { public class Builder { public AdRequest Build() { return new AdRequest(); } } }
	public class AdSize { public static readonly AdSize Banner = new AdSize(); }
	public class AdFailedToLoadEventArgs : EventArgs { public string Message; }
	public class CustomNativeEventArgs : EventArgs { }
	public class Reward : EventArgs { public string Type; public double Amount; }

	public class InterstitialAd
	{
		readonly string adUnitId;
		bool loaded;
		public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }
		public void LoadAd(AdRequest request) { loaded = !AdStandIn.loadFails; Console.WriteLine("Ads: interstitial " + adUnitId + (loaded ? " loaded" : " failed to load")); }
		public bool IsLoaded() { return loaded; }
		public void Show() { if (loaded) Console.WriteLine("Ads: interstitial " + adUnitId + " shown"); loaded = false; }
	}

	public class BannerView
	{
		readonly string adUnitId;
		bool loaded;
		/// <summary>
		/// Size and position are ignored here; the SDK lays the banner out by both.
		/// </summary>
		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { this.adUnitId = adUnitId; }
		public void LoadAd(AdRequest request) { loaded = !AdStandIn.loadFails; Console.WriteLine("Ads: banner " + adUnitId + (loaded ? " loaded and shown" : " failed to load")); }
		public void Show() { if (loaded) Console.WriteLine("Ads: banner " + adUnitId + " shown"); }
	}

	public class RewardBasedVideoAd
	{
		public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
		bool loaded;
		public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdStarted, OnAdClosed, OnAdLeavingApplication;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<Reward> OnAdRewarded;

		public void LoadAd(AdRequest request, string adUnitId)
		{
			loaded = !AdStandIn.loadFails;
			Console.WriteLine("Ads: rewarded video " + adUnitId + (loaded ? " loaded" : " failed to load"));
			// Handlers run before LoadAd or Show returns, unlike the SDK, which raises these
			// events later.
			if (loaded) OnAdLoaded?.Invoke(this, EventArgs.Empty);
			else OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" });
		}
		public bool IsLoaded() { return loaded; }
		public void Show()
		{
			if (!loaded) return;
			loaded = false;
			Console.WriteLine("Ads: rewarded video shown" + (AdStandIn.videoClosedEarly ? ", closed early" : ", watched to the end"));
			OnAdOpening?.Invoke(this, EventArgs.Empty);
			OnAdStarted?.Invoke(this, EventArgs.Empty);
			// The reward is fixed here; in the SDK, its type and amount come from the ad unit's
			// settings.
			if (!AdStandIn.videoClosedEarly) OnAdRewarded?.Invoke(this, new Reward { Type = "map", Amount = 1 });
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}
	}
}
