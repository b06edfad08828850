/*
 * Plays the entity's AudioClip with PlayOneShot on its AudioSource, so overlapping calls layer
 * rather than cut each other off.
 */
using UnityEngine;

namespace BreakBlockBall.Systems.Resources
{
    /// <summary>
    /// サウンドエフェクトシステム.
    /// </summary>
    public static class SoundEffectSystem
    {
        /// <summary>
        /// サウンドを再生.
        /// </summary>
        public static void Play(this ISoundEffect entity)
        {
            entity.AudioSource.PlayOneShot(entity.AudioClip);
        }
    }
}
