using System.IO;
using System.Linq;
using BreakBlockBall.Entities.Stages;
using BreakBlockBall.Entities.UI;
using BreakBlockBall.Systems.Directors;
using CasualGames.Systems.Utilities;
using Host;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// One test a job, played through the host as a player would.
	/// </summary>
	public class JobTests
	{
		[Fact]
		public void StartBuildsTheStageAndShowsTheReadyScreen()
		{
			// Every job starts from a freshly built scene; the returned screen text is what the
			// assertions below search.
			var screen = Scene.Start();

			// The floor starts as two areas, at z 0 and z 200.
			Assert.Equal(new[] { 0f, 200f }, Scene.AreaPositions(Scene.Stage.Floor.Areas));
			var floorArea = Scene.Stage.Floor.Areas[0].transform;
			Assert.Equal(50, floorArea.childCount);
			Assert.All(Enumerable.Range(0, 50), i => Assert.Equal(8, floorArea.GetChild(i).childCount));
			var rings = Scene.Stage.Hurdle.Areas.Single().transform;
			// The first hurdle area holds seven rings, 20 apart, from z 60 to z 180.
			Assert.Equal(new[] { 60f, 80f, 100f, 120f, 140f, 160f, 180f },
				Enumerable.Range(0, rings.childCount).Select(i => Mathf.Round(rings.GetChild(i).position.z)));
			var coins = Enumerable.Range(0, rings.childCount).Select(rings.GetChild)
				.SelectMany(part => Enumerable.Range(0, part.childCount).Select(i => part.GetChild(i).GetComponent<Block>().HurdleParameter.coin));
			Assert.Contains(11L, coins);
			// A hundred explosion balls are made up front and wait for the end of the run.
			Assert.Equal(100, Scene.Breaker.ExplosionBalls.Count);
			Assert.True(Scene.Breaker.Ball.gameObject.activeInHierarchy);

			Assert.Contains("Canvas/HeaderPanel/SpeedIntegerText: 0\n", screen);
			Assert.Contains("Canvas/HeaderPanel/SpeedLimitText: [ LIMIT: 80.00 km/h ]\n", screen);
			Assert.Contains("Canvas/HeaderPanel/CoinsText: 0\n", screen);
			Assert.Contains("CountBadge/CountText: +1\n", screen);
			Assert.Contains("CoinAreaPanel/CoinText: $100\n", screen);
			Assert.True(Scene.Shown("StartPanel/BuyAreaPanel/EnhancePanel1/SpeedLimitFrontPanel"));
			Assert.False(Scene.Shown("PlayingPanel"));
			Assert.False(Scene.Shown("FinishPanel"));
			Assert.Contains("> AnalyticsEvent.GameStart\n", screen);
			// The banner is requested and shown at start, before any tap.
			Assert.Contains("> BannerView.LoadAd ca-app-pub-3940256099942544/6300978111 test devices: SIMULATOR\n> BannerView.Show\n", screen);
		}

		[Fact]
		public void TapToPlayRollsTheBall()
		{
			Scene.Start();

			var screen = Game.Run(Scene.START);

			Assert.Equal(GamePlayScreenStatus.Playing, Scene.Director.Status);
			Assert.True(Scene.Shown("PlayingPanel"));
			Assert.False(Scene.Shown("StartPanel"));
			Assert.Contains("> AnalyticsEvent.LevelStart start_play total_break_count=0 total_coins=0 speed_limit=80\n", screen);
			Assert.Contains("> AudioSource.PlayOneShot TapToPlay\n", screen);
			// The start acceleration of 2 gives speed 20, ten times the acceleration.
			Assert.Equal(20f, Scene.Breaker.BallStatus.speedData.speed);
			Assert.Contains("Canvas/HeaderPanel/SpeedIntegerText: 20\n", screen);
		}

		[Fact]
		public void RollingMovesTheStageAhead()
		{
			Scene.Start();
			Game.Run(Scene.START);
			// With its collider off the ball hits no block, so it keeps speed 20 and rolls
			// straight ahead.
			Scene.Breaker.Ball.GetComponent<SphereCollider>().enabled = false;

			var screen = Game.Run("frames 600");

			Assert.InRange(Scene.Breaker.transform.position.z, 205f, 206f);
			// Once the ball passes z 200, both floor areas move ahead by 200.
			Assert.Equal(new[] { 200f, 400f }, Scene.AreaPositions(Scene.Stage.Floor.Areas));
			// The hurdle area at 0 is dropped once the ball is past 200, leaving 200 and 400.
			Assert.Equal(new[] { 200f, 400f }, Scene.AreaPositions(Scene.Stage.Hurdle.Areas));
			Assert.Contains("Canvas/PlayingPanel/PlayInfo1Panel/AreaText: ★2\n", screen);
			Assert.Contains("Canvas/PlayingPanel/PlayInfo2Panel/CoinsText: +0\n", screen);
			Assert.Contains("Canvas/HeaderPanel/SpeedIntegerText: 20\n", screen);
			var decimals = int.Parse(Scene.Text("HeaderPanel/SpeedDecimalText"));
			Assert.True(decimals < 50 || decimals > 50, "the decimals show the speed 20 with up to 0.5 of jitter");
		}

		[Fact]
		public void DraggingTurnsTheBallIntoTheNextSlot()
		{
			Scene.Start();
			Game.Run(Scene.START);

			// Seven frames of drag turn the handle by 7 × 400 / 60 ≈ 46.67 degrees.
			Game.Run("drag 1");
			Game.Run("frames 7");
			Game.Run("drag 0");
			var angle = Scene.Breaker.Handle.transform.localRotation.eulerAngles.z;
			Game.Run("frames 10");

			// The angle is read on release, so it holds only the frames spent dragging.
			Assert.Equal(7 * 400f / 60f, angle, 2);
			// Without a drag the handle keeps its angle.
			Assert.Equal(angle, Scene.Breaker.Handle.transform.localRotation.eulerAngles.z, 3);
			var ball = Scene.Breaker.Ball.transform.position;
			// The ball sits 4 from the axis at height 5 and snaps to the nearest of eight
			// 45-degree slots, so 46.67 degrees gives 45.
			Assert.Equal(45f, Mathf.Round(System.MathF.Atan2(ball.x, 5f - ball.y) * 180f / System.MathF.PI / 45f) * 45f);
			Assert.Equal(4f, new Vector3(ball.x, ball.y - 5f, 0f).magnitude, 3);
		}

		[Fact]
		public void TheBallBreaksTheBlockItMeets()
		{
			Scene.Start();
			Game.Run(Scene.START);
			var block = Scene.FirstBlock();
			var effect = block.transform.Find("ExplosionEffect").GetComponent<ParticleSystem>();
			var parameter = block.HurdleParameter;

			Scene.FramesUntil(() => Scene.Breaker.Score.breakCount == 1);

			// One hit adds the block's acceleration and restitution to the start acceleration of
			// 2.
			Assert.Equal(2f + parameter.acceleration + parameter.restitution, Scene.Breaker.BallStatus.acceleration, 4);
			Assert.Equal(parameter.coin, Scene.Breaker.Score.coins);
			Assert.False(block.transform.Find("Cube1").gameObject.activeSelf);
			Assert.True(effect.isPlaying);
			var prize = Scene.Find<PlayingPanel>("Canvas/PlayingPanel").gameObject.GetComponentInChildren<PrizeCoinText>();
			Assert.Equal("+" + parameter.coin, prize.GetComponent<TextMesh>().text);

			// Sixty frames in, the prize text has faded to about 0.4 alpha.
			Scene.Frames(60);
			Assert.InRange(prize.GetComponent<TextMesh>().color.a, 0.35f, 0.45f);
			// By 122 frames, both the effect and the prize text are gone.
			Scene.Frames(62);
			Assert.False(effect.isPlaying);
			Assert.False(prize.gameObject.activeInHierarchy);
		}

		[Fact]
		public void EveryTenthBreakMakesTheBallInvincibleForTenSeconds()
		{
			Scene.Start();
			Game.Run(Scene.START);
			Scene.Breaker.Ball.GetComponent<SphereCollider>().enabled = false;
			var effect = Scene.Breaker.Ball.transform.Find("InvincibleEffect").GetComponent<ParticleSystem>();
			// Ten breaks are enough to trigger invincibility on the next frame.
			Scene.Breaker.BallStatus.invincibleStateData.breakCount = 10;

			Game.Run("frames 1");

			Assert.True(Scene.Breaker.BallStatus.invincibleStateData.enabled);
			// While invincible the ball runs at the limit of 80.
			Assert.Equal(80f, Scene.Breaker.BallStatus.speedData.speed);
			Assert.True(effect.isPlaying);
			// At 60 frames a second, invincibility holds for 599 frames and has ended by frame
			// 601, about ten seconds.
			Game.Run("frames 598");
			Assert.True(Scene.Breaker.BallStatus.invincibleStateData.enabled);
			Game.Run("frames 2");
			Assert.False(Scene.Breaker.BallStatus.invincibleStateData.enabled);
			Assert.Equal(20f, Scene.Breaker.BallStatus.speedData.speed);
			Assert.False(effect.isPlaying);
		}

		[Fact]
		public void TheRunEndsWhenTheBallStops()
		{
			Scene.Start();
			var snapshot = Path.Combine(Application.persistentDataPath, SnapshotSystem.SNAPSHOT_FILE_NAME);
			// The file is removed first, so the check below reads only the image this run writes.
			File.Delete(snapshot);
			Game.Run(Scene.START);

			Scene.FramesUntil(() => Scene.Breaker.BallStatus.speedData.speed == 0f);

			var handleEffect = Scene.Breaker.Handle.gameObject.GetComponentInChildren<ParticleSystem>();
			Assert.True(handleEffect.isPlaying);
			// The first four bytes are the PNG file signature.
			Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(snapshot).Take(4));
			Assert.False(Scene.Breaker.Ball.gameObject.activeSelf);
			Assert.All(Scene.Breaker.ExplosionBalls, ball =>
			{
				Assert.True(ball.gameObject.activeSelf);
				Assert.NotEqual(0f, ball.GetComponent<Rigidbody>().velocity.magnitude);
			});
			Assert.False(Scene.Shown("FinishPanel"));
			// The finish panel waits about two seconds: it is hidden 119 frames after the stop and
			// shown two frames later.
			Game.Run("frames 119");
			Assert.False(Scene.Shown("FinishPanel"));

			var screen = Game.Run("frames 2");

			Assert.True(Scene.Shown("FinishPanel"));
			Assert.False(handleEffect.isPlaying);
			var maxSpeed = (int)Scene.Breaker.BallStatus.displayMaxSpeedData.speed;
			Assert.Contains("Canvas/FinishPanel/ResultPanel/SpeedInfoPanel/SpeedIntegerText: " + maxSpeed + "\n", screen);
			Assert.Contains("Canvas/FinishPanel/ResultPanel/CoinsInfoPanel/CoinsText: " + Scene.Breaker.Score.coins + "\n", screen);
			Assert.Contains("> AnalyticsEvent.LevelComplete finish_play break_count=" + Scene.Breaker.Score.breakCount, screen);
		}

		[Fact]
		public void ReplayPutsTheRunsCoinsIntoTheTotalAndResets()
		{
			Scene.Start();
			Scene.PlayToFinish();
			var coins = Scene.Breaker.Score.coins;
			Assert.True(coins > 0);

			var screen = Game.Run("tap Canvas/FinishPanel/ResultPanel/ReplayButton");
			Assert.Contains("> AnalyticsEvent.Custom ad_video_start\n> Advertisement.Show video\n", screen);
			// The finish panel stays until the ad reports its result.
			Assert.True(Scene.Shown("FinishPanel"));

			// A skipped ad still resets the run and banks its coins.
			screen = Game.Run("ad Skipped");
			Assert.Equal(GamePlayScreenStatus.Starting, Scene.Director.Status);
			Assert.True(Scene.Shown("StartPanel"));
			Assert.Equal(coins, Scene.Breaker.TotalScore.coins);
			Assert.Equal(0, Scene.Breaker.Score.coins);
			Assert.Contains("Canvas/HeaderPanel/CoinsText: " + coins + "\n", screen);
			// The breaker returns to its start point (0, 5, 5).
			Assert.Equal(new Vector3(0f, 5f, 5f).ToString(), Scene.Breaker.transform.position.ToString());
			Assert.True(Scene.Breaker.Ball.gameObject.activeSelf);
			Assert.Equal(0f, Scene.Breaker.BallStatus.speedData.speed);
			Assert.Equal(new[] { 0f, 200f }, Scene.AreaPositions(Scene.Stage.Floor.Areas));
			// The hurdle is rebuilt as a single area at 0.
			Assert.Equal(new[] { 0f }, Scene.AreaPositions(Scene.Stage.Hurdle.Areas));
		}

		[Fact]
		public void TheRewardedVideoAddsTheRunsCoinsOnceMore()
		{
			Scene.Start();
			Scene.PlayToFinish();
			var skipped = Scene.Breaker.Score.coins;
			Game.Run("tap Canvas/FinishPanel/ResultPanel/RewardsButton");
			// Skipping the rewarded video banks the coins once, as a replay would.
			Game.Run("ad Skipped");
			Assert.True(Scene.Shown("StartPanel"));
			Assert.Equal(skipped, Scene.Breaker.TotalScore.coins);

			Scene.PlayToFinish();
			var coins = Scene.Breaker.Score.coins;

			var screen = Game.Run("tap Canvas/FinishPanel/ResultPanel/RewardsButton");

			Assert.Contains("> AnalyticsEvent.Custom ad_reward_video_start\n> Advertisement.Show rewardedVideo\n", screen);
			Assert.True(Scene.Shown("FinishPanel"));
			Game.Run("ad Finished");
			Assert.True(Scene.Shown("StartPanel"));
			// A finished rewarded video banks the run's coins twice.
			Assert.Equal(skipped + 2 * coins, Scene.Breaker.TotalScore.coins);
		}

		[Fact]
		public void CoinsBuyAHigherSpeedLimit()
		{
			Scene.Start();
			Scene.PlayToFinish();
			// A total of 250 after the replay pays for one buy at 100 but not the next at 200.
			Scene.Breaker.Score.coins = 250;
			Game.Run("tap Canvas/FinishPanel/ResultPanel/ReplayButton");
			Game.Run("ad Finished");
			const string buy = "tap Canvas/StartPanel/BuyAreaPanel/EnhancePanel1/SpeedLimitButton";

			var screen = Game.Run(buy);

			Assert.Contains("> AnalyticsEvent.Custom buy_speed_limit enhance_count=1 enhance_value=1\n", screen);
			Assert.Contains("Canvas/HeaderPanel/SpeedLimitText: [ LIMIT: 81.00 km/h ]\n", screen);
			Assert.Contains("Canvas/HeaderPanel/CoinsText: 150\n", screen);
			Assert.Contains("CountBadge/CountText: +2\n", screen);
			Assert.Contains("CoinAreaPanel/CoinText: $200\n", screen);
			Assert.True(Scene.Shown("StartPanel/BuyAreaPanel/EnhancePanel1/SpeedLimitFrontPanel"));

			// With 150 coins against a price of 200, the second tap changes nothing and sends no
			// event.
			screen = Game.Run(buy);

			Assert.DoesNotContain("buy_speed_limit", screen);
			Assert.Contains("Canvas/HeaderPanel/SpeedLimitText: [ LIMIT: 81.00 km/h ]\n", screen);
			Assert.Contains("Canvas/HeaderPanel/CoinsText: 150\n", screen);
			Assert.Contains("CoinAreaPanel/CoinText: $200\n", screen);
			Game.Run(Scene.START);
			// The bought limit takes effect at the next start.
			Assert.Equal(81f, Scene.Breaker.BallStatus.speedData.speedLimit);
		}

		[Fact]
		public void TheFinishScreenOpensReviewShareAndLike()
		{
			Scene.Start();
			Scene.PlayToFinish();
			// The share text carries the maximum speed with two decimals.
			var maxSpeed = Scene.Breaker.BallStatus.displayMaxSpeedData.speed.ToString("F2");

			var review = Game.Run("tap Canvas/FinishPanel/UserPanel/ReviewButton");
			var share = Game.Run("tap Canvas/FinishPanel/UserPanel/ShareButton");
			var like = Game.Run("tap Canvas/FinishPanel/UserPanel/LikeButton");

			Assert.Contains("> Application.OpenURL itms-apps://itunes.apple.com/app/id0000000000\n", review);
			Assert.Contains("> Application.OpenURL https://twitter.com/intent/tweet?text=Max%20Speed%3A%20" + maxSpeed
				+ "km%2Fh%20%23G2B3%20New%20Record%21%21&url=http%3A%2F%2Fapp.example%2Fdownload\n", share);
			Assert.Contains("> AnalyticsEvent.Custom open_twitter\n> Application.OpenURL https://twitter.com/\n", like);
		}

		[Fact]
		public void TheDebugPanelRefreshesTheFpsOnceASecond()
		{
			Scene.Start();
			Assert.StartsWith("FPS: 59.9", Scene.Text("DebugLogPanel/LogMessageText"));

			// 29 frames of 1/30 s is under one second, so the reading is not refreshed yet.
			Scene.Frames(29, 1f / 30f);
			Assert.StartsWith("FPS: 59.9", Scene.Text("DebugLogPanel/LogMessageText"));
			Scene.Frames(2, 1f / 30f);

			// After 31 frames, just over a second, the reading is refreshed to about 30.
			Assert.Equal(30, System.Math.Round(float.Parse(Scene.Text("DebugLogPanel/LogMessageText").Substring(5))));
		}

		[Fact]
		public void QuitSendsThePlayTime()
		{
			Scene.Start();

			Assert.Contains("> AnalyticsEvent.GameOver game_end play_time=", Game.Run("quit"));
		}
	}
}
