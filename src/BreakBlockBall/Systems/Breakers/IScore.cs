using BreakBlockBall.Components.Breakers;

namespace BreakBlockBall.Systems.Breakers
{
    /// <summary>
    /// スコアシステムを公開するインタフェース。
    /// </summary>
    public interface IScore
    {
        /// <summary>
        /// スコア情報。
        /// </summary>
        Score Score { get; }

        /// <summary>
        /// 合計スコア情報。
        /// </summary>
        Score TotalScore { get; }
    }
}
