/*
 * Container of tuning values for the breaker: input axis range, ball physics, speed limits and
 * display scaling, enhancement cost and step, invincibility trigger, duration and bonus, and start
 * and ball-offset positions. Breaker fills every field from BreakerSystem constants in Initialize.
 */
using UnityEngine;

namespace BreakBlockBall.Components.Breakers
{
    public class BreakerConfig
    {
        public float axisValueMin;
        public float axisValueMax;
        public float mass;
        public float acceleration;
        public float rollingSpeed;
        public float handlingSpeedCoefficient;
        public float speedBaseLimit;
        public float speedLimitMax;
        public float displaySpeedCoefficient;
        public int enhanceRequiredCoinsSpeedLimit;
        public float enhanceSpeedLimitCoefficient;
        public int invincibleOccurrenceConditionCount;
        public float invincibleRemainTime;
        public float invincibleBonusAcceleration;
        public Vector3 defaultPosition;
        public Vector3 ballAdjustPosition;
    }
}
