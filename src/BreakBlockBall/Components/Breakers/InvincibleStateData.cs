/*
 * Tracks invincibility: break and occurrence counters, active flag, time remaining and extra
 * acceleration.
 */
using UnityEngine;

namespace BreakBlockBall.Components.Breakers
{
    public class InvincibleStateData
    {
        public long breakCount;
        public long occurrenceCount;
        public bool enabled;
        public float remainTime;
        public float bonusAcceleration;
    }
}
