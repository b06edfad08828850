using BreakBlockBall.Components.Breakers;

namespace BreakBlockBall.Systems.Breakers
{
    /// <summary>
    /// ボールエンハンスを公開するシステム。
    /// </summary>
    public interface IEnhance
    {
        /// <summary>
        /// ボーラーコンフィグ。
        /// </summary>
        BreakerConfig BreakerConfig { get; }

        /// <summary>
        /// 合計スコア情報。
        /// </summary>
        Score TotalScore { get; }

        /// <summary>
        /// ボール速度上昇エンハンスデータ。
        /// </summary>
        EnhanceData SpeedLimitEnhanceData { get; }
    }
}
