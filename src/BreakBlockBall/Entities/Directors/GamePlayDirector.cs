/*
 * Scene controller that wires the UI panels, stage, breaker and ads together and moves between
 * Starting, Playing and Finishing. Initialize finds each child by path, initializes it, hooks
 * touch, break and ad-closed handlers, and enters the ready state. Tapping start moves to Playing,
 * where each Update advances stage and breaker; the breaker's fail event moves to Finishing.
 * Replay or reward videos return to ready when their ad closes, and ReadyPlay resets breaker and
 * stage when DirectorSystem reports finishing. Analytics events are sent at each transition.
 */
using BreakBlockBall.Entities.Breakers;
using BreakBlockBall.Entities.Stages;
using BreakBlockBall.Entities.UI;
using BreakBlockBall.Systems.Analytics;
using BreakBlockBall.Systems.Directors;
using CasualGames.Entities;
using CasualGames.Entities.UI;
using CasualGames.Systems;
using CasualGames.Systems.Utilities;
using UnityEngine;

namespace BreakBlockBall.Entities.Directors
{
    public class GamePlayDirector : BaseEntity, IDirector, IAnalytics, IEntity
    {
        /// <summary>
        /// Set to Starting, Playing or Finishing by ReadyPlay, StartPlay and StopPlay.
        /// </summary>
        public GamePlayScreenStatus Status { get; private set; }
        public Stage Stage { get; private set; }
        public Breaker Breaker { get; private set; }

        private BackgroundPanel backgroundPanel;
        private HeaderPanel headerPanel;
        private StartPanel startPanel;
        private PlayingPanel playingPanel;
        private FinishPanel finishPanel;

        private BreakBlockBall.Entities.Ads.GoogleMobileAds.BannerAds bannerGoogleMobileAds;
        private BreakBlockBall.Entities.Ads.UnityAds.VideoAds videoUnityAds;
        private BreakBlockBall.Entities.Ads.UnityAds.RewardVideoAds rewardVideoUnityAds;

        #region MonoBehaviour Methods

        private void Start()
        {
            // The start-game event is sent before any child is set up.
            AnalyticsSystem.SendEventStartGame(this);
            Initialize();
        }

        private void Update()
        {
            // Runs every frame; UpdatePlay returns at once unless DirectorSystem reports playing.
            UpdatePlay();
        }

        private void OnApplicationQuit()
        {
            AnalyticsSystem.SendEventEndGame(this);
        }

        #endregion

        #region BaseEntity Methods

        public override void Initialize()
        {
            // Set before ReadyPlay so the status holds a defined value when ReadyPlay checks for
            // finishing.
            Status = GamePlayScreenStatus.Starting;

            backgroundPanel = EntitySystem.FindComponent<BackgroundPanel>(this, "Canvas/BackgroundPanel");
            backgroundPanel.Initialize();

            headerPanel = EntitySystem.FindComponent<HeaderPanel>(this, "Canvas/HeaderPanel");
            headerPanel.Initialize();

            startPanel = EntitySystem.FindComponent<StartPanel>(this, "Canvas/StartPanel");
            startPanel.Initialize();
            startPanel.AddStartTouchListener(OnTapStart);
            startPanel.AddBuyButtonTouchListener(OnTapBuy);

            playingPanel = EntitySystem.FindComponent<PlayingPanel>(this, "Canvas/PlayingPanel");
            playingPanel.Initialize();

            finishPanel = EntitySystem.FindComponent<FinishPanel>(this, "Canvas/FinishPanel");
            finishPanel.Initialize();

            finishPanel.AddReplayButtonTouchListener(OnTapReplayButton);
            finishPanel.AddRewardsButtonTouchListener(OnTapRewardsButton);
            finishPanel.AddReviewButtonTouchListener(OnTapReviewButton);
            finishPanel.AddShareButtonTouchListener(OnTapShareButton);
            finishPanel.AddLikeButtonTouchListener(OnTapLikeButton);

            Stage = EntitySystem.FindComponent<Stage>(this, "Stage");
            Stage.Initialize();

            Breaker = EntitySystem.FindComponent<Breaker>(this, "Breaker");
            Breaker.Initialize();
            // Breaker events drive the play state: success refreshes panels, fail ends the run.
            Breaker.AddBreakSuccessListener(OnBlockBreakSuccess);
            Breaker.AddBreakFailListener(OnBlockBreakFail);

            bannerGoogleMobileAds =
                EntitySystem.FindComponent<BreakBlockBall.Entities.Ads.GoogleMobileAds.BannerAds>(this,
                    "Ads/GoogleMobileAds/BannerAds");
            bannerGoogleMobileAds.Initialize();

            videoUnityAds =
                EntitySystem.FindComponent<BreakBlockBall.Entities.Ads.UnityAds.VideoAds>(this, "Ads/UnityAds/VideoAds");
            videoUnityAds.Initialize();
            // Both video ads return to the ready state only through their closed callbacks.
            videoUnityAds.AddClosedEventListener(OnVideoUnityAdClosed);

            rewardVideoUnityAds =
                EntitySystem.FindComponent<BreakBlockBall.Entities.Ads.UnityAds.RewardVideoAds>(this,
                    "Ads/UnityAds/RewardVideoAds");
            rewardVideoUnityAds.Initialize();
            rewardVideoUnityAds.AddClosedEventListener(OnRewardVideoUnityAdClosed);

            // ReadyPlay uses every panel, the breaker and the banner found above, so it comes last
            // before Initialized is set.
            ReadyPlay();

            Initialized = true;
        }

