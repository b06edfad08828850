/*
 * Wraps the Google Mobile Ads rewarded video and reports its end through a UnityEvent. The client
 * is the SDK's shared RewardBasedVideoAd.Instance, so each Initialize adds handlers to that one
 * object, and every initialized RewardVideoAds receives all of its events. Because the client is
 * shared, LoadAd passes the ad unit ID with each request. Show does nothing until the SDK reports
 * an ad as loaded, and the closed event fires on close and on a failed load.
 */
using CasualGames.Systems.Ads;
using GoogleMobileAds.Api;
using System;
using UnityEngine;
using UnityEngine.Events;

namespace CasualGames.Entities.Ads.GoogleMobileAds
{
	[Serializable]
	public class RewardVideoAdClosedEvent : UnityEvent<RewardVideoAds>
	{
	}

	public class RewardVideoAds : BaseEntity
	{
		protected string appId;
		protected string adUnitId;
		private bool invoking;

		/// <summary>
		/// The SDK's shared instance, not an object owned by this class.
		/// </summary>
		private RewardBasedVideoAd rewardBasedVideoAd;
		private RewardVideoAdClosedEvent closedEvent;

		public virtual void SetAdIds()
		{
			this.appId = GoogleMobileAdsSystem.APP_ID;
			this.adUnitId = GoogleMobileAdsSystem.REWARD_VIDEO_AD_UNIT_ID;
		}

		public override void Initialize()
		{
			this.invoking = false;
			this.SetAdIds();
			this.rewardBasedVideoAd = this.CreateAdClient();
			this.closedEvent = new RewardVideoAdClosedEvent();
			GoogleMobileAdsSystem.Initialize(this.appId);
		}

		public void AddClosedEventListener(UnityAction<RewardVideoAds> caller)
		{
			this.closedEvent.AddListener(caller);
		}

		public void Show()
		{
			if (this.rewardBasedVideoAd.IsLoaded())
			{
				this.rewardBasedVideoAd.Show();
			}
		}

		public void Hide()
		{
		}

		public void LoadAd()
		{
			// The unit ID is given with each request because the client is shared.
			this.rewardBasedVideoAd.LoadAd(this.CreateAdRequest(), this.adUnitId);
		}

		private RewardBasedVideoAd CreateAdClient()
		{
			var rewardedVideoAdClient = RewardBasedVideoAd.Instance;

			rewardedVideoAdClient.OnAdLoaded += this.OnAdLoaded;
			rewardedVideoAdClient.OnAdFailedToLoad += this.OnAdFailedToLoad;
			rewardedVideoAdClient.OnAdOpening += this.OnAdOpening;
			rewardedVideoAdClient.OnAdStarted += this.OnAdStarted;
			rewardedVideoAdClient.OnAdClosed += this.OnAdClosed;
			rewardedVideoAdClient.OnAdRewarded += this.OnAdRewarded;
			rewardedVideoAdClient.OnAdLeavingApplication += this.OnAdLeavingApplication;
			rewardedVideoAdClient.OnAdCompleted += this.OnAdCompleted;

			return rewardedVideoAdClient;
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
			// A failed load raises the closed event too, so listeners hear of it just as they
			// would of a normal close.
			this.InvokeClosedEvent();
		}

		private void OnAdOpening(object sender, EventArgs args)
		{
		}

		private void OnAdStarted(object sender, EventArgs args)
		{
		}

		private void OnAdClosed(object sender, EventArgs args)
		{
			this.InvokeClosedEvent();
		}

		/// <summary>
		/// A rewarded view is closed afterwards, and only the close raises the closed event.
		/// </summary>
		private void OnAdRewarded(object sender, Reward args)
		{
		}

		private void OnAdLeavingApplication(object sender, EventArgs args)
		{
		}

		private void OnAdCompleted(object sender, EventArgs args)
		{
		}

		private void InvokeClosedEvent()
		{
			// A nested call made during dispatch returns without raising the event again.
			if (this.invoking) { return; }
			this.invoking = true;
			this.closedEvent.Invoke(this);
			this.invoking = false;
		}
	}
}
