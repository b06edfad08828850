using System.Collections.Generic;
using BreakBlockBall.Entities.Stages;

namespace BreakBlockBall.Systems.Breakers
{
    /// <summary>
    /// ボーラーシステムインタフェース。
    /// </summary>
    public interface IBreaker : IPlayer, IScore, IEnhance, CasualGames.Systems.IEntity
    {
        /// <summary>
        /// 破壊したブロックのスタック。
        /// </summary>
        Stack<Block> BreakedBlockStack { get; }
    }
}
