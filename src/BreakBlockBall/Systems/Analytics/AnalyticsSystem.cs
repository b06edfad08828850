/*
 * Sends game events to Unity Analytics through AnalyticsEvent. Some events carry a parameter
 * dictionary that is read from the entity's breaker and stage state at the moment of the call. The
 * name-only events never read the entity argument. Start-play reports cumulative TotalScore, while
 * finish-play reports the current run's Score. Finish-play therefore sends whatever Score holds
 * when it runs, so calling it after ScoreSystem.ResetScore would report zero breaks and coins.
 */
using BreakBlockBall.Components.Breakers;
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;

namespace BreakBlockBall.Systems.Analytics
{
    /// <summary>
    /// アナリティクスシステム.
    /// </summary>
    public static class AnalyticsSystem
    {
        /// <summary>
        /// アナリティクスシステム ゲーム開始.
        /// </summary>
        public static void SendEventStartGame(this IAnalytics entity) =>
            AnalyticsEvent.GameStart();

        /// <summary>
        /// アナリティクスシステム ゲーム終了.
        /// </summary>
        public static void SendEventEndGame(this IAnalytics entity)
        {
            // Time.realtimeSinceStartup counts seconds since the application launched and ignores
            // timeScale, so play_time is total session time, not the length of one play.
            var feature = new Dictionary<string, object>
            {
                { "play_time", Time.realtimeSinceStartup }
            };
            AnalyticsEvent.GameOver("game_end", feature);
        }

        /// <summary>
        /// アナリティクスシステム プレイ開始.
        /// </summary>
        public static void SendEventStartPlay(this IAnalytics entity)
        {
            // TotalScore is the cumulative tally across runs, and speed_limit is the rounded
            // display limit that BallStatusSystem writes.
            var status = entity.Breaker.BallStatus;
            var score = entity.Breaker.TotalScore;
            var feature = new Dictionary<string, object>
            {
                { "total_break_count", score.breakCount },
                { "total_coins", score.coins },
                { "speed_limit", status.displaySpeedData.speedLimit }
            };
            AnalyticsEvent.LevelStart("start_play", feature);
        }

        /// <summary>
        /// アナリティクスシステム プレイ終了.
        /// </summary>
        public static void SendEventFinishPlay(this IAnalytics entity)
        {
            // Score here is the current run only. max_speed is the running peak kept by
            // BallStatusSystem.CalculateSpeed, and area is the floor's area counter, which
            // FloorSystem advances.
            var status = entity.Breaker.BallStatus;
            var score = entity.Breaker.Score;
            var position = entity.Stage.Floor.StagePosition;
            var feature = new Dictionary<string, object>
            {
                { "break_count", score.breakCount },
                { "coins", score.coins },
                { "max_speed", status.displayMaxSpeedData.speed },
                { "speed_limit", status.displaySpeedData.speedLimit },
                { "area", position.area }
            };
            AnalyticsEvent.LevelComplete("finish_play", feature);
        }

        /// <summary>
        /// アナリティクスシステム 速度上限購入.
        /// </summary>
        public static void SendEventBuySpeedLimit(this IAnalytics entity)
        {
            // Reports the count and accumulated bonus as they stand at call time;
            // EnhanceSystem.EnhanceSpeedLimit increments both on each purchase.
            var data = entity.Breaker.SpeedLimitEnhanceData;
            var feature = new Dictionary<string, object>
            {
                { "enhance_count", data.count },
                { "enhance_value", data.enhance }
            };
            AnalyticsEvent.Custom("buy_speed_limit", feature);
        }

        /// <summary>
        /// アナリティクスシステム ビデオ広告開始.
        /// </summary>
        public static void SendEventStartVideoAd(this IAnalytics entity) =>
            AnalyticsEvent.Custom("ad_video_start");

        /// <summary>
        /// アナリティクスシステム 報酬ありビデオ広告開始.
        /// </summary>
        public static void SendEventStartRewardVideoAd(this IAnalytics entity) =>
            AnalyticsEvent.Custom("ad_reward_video_start");

        /// <summary>
        /// アナリティクスシステム 評価ページ遷移.
        /// </summary>
        public static void SendEventOpenPlayStore(this IAnalytics entity) =>
            AnalyticsEvent.Custom("open_play_store");

        /// <summary>
        /// アナリティクスシステム SNSシェア.
        /// </summary>
        public static void SendEventShareSocial(this IAnalytics entity) =>
            AnalyticsEvent.Custom("open_social_share");

        /// <summary>
        /// アナリティクスシステム Twitter ページ遷移.
        /// </summary>
        public static void SendEventOpenTwitter(this IAnalytics entity) =>
            AnalyticsEvent.Custom("open_twitter");
    }
}
