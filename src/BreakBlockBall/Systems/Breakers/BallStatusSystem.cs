/*
 * Keeps the ball's speed state. Speed is mass × acceleration × invincibility bonus, capped by the
 * lower of the current speed limit and config.speedLimitMax. A display copy is scaled by
 * displaySpeedCoefficient, and a running peak display speed is kept alongside it. Every method
 * that changes mass, acceleration or bonus re-runs CalculateSpeed, so speedData stays in step with
 * its inputs. Invincibility is a timed state: breaks are counted only outside it.
 * ChangeInvincibleState, called once per frame, enters the state every
 * invincibleOccurrenceConditionCount breaks and leaves it when the remaining time runs out.
 */
using BreakBlockBall.Components.Breakers;
using UnityEngine;

namespace BreakBlockBall.Systems.Breakers
{
    /// <summary>
    /// ボール状態システム.
    /// </summary>
    public static class BallStatusSystem
    {
        /// <summary>
        /// 状態を初期化.
        /// </summary>
        public static void InitializeStatus(this IBallStatus entity)
        {
            var config = entity.BreakerConfig;

            entity.BallStatus.speedData.speed = 0f;

            entity.BallStatus.displaySpeedData.speed = 0f;
            entity.BallStatus.displayMaxSpeedData.speed = 0f;

            // The limit is seeded from config only while it is still zero. A limit already raised
            // by UpdateSpeedLimit therefore survives re-initialisation between plays.
            if (Mathf.Approximately(entity.BallStatus.speedData.speedLimit, 0f))
            {
                entity.BallStatus.speedData.speedLimit = config.speedBaseLimit;

                // This must follow the speedLimit assignment because CalculateDisplaySpeedLimit
                // reads it; the result is rounded to a whole number.
                entity.BallStatus.displaySpeedData.speedLimit = CalculateDisplaySpeedLimit(entity);
                entity.BallStatus.displayMaxSpeedData.speedLimit = CalculateDisplaySpeedLimit(entity);
            }

            entity.BallStatus.invincibleStateData.enabled = false;
            entity.BallStatus.invincibleStateData.remainTime = 0f;
            entity.BallStatus.invincibleStateData.breakCount = 0L;
            entity.BallStatus.invincibleStateData.occurrenceCount = 0L;
            // A bonus of 1 is the neutral multiplier in CalculateSpeed; leaving it at 0 would
            // force every speed to 0.
            entity.BallStatus.invincibleStateData.bonusAcceleration = 1f;
        }

        /// <summary>
        /// 速度上限.
        /// </summary>
        public static void UpdateSpeedLimit(this IBallStatus entity, EnhanceData speedLimitEnhanceData)
        {
            var config = entity.BreakerConfig;

            // The limit is the base plus the accumulated enhancement, for example 80 + 3 = 83. It
            // is not capped here, because CalculateSpeed still caps speed at speedLimitMax.
            entity.BallStatus.speedData.speedLimit = config.speedBaseLimit + speedLimitEnhanceData.enhance;

            entity.BallStatus.displaySpeedData.speedLimit = Mathf.Round(entity.BallStatus.speedData.speedLimit * config.displaySpeedCoefficient);
        }

        /// <summary>
        /// 速度状態リセット.
        /// </summary>
        public static void ResetStatus(this IBallStatus entity)
        {
            var config = entity.BreakerConfig;
            var status = entity.BallStatus;

            // 慣性.
            status.mass = config.mass;
            // 加速度.
            status.acceleration = config.acceleration;

            // Recomputes speed so it reflects the freshly reset mass and acceleration.
            CalculateSpeed(entity);
        }

        /// <summary>
        /// 慣性を増やす.
        /// </summary>
        public static void AddMass(this IBallStatus entity, float mass)
        {
            entity.BallStatus.mass += mass;

            CalculateSpeed(entity);
        }

        /// <summary>
        /// 加速度を計算.
        /// </summary>
        public static void CalculateAcceleration(this IBallStatus entity, float acceleration, float restitution)
        {
            // Acceleration and restitution are applied as one delta, and the result is floored at
            // zero. For example, acceleration 2 with a delta of -5 would give -3, so acceleration
            // becomes 0 instead.
            var data = acceleration + restitution;
            var calcData = entity.BallStatus.acceleration + data;
            if (calcData < 0f)
            {
                entity.BallStatus.acceleration = 0f;
            }
            else
            {
                entity.BallStatus.acceleration += data;
            }

            CalculateSpeed(entity);

            // Once speed is zero or below, both the real and the display speed are snapped to
            // exactly 0, so later stop checks and the display agree.
            if (entity.StoppedSpeed())
            {
                entity.BallStatus.speedData.speed = 0f;
                entity.BallStatus.displaySpeedData.speed = 0f;
            }
        }

