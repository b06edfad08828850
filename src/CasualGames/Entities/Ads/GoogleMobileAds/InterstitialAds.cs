/*
 * Wraps a Google Mobile Ads interstitial and reports its end through a UnityEvent. Initialize sets
 * the IDs, creates the closed event and initializes the SDK once, so listeners can only be added
 * after it. LoadAd must run before Show, because the InterstitialAd is created there, and each
 * load replaces the previous ad. The closed event fires both when the ad is closed and when a load
 * fails, so listeners hear of either outcome.
 */
using CasualGames.Systems.Ads;
using GoogleMobileAds.Api;
using System;
using UnityEngine;
using UnityEngine.Events;

namespace CasualGames.Entities.Ads.GoogleMobileAds
{
	[Serializable]
	public class InterstitialAdClosedEvent : UnityEvent<InterstitialAds>
	{
	}

	public class InterstitialAds : BaseEntity
	{
		protected string appId;
		protected string adUnitId;
		/// <summary>
		/// Guards InvokeClosedEvent, so a nested call made during dispatch doesn't raise the event
		/// again.
		/// </summary>
		private bool invoking;

		private InterstitialAd interstitialAd;
		private InterstitialAdClosedEvent closedEvent;

		public virtual void SetAdIds()
		{
			this.appId = GoogleMobileAdsSystem.APP_ID;
			this.adUnitId = GoogleMobileAdsSystem.INTERSTITIAL_AD_UNIT_ID;
		}

		public override void Initialize()
		{
			this.invoking = false;
			this.SetAdIds();
			this.closedEvent = new InterstitialAdClosedEvent();
			GoogleMobileAdsSystem.Initialize(this.appId);
		}

		public void AddClosedEventListener(UnityAction<InterstitialAds> caller)
		{
			this.closedEvent.AddListener(caller);
		}

		public void Show()
		{
			// Nothing is shown until the SDK reports the current ad as loaded.
			if (this.interstitialAd.IsLoaded())
			{
				this.interstitialAd.Show();
			}
		}

		public void Hide()
		{
		}

		public void LoadAd()
		{
			// A new client is built for every load, and the old one is destroyed first.
			if (this.interstitialAd != null)
			{
				this.interstitialAd.Destroy();
			}
			this.interstitialAd = this.CreateAdClient();
			this.interstitialAd.LoadAd(this.CreateAdRequest());
		}

		private InterstitialAd CreateAdClient()
		{
			var interstitialAdClient = new InterstitialAd(this.adUnitId);

			interstitialAdClient.OnAdLoaded += this.OnAdLoaded;
			interstitialAdClient.OnAdFailedToLoad += this.OnAdFailedToLoad;
			interstitialAdClient.OnAdOpening += this.OnAdOpening;
			interstitialAdClient.OnAdClosed += this.OnAdClosed;
			interstitialAdClient.OnAdLeavingApplication += this.OnAdLeavingApplication;

			return interstitialAdClient;
		}

		private AdRequest CreateAdRequest()
		{
			var builder = new AdRequest.Builder();
			builder.AddTestDevice(AdRequest.TestDeviceSimulator);
			var request = builder.Build();
			return request;
		}

		private void OnAdLoaded(object sender, EventArgs args)
		{
		}

		private void OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
		{
			this.InvokeClosedEvent();
		}

		private void OnAdOpening(object sender, EventArgs args)
		{
		}

		private void OnAdClosed(object sender, EventArgs args)
		{
			// The closed ad is destroyed, so another LoadAd is needed before the next Show.
			this.interstitialAd.Destroy();
			this.InvokeClosedEvent();
		}

		private void OnAdLeavingApplication(object sender, EventArgs args)
		{
		}

		private void InvokeClosedEvent()
		{
			if (this.invoking) { return; }
			this.invoking = true;
			this.closedEvent.Invoke(this);
			this.invoking = false;
		}
	}
}
