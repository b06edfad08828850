using BreakBlockBall.Entities.Breakers;
using BreakBlockBall.Entities.Stages;

namespace BreakBlockBall.Systems.Analytics
{
    /// <summary>
    /// アナリティクスシステムインタフェース。
    /// </summary>
    public interface IAnalytics
    {
        /// <summary>
        /// ステージ。
        /// </summary>
        Stage Stage { get; }

        /// <summary>
        /// バトル情報。
        /// </summary>
        Breaker Breaker { get; }
    }
}
