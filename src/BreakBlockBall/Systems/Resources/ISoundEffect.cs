using UnityEngine;

namespace BreakBlockBall.Systems.Resources
{
    /// <summary>
    /// サウンドエフェクト関連システムのインタフェース。
    /// </summary>
    public interface ISoundEffect
    {
        /// <summary>
        /// AudioSource。
        /// </summary>
        AudioSource AudioSource { get; }

        /// <summary>
        /// AudioClip。
        /// </summary>
        AudioClip AudioClip { get; }
    }
}
