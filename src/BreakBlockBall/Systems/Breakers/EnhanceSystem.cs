/*
 * Handles speed-limit upgrades bought with cumulative coins. Cost grows linearly: the n-th upgrade
 * costs enhanceRequiredCoinsSpeedLimit × n. The number of upgrades is capped so that base plus
 * count × coefficient does not pass speedLimitMax. EnhanceSpeedLimit only changes the enhancement
 * data and the coins; BallStatusSystem.UpdateSpeedLimit is what applies the new limit to the ball.
 */
using BreakBlockBall.Components.Breakers;

namespace BreakBlockBall.Systems.Breakers
{
    /// <summary>
    /// 強化システム.
    /// </summary>
    public static class EnhanceSystem
    {
        /// <summary>
        /// 速度上限を強化.
        /// </summary>
        public static void EnhanceSpeedLimit(this IEnhance entity)
        {
            if (!entity.CanEnhanceSpeedLimit())
            {
                return;
            }

            var config = entity.BreakerConfig;

            // 強化データを更新.
            entity.SpeedLimitEnhanceData.count++;
            entity.SpeedLimitEnhanceData.enhance += config.enhanceSpeedLimitCoefficient;

            // 消費.
            entity.TotalScore.coins -= config.enhanceRequiredCoinsSpeedLimit * entity.SpeedLimitEnhanceData.count;
        }

        /// <summary>
        /// 速度上限を強化可能かどうか.
        /// </summary>
        public static bool CanEnhanceSpeedLimit(this IEnhance entity)
        {
            var config = entity.BreakerConfig;
            var score = entity.TotalScore;

            var nextEnhanceRequiredCoins = entity.CalculateNextEnhanceRequiredCoins();
            if (score.coins < nextEnhanceRequiredCoins)
            {
                return false;
            }

            // Example: (200 - 80) / 1 allows 120 upgrades.
            var limit = (config.speedLimitMax - config.speedBaseLimit) / config.enhanceSpeedLimitCoefficient;
            if (entity.SpeedLimitEnhanceData.count >= limit)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 次回の速度上限の強化を計算.
        /// </summary>
        public static float CalculateNextEnhanceSpeedLimit(this IEnhance entity)
        {
            var config = entity.BreakerConfig;
            var nextEnhance = entity.SpeedLimitEnhanceData.enhance + config.enhanceSpeedLimitCoefficient;
            return nextEnhance;
        }

        /// <summary>
        /// 次回の速度上限の強化に必要なコインを計算.
        /// </summary>
        public static long CalculateNextEnhanceRequiredCoins(this IEnhance entity)
        {
            var config = entity.BreakerConfig;
            var nextEnhanceCount = entity.SpeedLimitEnhanceData.count + 1;
            var nextRequiredCoins = config.enhanceRequiredCoinsSpeedLimit * nextEnhanceCount;
            return nextRequiredCoins;
        }
    }
}
