using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using GoogleBanner = BreakBlockBall.Entities.Ads.GoogleMobileAds.BannerAds;
using GoogleInterstitial = BreakBlockBall.Entities.Ads.GoogleMobileAds.InterstitialAds;
using GoogleRewardVideo = BreakBlockBall.Entities.Ads.GoogleMobileAds.RewardVideoAds;
using UnityBanner = BreakBlockBall.Entities.Ads.UnityAds.BannerAds;
using UnityRewardVideo = BreakBlockBall.Entities.Ads.UnityAds.RewardVideoAds;
using UnityVideo = BreakBlockBall.Entities.Ads.UnityAds.VideoAds;

namespace Tests
{
	/// <summary>
	/// The ad components of the library, through the game's subclasses and the ad stand-ins.
	/// </summary>
	public class AdTests
	{
		public AdTests()
		{
			StandIn.Reset();
		}

		private static T Create<T>() where T : CasualGames.Entities.BaseEntity, new()
		{
			var ads = new GameObject(typeof(T).Name).AddComponent<T>();
			ads.Initialize();
			return ads;
		}

		[Fact]
		public void GoogleBannerLoadsOnceShowsAndHides()
		{
			var banner = Create<GoogleBanner>();

			banner.LoadAd();
			banner.LoadAd();
			banner.Show();
			banner.Hide();

			Assert.Equal(new[] { "LoadAd ca-app-pub-3940256099942544/6300978111 test devices: SIMULATOR", "Show", "Hide" },
				StandIn.TakeLines().Where(line => line.StartsWith("BannerView.") && !line.StartsWith("BannerView.new")).Select(line => line.Substring(11)));
		}

		[Fact]
		public void GoogleInterstitialRaisesClosedOnceOnCloseAndOnFailedLoad()
		{
			var interstitial = Create<GoogleInterstitial>();
			var closed = 0;
			interstitial.AddClosedEventListener(sender => closed++);

			interstitial.LoadAd();
			interstitial.Show();
			AdClient.Current.Close();
			Assert.Equal(1, closed);
			var lines = StandIn.TakeLines();
			Assert.Contains("InterstitialAd.LoadAd ca-app-pub-3940256099942544/1033173712 test devices: SIMULATOR", lines);
			Assert.Contains("InterstitialAd.Show", lines);

			interstitial.LoadAd();
			AdClient.Current.FailToLoad("no fill");
			interstitial.Show();
			Assert.Equal(2, closed);
			Assert.DoesNotContain("InterstitialAd.Show", StandIn.TakeLines());

			interstitial.LoadAd();
			AdClient.Current.LeaveApplication();
			AdClient.Current.Close();
			Assert.Equal(3, closed);
		}

		[Fact]
		public void GoogleRewardVideoRaisesClosedOnceOnCloseAndOnFailedLoad()
		{
			var video = Create<GoogleRewardVideo>();
			var closed = 0;
			video.AddClosedEventListener(sender => closed++);

			video.LoadAd();
			video.Show();
			Assert.Contains("RewardBasedVideoAd.Show", StandIn.TakeLines());
			AdClient.Current.LeaveApplication();
			AdClient.Current.Close();
			Assert.Equal(1, closed);

			AdClient.Current.FailToLoad("no fill");
			video.Show();
			Assert.Equal(2, closed);
			Assert.DoesNotContain("RewardBasedVideoAd.Show", StandIn.TakeLines());
		}

		[Fact]
		public void ClosedEventsIgnoreACloseFromTheirOwnListener()
		{
			var interstitial = Create<GoogleInterstitial>();
			var interstitialClosed = 0;
			interstitial.AddClosedEventListener(sender => { interstitialClosed++; AdClient.Current.FailToLoad("no fill"); });
			var video = Create<UnityVideo>();
			var videoClosed = 0;
			video.AddClosedEventListener(sender => { videoClosed++; sender.OnShowResult(ShowResult.Finished); });

			interstitial.LoadAd();
			AdClient.Current.Close();
			video.OnShowResult(ShowResult.Skipped);

			Assert.Equal(1, interstitialClosed);
			Assert.Equal(1, videoClosed);
			AdClient.Current.FailToLoad("no fill");
			Assert.Equal(2, interstitialClosed);
		}

		[Fact]
		public void UnityAdsShowWhenReadyAndEveryResultClosesTheVideos()
		{
			var banner = Create<UnityBanner>();
			var video = Create<UnityVideo>();
			var rewardVideo = Create<UnityRewardVideo>();
			var closed = new System.Collections.Generic.List<string>();
			video.AddClosedEventListener(sender => closed.Add("video"));
			rewardVideo.AddClosedEventListener(sender => closed.Add("rewardedVideo"));

			banner.Show();
			foreach (var result in new[] { ShowResult.Finished, ShowResult.Skipped, ShowResult.Failed })
			{
				video.Show();
				Advertisement.End(result);
				rewardVideo.Show();
				Advertisement.End(result);
			}

			var lines = StandIn.TakeLines();
			Assert.Equal("Advertisement.Banner.Show banner", lines.First());
			Assert.Equal(new[] { "video", "rewardedVideo" },
				lines.Where(line => line.StartsWith("Advertisement.Show ")).Select(line => line.Substring(19)).Distinct());
			Assert.Equal(Enumerable.Repeat(new[] { "video", "rewardedVideo" }, 3).SelectMany(pair => pair), closed);
		}
	}
}
