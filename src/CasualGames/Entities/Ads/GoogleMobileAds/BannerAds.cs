/*
 * Wraps a Google Mobile Ads smart banner placed at the bottom of the screen. Initialize must run
 * first: it reads the IDs through the overridable SetAdIds, builds the BannerView with its event
 * handlers, and initializes the SDK once through GoogleMobileAdsSystem. Show, Hide and LoadAd then
 * all act on that one view.
 */
using CasualGames.Systems.Ads;
using GoogleMobileAds.Api;
using System;
using UnityEngine;

namespace CasualGames.Entities.Ads.GoogleMobileAds
{
	public class BannerAds : BaseEntity
	{
		protected string appId;
		protected string adUnitId;
		/// <summary>
		/// Set when a load is requested and cleared only by a load failure.
		/// </summary>
		private bool loadedAd;

		private BannerView bannerView;

		public virtual void SetAdIds()
		{
			this.appId = GoogleMobileAdsSystem.APP_ID;
			this.adUnitId = GoogleMobileAdsSystem.BANNER_AD_UNIT_ID;
		}

		public override void Initialize()
		{
			this.loadedAd = false;
			// The IDs are read before the view is built because the BannerView constructor takes
			// the ad unit ID.
			this.SetAdIds();
			this.bannerView = this.CreateAdClient();
			GoogleMobileAdsSystem.Initialize(this.appId);
		}

		public void Show()
		{
			this.bannerView.Show();
		}

		public void Hide()
		{
			this.bannerView.Hide();
		}

		public void LoadAd()
		{
			// Loads only once per instance; a failed load lets the next call load again.
			if (this.loadedAd) { return; }
			this.bannerView.LoadAd(this.CreateAdRequest());
			this.loadedAd = true;
		}

		private BannerView CreateAdClient()
		{
			var bannerClient = new BannerView(this.adUnitId, AdSize.SmartBanner, AdPosition.Bottom);

			bannerClient.OnAdLoaded += this.OnAdLoaded;
			bannerClient.OnAdFailedToLoad += this.OnAdFailedToLoad;
			bannerClient.OnAdOpening += this.OnAdOpening;
			bannerClient.OnAdClosed += this.OnAdClosed;
			bannerClient.OnAdLeavingApplication += this.OnAdLeavingApplication;

			return bannerClient;
		}

		private AdRequest CreateAdRequest()
		{
			var builder = new AdRequest.Builder();
			// Requests made from the simulator are marked as coming from a test device.
			builder.AddTestDevice(AdRequest.TestDeviceSimulator);
			var request = builder.Build();
			return request;
		}

		private void OnAdLoaded(object sender, EventArgs args)
		{
		}

		private void OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
		{
			this.loadedAd = false;
		}

		private void OnAdOpening(object sender, EventArgs args)
		{
		}

		private void OnAdClosed(object sender, EventArgs args)
		{
		}

		private void OnAdLeavingApplication(object sender, EventArgs args)
		{
		}
	}
}
