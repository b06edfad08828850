/*
 * Starts and stops an entity's effect, doing nothing when Effect is null. Start activates the
 * GameObject before Play, and Stop stops the effect before deactivating its object.
 */
using UnityEngine;

namespace BreakBlockBall.Systems.Resources
{
    public static class EffectSystem
    {
        /// <summary>
        /// エフェクトを開始.
        /// </summary>
        public static void StartEffect(this IEffect entity)
        {
            var effect = entity.Effect;
            if (effect != null)
            {
                effect.gameObject.SetActive(true);
                effect.Play();
            }
        }

        /// <summary>
        /// エフェクトを停止.
        /// </summary>
        public static void StopEffect(this IEffect entity)
        {
            var effect = entity.Effect;
            if (effect != null)
            {
                effect.Stop();
                effect.gameObject.SetActive(false);
            }
        }
    }
}