        /// <summary>
        /// 速度を計算.
        /// </summary>
        public static void CalculateSpeed(this IBallStatus entity)
        {
            var config = entity.BreakerConfig;
            var status = entity.BallStatus;
            var invincible = entity.BallStatus.invincibleStateData;

            // Example: mass 10, acceleration 2 and bonus 1 give 20, which is under a limit of 80,
            // so speed is 20. With an invincibility bonus of 10 the product is 200, which is
            // capped to 80.
            var calcSpeed = status.mass * status.acceleration * invincible.bonusAcceleration;
            var clampSpeed = Mathf.Min(status.speedData.speedLimit, config.speedLimitMax);

            var speed = Mathf.Min(calcSpeed, clampSpeed);
            entity.BallStatus.speedData.speed = speed;

            entity.BallStatus.displaySpeedData.speed = CalculateDisplaySpeed(entity);

            // The peak only ever grows; only InitializeStatus resets it to 0.
            if (entity.BallStatus.displayMaxSpeedData.speed < entity.BallStatus.displaySpeedData.speed)
            {
                entity.BallStatus.displayMaxSpeedData.speed = entity.BallStatus.displaySpeedData.speed;
            }
        }

        /// <summary>
        /// 表示速度に揺らぎ.
        /// </summary>
        public static void FluctuationDisplaySpeed(this IBallStatus entity)
        {
            // The jitter, between -0.5 and 0.5, is applied to the display value only. Each call
            // starts again from the true display speed, so the offsets never accumulate and
            // speedData is untouched.
            var speed = Random.Range(-0.5f, 0.5f);
            entity.BallStatus.displaySpeedData.speed = CalculateDisplaySpeed(entity) + speed;
        }

        /// <summary>
        /// 無敵状態発動回数増やす.
        /// </summary>
        public static void AddInvincibleStateBreakCount(this IBallStatus entity)
        {
            // Breaks made while invincible do not count toward the next trigger.
            if (entity.IsInvincible() is false)
            {
                entity.BallStatus.invincibleStateData.breakCount++;
            }
        }

        /// <summary>
        /// 無敵状態.
        /// </summary>
        public static bool ChangeInvincibleState(this IBallStatus entity)
        {
            var config = entity.BreakerConfig;

            if (entity.IsInvincible())
            {
                // Time.deltaTime is subtracted on each call, so the countdown tracks real seconds
                // only if this runs exactly once per frame. Returns true only on a transition into
                // or out of the state.
                entity.BallStatus.invincibleStateData.remainTime -= Time.deltaTime;
                if (entity.BallStatus.invincibleStateData.remainTime <= 0f)
                {
                    entity.BallStatus.invincibleStateData.enabled = false;
                    entity.BallStatus.invincibleStateData.remainTime = 0f;
                    entity.BallStatus.invincibleStateData.bonusAcceleration = 1f;

                    entity.CalculateSpeed();

                    return true;
                }
            }
            else
            {
                var data = entity.BallStatus.invincibleStateData;
                // This is the number of thresholds passed minus the triggers already used. With a
                // condition count of 10, breakCount 10 and occurrenceCount 0 give 1, which
                // triggers. The next trigger then needs breakCount 20.
                var count = data.breakCount / config.invincibleOccurrenceConditionCount - data.occurrenceCount;
                if (count > 0)
                {
                    entity.BallStatus.invincibleStateData.enabled = true;
                    entity.BallStatus.invincibleStateData.occurrenceCount++;
                    entity.BallStatus.invincibleStateData.remainTime = config.invincibleRemainTime;
                    entity.BallStatus.invincibleStateData.bonusAcceleration = config.invincibleBonusAcceleration;

                    entity.CalculateSpeed();

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// エンティティが無敵状態かどうか.
        /// </summary>
        public static bool IsInvincible(this IBallStatus entity)
            => entity.BallStatus.invincibleStateData.enabled;

        /// <summary>
        /// 速度が止まっているかどうか.
        /// </summary>
        public static bool StoppedSpeed(this IBallStatus entity)
            => entity.BallStatus.speedData.speed <= 0f;

        /// <summary>
        /// 表示速度を計算.
        /// </summary>
        private static float CalculateDisplaySpeed(this IBallStatus entity)
        {
            var config = entity.BreakerConfig;
            var status = entity.BallStatus;
            // The display speed is left unrounded, unlike the display limit, which is rounded.
            var displaySpeed = status.speedData.speed * config.displaySpeedCoefficient;
            return displaySpeed;
        }

        /// <summary>
        /// 表示速度上限を計算.
        /// </summary>
        private static float CalculateDisplaySpeedLimit(this IBallStatus entity)
        {
            var config = entity.BreakerConfig;
            var status = entity.BallStatus;
            var displaySpeedLimit = Mathf.Round(status.speedData.speedLimit * config.displaySpeedCoefficient);
            return displaySpeedLimit;
        }
    }
}
