using System.Collections.Generic;
using BreakBlockBall.Entities.Breakers;

namespace BreakBlockBall.Systems.Breakers
{
    /// <summary>
    /// プレイヤーシステムを公開するインタフェース。
    /// </summary>
    public interface IPlayer : CasualGames.Systems.IEntity, IBallStatus
    {
        /// <summary>
        /// ハンドル。
        /// </summary>
        Handle Handle { get; }

        /// <summary>
        /// ボール。
        /// </summary>
        Ball Ball { get; }

        /// <summary>
        /// エクスプロージョンボール。
        /// </summary>
        List<ExplosionBall> ExplosionBalls { get; }
    }
}
