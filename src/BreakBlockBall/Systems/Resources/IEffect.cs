using UnityEngine;

namespace BreakBlockBall.Systems.Resources
{
    /// <summary>
    /// ゲームオブジェクトエフェクト関連システムのインタフェース。
    /// </summary>
    public interface IEffect
    {
        /// <summary>
        /// エフェクトオブジェクト。
        /// </summary>
        ParticleSystem Effect { get; }
    }
}
