// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): no ad is fetched or shown. Each call
// prints a line; a load succeeds at once, and the host or a test ends a shown ad or fails a load
// through AdClient.Current.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public static class MobileAds
	{
		public static void Initialize(string appId) => StandIn.Print("MobileAds.Initialize " + appId);
	}

	public class AdRequest
	{
		public const string TestDeviceSimulator = "SIMULATOR";

		public List<string> TestDevices { get; } = new List<string>();

		public class Builder
		{
			private readonly AdRequest request = new AdRequest();

			public Builder AddTestDevice(string deviceId)
			{
				this.request.TestDevices.Add(deviceId);
				return this;
			}

			public AdRequest Build() => this.request;
		}
	}

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public enum AdPosition
	{
		Bottom,
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}

	public class Reward : EventArgs
	{
	}

	public class CustomNativeEventArgs : EventArgs
	{
	}

	/// <summary>
	/// Stand-in only: what the banner, interstitial and rewarded video clients share.
	/// </summary>
	public abstract class AdClient
	{
		protected readonly string adUnitId;
		private bool loaded;

		protected AdClient(string adUnitId)
		{
			this.adUnitId = adUnitId;
		}

		/// <summary>
		/// The client that loaded last, for the host or a test to end its ad.
		/// </summary>
		public static AdClient Current { get; private set; }

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<EventArgs> OnAdLeavingApplication;

		public bool IsLoaded() => this.loaded;

		public void Show()
		{
			this.Print("Show");
			this.OnAdOpening?.Invoke(this, EventArgs.Empty);
			this.Opened();
		}

		public void FailToLoad(string message)
		{
			this.Print("failed to load: " + message);
			this.loaded = false;
			this.OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = message });
		}

		public virtual void Close()
		{
			this.Print("closed");
			this.loaded = false;
			this.OnAdClosed?.Invoke(this, EventArgs.Empty);
		}

		public void LeaveApplication()
		{
			this.Print("leaving the application");
			this.OnAdLeavingApplication?.Invoke(this, EventArgs.Empty);
		}

		protected void Load(AdRequest request, string adUnitId)
		{
			this.Print("LoadAd " + adUnitId + " test devices: " + string.Join(",", request.TestDevices));
			Current = this;
			this.loaded = true;
			this.OnAdLoaded?.Invoke(this, EventArgs.Empty);
		}

		protected virtual void Opened()
		{
		}

		protected void Print(string call) => StandIn.Print(this.GetType().Name + "." + call);
	}

	public class BannerView : AdClient
	{
		public BannerView(string adUnitId, AdSize adSize, AdPosition adPosition) : base(adUnitId)
		{
			this.Print("new " + adUnitId + " " + adPosition);
		}

		public void LoadAd(AdRequest request) => this.Load(request, this.adUnitId);

		public void Hide() => this.Print("Hide");
	}

	public class InterstitialAd : AdClient
	{
		public InterstitialAd(string adUnitId) : base(adUnitId)
		{
		}

		public void LoadAd(AdRequest request) => this.Load(request, this.adUnitId);

		public void Destroy() => this.Print("Destroy");
	}

	public class RewardBasedVideoAd : AdClient
	{
		private RewardBasedVideoAd() : base(null)
		{
		}

		public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

		public event EventHandler<EventArgs> OnAdStarted;
		public event EventHandler<EventArgs> OnAdCompleted;
		public event EventHandler<Reward> OnAdRewarded;

		public void LoadAd(AdRequest request, string adUnitId) => this.Load(request, adUnitId);

		/// <summary>
		/// A watched video ends completed and rewarded, then closed.
		/// </summary>
		public override void Close()
		{
			this.OnAdCompleted?.Invoke(this, EventArgs.Empty);
			this.OnAdRewarded?.Invoke(this, new Reward());
			base.Close();
		}

		protected override void Opened() => this.OnAdStarted?.Invoke(this, EventArgs.Empty);
	}
}
