using CasualGames.Systems;

namespace BreakBlockBall.Systems.Directors
{
    /// <summary>
    /// ゲームプレイ画面のステータス。
    /// </summary>
    public enum GamePlayScreenStatus
    {
        /// <summary>
        /// スタート演出中。
        /// </summary>
        Starting,

        /// <summary>
        /// ゲームプレイ中。
        /// </summary>
        Playing,

        /// <summary>
        /// フィニッシュ演出中。
        /// </summary>
        Finishing,
    }

    /// <summary>
    /// ディレクターシステムを公開するインタフェース。
    /// </summary>
    public interface IDirector : IEntity
    {
        /// <summary>
        /// ゲームプレイ画面のステータス。
        /// </summary>
        GamePlayScreenStatus Status { get; }
    }
}
