// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api): plain ads that print what a
// user would see. No real ad is requested or shown. A load completes on the next frame; Show
// raises OnAdOpening, then OnAdClosed.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();

		public override string ToString() { return "SmartBanner"; }
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}

	public class Reward : EventArgs
	{
		public double Amount { get; set; }
	}

	public class CustomNativeEventArgs : EventArgs
	{
	}

	public class BannerView
	{
		readonly string adUnitId;
		readonly AdPosition position;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			this.adUnitId = adUnitId;
			this.position = position;
		}

		public void LoadAd(AdRequest request)
		{
			Engine.Print("ad: banner " + adUnitId + " at " + position);
		}
	}

	/// <summary>What an interstitial and a rewarded video share: a load and a show.</summary>
	public class FullScreenAd
	{
		protected string kind;
		bool loaded;

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<EventArgs> OnAdLeavingApplication;

		protected void Load(string adUnitId)
		{
			Engine.Print("ad: " + kind + " " + adUnitId + " requested");
			Engine.NextFrame(() => {
				loaded = true;
				OnAdLoaded?.Invoke(this, EventArgs.Empty);
			});
		}

		public bool IsLoaded() { return loaded; }

		public void Show()
		{
			loaded = false;
			Engine.Print("ad: " + kind + " shown");
			OnAdOpening?.Invoke(this, EventArgs.Empty);
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}
	}

	public class InterstitialAd : FullScreenAd
	{
		readonly string adUnitId;

		public InterstitialAd(string adUnitId)
		{
			this.adUnitId = adUnitId;
			kind = "interstitial";
		}

		public void LoadAd(AdRequest request) { Load(adUnitId); }

		/// <summary>There is no native ad here to release.</summary>
		public void Destroy() { }
	}

	public class RewardBasedVideoAd : FullScreenAd
	{
		static RewardBasedVideoAd instance;

		public event EventHandler<EventArgs> OnAdStarted;
		public event EventHandler<Reward> OnAdRewarded;

		static RewardBasedVideoAd()
		{
			Engine.OnReset += () => instance = null;
		}

		RewardBasedVideoAd()
		{
			kind = "rewarded video";
		}

		public static RewardBasedVideoAd Instance { get { return instance = instance ?? new RewardBasedVideoAd(); } }

		public void LoadAd(AdRequest request, string adUnitId) { Load(adUnitId); }
	}
}