        #endregion

        private void ReadyPlay()
        {
            // After a finished run the breaker is reset, which also banks its score into the
            // total, then the stage.
            if (DirectorSystem.Finishing(this))
            {
                Breaker.ResetPlay();
                Stage.ResetPlay();
            }

            Status = GamePlayScreenStatus.Starting;

            Stage.ReadyPlay();
            Breaker.ReadyPlay();

            headerPanel.Show();
            startPanel.Show();
            playingPanel.Hide();
            finishPanel.Hide();

            // The start panel shows whether an upgrade is possible, the next speed limit and its
            // coin cost.
            startPanel.UpdatePanel(Breaker.CanEnhance(), Breaker.GetNextEnhanceSpeedLimit(),
                Breaker.GetNextEnhanceRequiredCoins());
            UpdateHeaderPanel();

            // The banner is loaded and shown on every return to ready, not only the first.
            bannerGoogleMobileAds.LoadAd();
            bannerGoogleMobileAds.Show();
        }

        private void StartPlay()
        {
            AnalyticsSystem.SendEventStartPlay(this);
            Status = GamePlayScreenStatus.Playing;

            Stage.StartPlay();
            // Runs one driving step at once with this frame's delta.
            Breaker.StartPlay();
            backgroundPanel.PlaySoundEffect();

            headerPanel.Show();
            startPanel.Hide();
            playingPanel.Show();
            finishPanel.Hide();

            UpdateHeaderPanel();
        }

        /// <summary>
        /// Called only from the breaker's fail event.
        /// </summary>
        private void StopPlay()
        {
            AnalyticsSystem.SendEventFinishPlay(this);
            Status = GamePlayScreenStatus.Finishing;

            Stage.StopPlay();
            Breaker.StopPlay();

            headerPanel.Show();
            startPanel.Hide();
            playingPanel.Hide();
            finishPanel.Show();

            UpdateHeaderPanel();
            // The finish panel gets the run's max displayed speed and this run's coins (Score, not
            // TotalScore).
            finishPanel.UpdatePanel(Breaker.BallStatus.displayMaxSpeedData.speed, Breaker.Score.coins);
        }

        private void UpdatePlay()
        {
            if (!DirectorSystem.Playing(this))
            {
                return;
            }

            // The stage advances from the breaker's position before the breaker moves, so it sees
            // the previous frame's position.
            Stage.UpdatePlay(Breaker.Transform.position);
            Breaker.UpdatePlay(Time.deltaTime);

            // Only speed is refreshed per frame; the full header is refreshed on transitions and
            // break events.
            headerPanel.UpdateSpeedDecimal(Breaker.BallStatus.displaySpeedData.speed);
            playingPanel.UpdatePanel(Stage.GetArea(Breaker.Transform.position), Breaker.Score.coins);
        }

        private void UpdateHeaderPanel()
        {
            // Shows current displayed speed, its limit and the total coins across runs.
            headerPanel.UpdatePanel(Breaker.BallStatus.displaySpeedData.speed, Breaker.BallStatus.displaySpeedData.speedLimit,
                Breaker.TotalScore.coins);
        }

