/*
 * Holds default tuning constants and resolves a breaker ball's collision with a block. Collide
 * first updates acceleration from the block's hurdle parameters through BallStatusSystem, then
 * checks whether that update stopped the ball. A moving ball breaks the block: it counts the
 * break, adds coins, stacks and hides the block, and plays its hit effect. If the ball stopped,
 * the handle plays its effect and takes a camera snapshot, and the ball is hidden and replaced by
 * the explosion balls. Because the stop check comes after the acceleration update, the block that
 * brings speed to zero is the one left unbroken.
 */
using BreakBlockBall.Components.Breakers;
using BreakBlockBall.Components.Stages;
using BreakBlockBall.Entities.Stages;
using CasualGames.Systems;
using BreakBlockBall.Entities.Breakers;
using UnityEngine;

namespace BreakBlockBall.Systems.Breakers
{
    /// <summary>
    /// ブレイカーシステム.
    /// </summary>
    public static class BreakerSystem
    {
        /// <summary>
        /// 位置X 初期値.
        /// </summary>
        public const float DEFAULT_POS_X = 0f;

        /// <summary>
        /// 位置Y 初期値.
        /// </summary>
        public const float DEFAULT_POS_Y = 5f;

        /// <summary>
        /// 位置Z 初期値.
        /// </summary>
        public const float DEFAULT_POS_Z = 5f;

        /// <summary>
        /// ボール位置調整X.
        /// </summary>
        public const float BALL_ADJUST_POS_X = 0f;

        /// <summary>
        /// ボール位置調整Y.
        /// </summary>
        public const float BALL_ADJUST_POS_Y = -4f;

        /// <summary>
        /// ボール位置調整Z.
        /// </summary>
        public const float BALL_ADJUST_POS_Z = 10f;

        /// <summary>
        /// 入力補正値の最小値.
        /// </summary>
        public const float INPUT_AXIS_VALUE_MIN = 0.3f;

        /// <summary>
        /// 入力補正値の最大値.
        /// </summary>
        public const float INPUT_AXIS_VALUE_MAX = 1.3f;

        /// <summary>
        /// 慣性初期値.
        /// </summary>
        public const float DEFAULT_BALL_MASS = 10f;

        /// <summary>
        /// 加速度初期値.
        /// </summary>
        public const float DEFAULT_BALL_ACCELERATION = 2f;

        /// <summary>
        /// ボール転がるスピード初期値.
        /// </summary>
        public const float DEFAULT_BALL_ROLLING_SPEED = 60f;

        /// <summary>
        /// 爆散ボール数初期値.
        /// </summary>
        public const int DEFAULT_BALL_EXPLOSION_NUM = 100;

        /// <summary>
        /// 爆散ボール加算力最小値.
        /// </summary>
        public const float BALL_EXPLOSION_ADD_FORCE_MIN = -7.5f;

        /// <summary>
        /// 爆散ボール加算力最大値.
        /// </summary>
        public const float BALL_EXPLOSION_ADD_FORCE_MAX = 7.5f;

        /// <summary>
        /// 操作速度係数.
        /// </summary>
        public const float HANDLING_SPEED_COEFFICIENT = 400f;

        /// <summary>
        /// 表示速度係数.
        /// </summary>
        public const float DISPLAY_SPEED_COEFFICIENT = 1f;

        /// <summary>
        /// 速度上限初期値.
        /// </summary>
        public const float DEFAULT_SPEED_LIMIT = 80f;

        /// <summary>
        /// 速度上限最大値.
        /// </summary>
        public const float SPEED_LIMIT_MAX = 200f;

        /// <summary>
        /// 強化必要コイン枚数.
        /// </summary>
        public const int ENHANCE_REQUIRED_COINS_SPEED_LIMIT = 100;

        /// <summary>
        /// 強化速度上限係数.
        /// </summary>
        public const float ENHANCE_SPEED_LIMIT_COEFFICIENT = 1f;

        /// <summary>
        /// 無敵状態の最大時間.
        /// </summary>
        public const float MAX_INVINCIBLE_TIME = 2f;

        /// <summary>
        /// 無敵発生条件数.
        /// </summary>
        public const int INVINCIBLE_OCCURRENCE_CONDITION_COUNT = 10;

        /// <summary>
        /// 無敵状態残り時間.
        /// </summary>
        public const float INVINCIBLE_REMAIN_TIME = 10f;

        /// <summary>
        /// 無敵状態加速度ボーナス.
        /// </summary>
        public const float INVINCIBLE_BONUS_ACCELERATION = 10f;

        /// <summary>
        /// ブロックと接触.
        /// </summary>
        public static void Collide(this IBreaker entity, Block block)
        {
            var hurdleParameter = block.HurdleParameter;

            // 無敵状態のときは、反発させず衝突した感じにする
            if (entity.IsInvincible())
            {
                // Restitution is passed as 0, so only the block's acceleration term changes the
                // ball while it is invincible.
                entity.CalculateAcceleration(hurdleParameter.acceleration, 0f);
            }
            else
            {
                entity.CalculateAcceleration(hurdleParameter.acceleration, hurdleParameter.restitution);
            }

            // 破壊ボールが停止していないなら、
            if (entity.Stopped() is false)
            {
                // These run only when the block is actually broken. The break counter feeds the
                // invincibility trigger, and AddScore counts one break plus the block's coins.
                entity.AddInvincibleStateBreakCount();
                entity.AddScore(hurdleParameter.coin);

                // 壊したブロック用: 念のため壁を積んでおく
                entity.BreakedBlockStack.Push(block);

                // 破壊ボールが停止するまでは壁を壊す.
                block.HideCube();

                // 当たった衝撃をエフェクト.
                block.StartEffect();
                // StopEffect is handed to InvokeWaitForSeconds with 2.0, so the hit effect is
                // ended after that delay rather than at once.
                entity.InvokeWaitForSeconds(2.0f, block.StopEffect);
            }
            else
            {
                // 破壊ボールを停止させたものはエフェクトを出しておく.

                // 取っ手.
                entity.Handle.StartEffect();
                // The snapshot is taken at the moment the ball stops, before the ball is hidden.
                entity.Handle.CaptureSnapshotCamera();

                // ボールを見えなくする.
                entity.Ball.Hide();

                // 破壊ボールを分離して変わりに見せる.
                ExplosionBalls(entity);

                // The handle effect is ended with the same 2.0 delay as a block's hit effect.
                entity.InvokeWaitForSeconds(2.0f, entity.Handle.StopEffect);
            }
        }

        /// <summary>
        /// Every explosion ball is shown first and then has Explosion called on it, so each one is
        /// visible when it bursts.
        /// </summary>
        private static void ExplosionBalls(this IBreaker entity)
            => entity.ExplosionBalls.ForEach(x => {
                x.Show();
                x.Explosion();
            });
    }
}
