using BreakBlockBall.Components.Breakers;

namespace BreakBlockBall.Systems.Breakers
{
    /// <summary>
    /// ボールの状態を公開するシステムのインタフェース。
    /// </summary>
    public interface IBallStatus
    {
        /// <summary>
        /// ボーラーコンフィグ。
        /// </summary>
        BreakerConfig BreakerConfig { get; }

        /// <summary>
        /// ボールステータス。
        /// </summary>
        BallStatus BallStatus { get; }
    }
}