        /// <summary>
        /// Runs for every success event, including the refresh from invincibility changes, so
        /// ShowPrize runs then too.
        /// </summary>
        private void UpdatePlayPanel(Breaker sender)
        {
            UpdateHeaderPanel();
            playingPanel.ShowPrize(sender);
        }

        /// <summary>
        /// Applies the upgrade first, then logs it and refreshes both panels from the new values.
        /// </summary>
        private void UpdateBreakerStatus()
        {
            Breaker.UpdateBreakerStatus();
            AnalyticsSystem.SendEventBuySpeedLimit(this);
            startPanel.UpdatePanel(Breaker.CanEnhance(), Breaker.GetNextEnhanceSpeedLimit(),
                Breaker.GetNextEnhanceRequiredCoins());
            UpdateHeaderPanel();
        }

        private void ShowVideoAd()
        {
            AnalyticsSystem.SendEventStartVideoAd(this);
            videoUnityAds.Show();
        }

        private void ShowRewardVideoAd()
        {
            AnalyticsSystem.SendEventStartRewardVideoAd(this);
            rewardVideoUnityAds.Show();
        }

        private void OpenPlayStore()
        {
            AnalyticsSystem.SendEventOpenPlayStore(this);
            // On Android the review target is the app's package identifier; elsewhere a fixed
            // store ID string is passed.
            var target = Application.platform == RuntimePlatform.Android
                ? Application.identifier
                : "id0000000000";
            ApplicationLaunchSystem.StartReview(target);
        }

        private void ShareSocial()
        {
            AnalyticsSystem.SendEventShareSocial(this);
            var maxSpeed = Breaker.BallStatus.displayMaxSpeedData.speed;
            // Two decimals with a unit: 98.765 becomes "98.77km/h".
            var maxSpeedText = $"{maxSpeed:F2}km/h";
            var url = "http://app.example/download";
            var text = $"Max Speed: {maxSpeedText} #G2B3 New Record!!";
            SocialSystem.Share(text, url);
        }

        private void OpenFacebook()
        {
            // Bound to the finish panel's like button; logs and starts the Twitter launch.
            AnalyticsSystem.SendEventOpenTwitter(this);
            ApplicationLaunchSystem.StartTwitter();
        }

        private void OnTapStart(TouchPanel sender)
        {
            StartPlay();
        }

        private void OnTapBuy(TouchPanel sender)
        {
            UpdateBreakerStatus();
        }

        private void OnTapReplayButton(TouchPanel sender)
        {
            // Replay goes through a video ad; the return to ready happens in OnVideoUnityAdClosed,
            // not here.
            ShowVideoAd();
        }

        private void OnTapRewardsButton(TouchPanel sender)
        {
            ShowRewardVideoAd();
        }

        private void OnTapReviewButton(TouchPanel sender)
        {
            OpenPlayStore();
        }

        private void OnTapShareButton(TouchPanel sender)
        {
            ShareSocial();
        }

        private void OnTapLikeButton(TouchPanel sender)
        {
            OpenFacebook();
        }

        private void OnVideoUnityAdClosed(CasualGames.Entities.Ads.UnityAds.VideoAds sender)
        {
            // Any close result returns to ready, finished or not.
            ReadyPlay();
        }

        private void OnRewardVideoUnityAdClosed(CasualGames.Entities.Ads.UnityAds.RewardVideoAds sender)
        {
            // Adds the run's score to the total again, for a video watched to the end, before going
            // back to the ready state.
            if (sender.Result == UnityEngine.Advertisements.ShowResult.Finished)
            {
                Breaker.RewardScore();
            }
            // With status Finishing, ReadyPlay's Breaker.ResetPlay calls RewardScore once more
            // before the score is reset, so a finished reward video banks the run twice.
            ReadyPlay();
        }

        private void OnBlockBreakSuccess(Breaker sender)
        {
            // Fires for broken blocks, moving wall hits and invincibility changes.
            UpdatePlayPanel(sender);
        }

        private void OnBlockBreakFail(Breaker sender)
        {
            // The breaker raises this after its delayed wall-stop check.
            StopPlay();
        }
    }
}
