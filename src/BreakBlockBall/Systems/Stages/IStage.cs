using CasualGames.Systems;
using BreakBlockBall.Entities.Stages;

namespace BreakBlockBall.Systems.Stages
{
    /// <summary>
    /// ステージシステムを公開するインタフェース。
    /// </summary>
    public interface IStage : IEntity
    {
        /// <summary>
        /// ステージフロア。
        /// </summary>
        Floor Floor { get; }

        /// <summary>
        /// ステージブロック。
        /// </summary>
        Hurdle Hurdle { get; }
    }

    /// <summary>
    /// ステージエリアの種類。
    /// </summary>
    public enum StageAreaType
    {
        /// <summary>
        /// 最初のステージエリア。
        /// </summary>
        FirstStageArea = 1,

        /// <summary>
        /// 中間のステージエリア。
        /// </summary>
        MiddleStageArea = 6,

        /// <summary>
        /// 最後のステージエリア。
        /// </summary>
        LastStageArea = 16,
    }
}
