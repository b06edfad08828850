/*
 * Tracks the current run's Score (break count and coins) and folds it into the cumulative
 * TotalScore. AddTotalScore does not clear Score, so a second call before ResetScore would add the
 * same run twice.
 */
using BreakBlockBall.Components.Breakers;

namespace BreakBlockBall.Systems.Breakers
{
    /// <summary>
    /// スコアシステム.
    /// </summary>
    public static class ScoreSystem
    {
        /// <summary>
        /// スコアを増やす.
        /// </summary>
        public static void AddScore(this IScore entity, long coin)
        {
            // Each call counts one break, whatever the coin value.
            entity.Score.breakCount++;
            entity.Score.coins += coin;
        }

        /// <summary>
        /// スコアを総合スコアに加算.
        /// </summary>
        public static void AddTotalScore(this IScore entity)
        {
            var score = entity.Score;

            entity.TotalScore.breakCount += score.breakCount;
            entity.TotalScore.coins += score.coins;
        }

        /// <summary>
        /// スコアをリセット.
        /// </summary>
        public static void ResetScore(this IScore entity)
        {
            entity.Score.breakCount = 0;
            entity.Score.coins = 0;
        }
    }
}
