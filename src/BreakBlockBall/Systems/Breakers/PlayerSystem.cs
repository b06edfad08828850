/*
 * Runs the player's per-frame behaviour. Driving runs three steps in order. AutoRun recomputes
 * speed, rolls the ball and moves the root forward along z by speed × deltaTime. Handling steers
 * the handle while the mouse is dragged. Last, the display speed is given its jitter.
 * ResetPosition puts the root, handle, ball and explosion balls back at their config positions,
 * showing only the main ball. ChangeInvincible wraps BallStatusSystem's state change and keeps the
 * ball's effect in step with it.
 */
using BreakBlockBall.Components.Breakers;
using BreakBlockBall.Entities.Breakers;
using UnityEngine;

namespace BreakBlockBall.Systems.Breakers
{
    /// <summary>
    /// プレイヤーシステム.
    /// </summary>
    public static class PlayerSystem
    {
        /// <summary>
        /// プレイヤーステータスを初期化して、アイドリング状態にする.
        /// </summary>
        public static void Idling(this IPlayer entity)
            => entity.InitializeStatus();

        /// <summary>
        /// プレイヤー運転.
        /// </summary>
        public static void Driving(this IPlayer entity, float deltaTime)
        {
            // Speed is recomputed inside AutoRun before moving, so this frame's movement uses the
            // current mass, acceleration and bonus.
            entity.AutoRun(deltaTime);

            entity.Handling(deltaTime);

            // The jitter must come last, after CalculateSpeed in AutoRun has rewritten the display
            // speed; otherwise the jitter would be overwritten.
            entity.FluctuationDisplaySpeed();
        }

        /// <summary>
        /// 位置をリセット.
        /// </summary>
        public static void ResetPosition(this IPlayer entity)
        {
            var config = entity.BreakerConfig;

            var transform = entity.Transform;
            transform.position = config.defaultPosition;
            transform.rotation = Quaternion.identity;

            var handle = entity.Handle;
            handle.transform.localPosition = Vector3.zero;
            handle.transform.rotation = Quaternion.identity;

            var ball = entity.Ball;
            ball.transform.localPosition = config.ballAdjustPosition;
            ball.transform.rotation = Quaternion.identity;
            ball.Show();

            var explosionBalls = entity.ExplosionBalls;
            foreach (var item in explosionBalls)
            {
                item.transform.localPosition = config.ballAdjustPosition;
                item.transform.rotation = Quaternion.identity;
                item.Hide();
            }
        }

        /// <summary>
        /// プレイヤー自動走行.
        /// </summary>
        private static void AutoRun(this IPlayer entity, float deltaTime)
        {
            var config = entity.BreakerConfig;
            var status = entity.BallStatus;

            entity.CalculateSpeed();

            // 転がるアニメーション.
            entity.Ball.transform.Rotate(new Vector3(status.speedData.speed * config.rollingSpeed * deltaTime, 0f, 0f));

            // 前進移動.
            entity.Transform.position += new Vector3(0f, 0f, status.speedData.speed * deltaTime);
        }

        /// <summary>
        /// プレイヤー操作.
        /// </summary>
        private static void Handling(this IPlayer entity, float deltaTime)
        {
            // 操作しなくていい条件を先に見ておく
            if (entity.Stopped()) return;
            // Steering only happens while the left mouse button is held.
            if (!Input.GetMouseButton(0)) return;

            var config = entity.BreakerConfig;
            var handle = entity.Handle;

            var axisValue = Input.GetAxis("Mouse X");

            // 0なら感度良くないので細いTap操作を止める時
            if (Mathf.Approximately(axisValue, 0f)) return;

            // 補正.
            if (Mathf.Abs(axisValue) < config.axisValueMin)
            {
                // Clamps the magnitude into [axisValueMin, axisValueMax] and keeps the sign. With
                // 0.3 and 1.3, an input of 0.1 becomes 0.3 and -2 becomes -1.3.
                axisValue = Mathf.Sign(axisValue) * config.axisValueMin;
            }
            if (Mathf.Abs(axisValue) > config.axisValueMax)
            {
                axisValue = Mathf.Sign(axisValue) * config.axisValueMax;
            }

            // 操作する方向.
            var handleDirection = new Vector3(0, 0, axisValue);

            // ハンドル速度を計算.
            var eulerAngles = config.handlingSpeedCoefficient * handleDirection * deltaTime;

            // ハンドルを操作.
            var rotate = handle.transform.localRotation;
            // The delta is added to the current local Euler angles and turned back into a
            // quaternion.
            var eulerAnglesCalc = rotate.eulerAngles;
            eulerAnglesCalc += eulerAngles;
            var handleRotateCalc = Quaternion.Euler(eulerAnglesCalc);
            handle.transform.localRotation = handleRotateCalc;
        }

        /// <summary>
        /// プレイヤーが停止しているか.
        /// </summary>
        public static bool Stopped(this IPlayer entity)
            => entity.StoppedSpeed();

        /// <summary>
        /// プレイヤーを無敵状態に変更.
        /// </summary>
        public static bool ChangeInvincible(this IPlayer entity)
        {
            // The state change runs first so the effect matches the new state. Start or stop is
            // called on every call, whether or not the state changed.
            var changed = entity.ChangeInvincibleState();

            if (entity.IsInvincible())
            {
                entity.Ball.StartInvincibleEffect();
            }
            else
            {
                entity.Ball.StopInvincibleEffect();
            }

            return changed;
        }

    }
}
