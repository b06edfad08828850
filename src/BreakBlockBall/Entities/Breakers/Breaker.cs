/*
 * Player entity that owns a handle, a ball and a set of explosion balls, and turns ball collisions
 * into success or fail events for the director. Initialize builds the config from BreakerSystem
 * constants, creates status, score and enhancement state, loads the child prefabs and then resets
 * for play, so it must run before any other call. Collide lets BreakerSystem act on the block,
 * then raises success for broken blocks or for wall hits while moving, or schedules fail through
 * EntitySystem.InvokeWaitForSeconds when a wall is hit while stopped. The invoking flag keeps
 * listeners from re-entering these events.
 */
using System;
using System.Collections.Generic;
using BreakBlockBall.Components.Breakers;
using BreakBlockBall.Entities.Stages;
using BreakBlockBall.Systems.Breakers;
using CasualGames.Entities;
using CasualGames.Systems;
using UnityEngine;
using UnityEngine.Events;

namespace BreakBlockBall.Entities.Breakers
{
    /// <summary>
    /// UnityEvent carrying a ball and the collider it touched.
    /// </summary>
    [Serializable]
    public class BlockColliderEvent : UnityEvent<Ball, Collider>
    {
    }

    /// <summary>
    /// Raised with the breaker for a broken block, a wall hit while not stopped, and as a panel
    /// refresh signal from SendUpdatePanelEvent.
    /// </summary>
    [Serializable]
    public class BlockBreakSuccessEvent : UnityEvent<Breaker>
    {
    }

    /// <summary>
    /// Raised with the breaker after a wall hit while stopped; the director ends the run on it.
    /// </summary>
    [Serializable]
    public class BlockBreakFailEvent : UnityEvent<Breaker>
    {
    }

    /// <summary>
    /// Implements the player interfaces so the static systems (PlayerSystem, ScoreSystem,
    /// EnhanceSystem, BallStatusSystem, BreakerSystem) can be handed this object and operate on its
    /// state.
    /// </summary>
    public class Breaker : BaseEntity, IBreaker, IPlayer, IScore, IEnhance, IEntity, IBallStatus
    {
        public BreakerConfig BreakerConfig { get; private set; }
        public BallStatus BallStatus { get; private set; }
        public Handle Handle { get; private set; }
        public Ball Ball { get; private set; }
        public List<ExplosionBall> ExplosionBalls { get; private set; }
        public Score Score { get; private set; }
        public Score TotalScore { get; private set; }
        public EnhanceData SpeedLimitEnhanceData { get; private set; }
        public Stack<Block> BreakedBlockStack { get; private set; }

        /// <summary>
        /// True while this class is invoking one of its events; Collide and SendUpdatePanelEvent
        /// return early when it is set, so a listener's reaction cannot start another collision
        /// handling or event inside the current one.
        /// </summary>
        private bool invoking;
        private BlockBreakSuccessEvent breakSuccessEvent;
        private BlockBreakFailEvent breakFailEvent;

        public override void Initialize()
        {
            invoking = false;
            breakSuccessEvent = new BlockBreakSuccessEvent();
            breakFailEvent = new BlockBreakFailEvent();

            // Every tuning value is copied from BreakerSystem constants, so behaviour changes
            // belong in those constants.
            BreakerConfig = new BreakerConfig
            {
                axisValueMin = BreakerSystem.INPUT_AXIS_VALUE_MIN,
                axisValueMax = BreakerSystem.INPUT_AXIS_VALUE_MAX,
                mass = BreakerSystem.DEFAULT_BALL_MASS,
                acceleration = BreakerSystem.DEFAULT_BALL_ACCELERATION,
                rollingSpeed = BreakerSystem.DEFAULT_BALL_ROLLING_SPEED,
                handlingSpeedCoefficient = BreakerSystem.HANDLING_SPEED_COEFFICIENT,
                speedBaseLimit = BreakerSystem.DEFAULT_SPEED_LIMIT,
                speedLimitMax = BreakerSystem.SPEED_LIMIT_MAX,
                displaySpeedCoefficient = BreakerSystem.DISPLAY_SPEED_COEFFICIENT,
                enhanceRequiredCoinsSpeedLimit = BreakerSystem.ENHANCE_REQUIRED_COINS_SPEED_LIMIT,
                enhanceSpeedLimitCoefficient = BreakerSystem.ENHANCE_SPEED_LIMIT_COEFFICIENT,
                invincibleOccurrenceConditionCount = BreakerSystem.INVINCIBLE_OCCURRENCE_CONDITION_COUNT,
                invincibleRemainTime = BreakerSystem.INVINCIBLE_REMAIN_TIME,
                invincibleBonusAcceleration = BreakerSystem.INVINCIBLE_BONUS_ACCELERATION,
                defaultPosition = new Vector3(BreakerSystem.DEFAULT_POS_X, BreakerSystem.DEFAULT_POS_Y, BreakerSystem.DEFAULT_POS_Z),
                ballAdjustPosition = new Vector3(BreakerSystem.BALL_ADJUST_POS_X, BreakerSystem.BALL_ADJUST_POS_Y, BreakerSystem.BALL_ADJUST_POS_Z)
            };

            // Ball status starts from the configured mass and acceleration; the speed records and
            // invincibility data start at field defaults, zeros and false.
            BallStatus = new BallStatus
            {
                mass = BreakerConfig.mass,
                acceleration = BreakerConfig.acceleration,
                speedData = new SpeedData(),
                displaySpeedData = new SpeedData(),
                displayMaxSpeedData = new SpeedData(),
                invincibleStateData = new InvincibleStateData()
            };

            Score = new Score();
            TotalScore = new Score();
            SpeedLimitEnhanceData = new EnhanceData();
            BreakedBlockStack = new Stack<Block>();

            // Handle is loaded first because the ball and explosion balls are parented under its
            // transform.
            Handle = EntitySystem.LoadComponent<Handle>(this, "Breakers/Prefabs/Handle", transform);
            Handle.Initialize();
            Ball = EntitySystem.LoadComponent<Ball>(this, "Breakers/Prefabs/Ball", Handle.transform);
            Ball.Initialize();
            // All ball collisions reach Collide through OnHurdleCollider.
            Ball.AddListener(OnHurdleCollider);
            ExplosionBalls = new List<ExplosionBall>();
            // Loads DEFAULT_BALL_EXPLOSION_NUM explosion balls up front; a count of zero leaves
            // the list empty.
            for (var i = 0; i < BreakerSystem.DEFAULT_BALL_EXPLOSION_NUM; i++)
            {
                var explosionBall =
                    EntitySystem.LoadComponent<ExplosionBall>(this, "Breakers/Prefabs/ExplosionBall",
                        Handle.transform);
                explosionBall.Initialize();
                ExplosionBalls.Add(explosionBall);
            }

            // Runs last because it needs config, status, scores and handle in place.
            ResetPlay();
        }

        public void AddBreakSuccessListener(UnityAction<Breaker> caller)
        {
            breakSuccessEvent.AddListener(caller);
        }

        public void AddBreakFailListener(UnityAction<Breaker> caller)
        {
            breakFailEvent.AddListener(caller);
        }

        public void ReadyPlay()
        {
            PlayerSystem.Idling(this);
        }

        /// <summary>
        /// Performs one Driving step with this frame's Time.deltaTime; UpdatePlay repeats the same
        /// step each frame with the director's delta.
        /// </summary>
        public void StartPlay()
        {
            PlayerSystem.Driving(this, Time.deltaTime);
        }

        public void StopPlay()
        {
        }

        /// <summary>
        /// Drives the player, then notifies listeners only when ChangeInvincible returns true.
        /// </summary>
        public void UpdatePlay(float deltaTime)
        {
            PlayerSystem.Driving(this, deltaTime);
            if (PlayerSystem.ChangeInvincible(this))
            {
                SendUpdatePanelEvent();
            }
        }

        /// <summary>
        /// Enhancement runs first so the speed limit update reads SpeedLimitEnhanceData after
        /// EnhanceSystem has changed it.
        /// </summary>
        public void UpdateBreakerStatus()
        {
            EnhanceSystem.EnhanceSpeedLimit(this);
            BallStatusSystem.UpdateSpeedLimit(this, SpeedLimitEnhanceData);
        }

        public void RewardScore()
        {
            ScoreSystem.AddTotalScore(this);
        }

        /// <summary>
        /// Banks the run's score into the total before ResetScore; reversing the order would hand
        /// the total the reset values.
        /// </summary>
        public void ResetPlay()
        {
            RewardScore();
            PlayerSystem.ResetPosition(this);
            BallStatusSystem.ResetStatus(this);
            ScoreSystem.ResetScore(this);
        }

        /// <summary>
        /// These three queries forward to EnhanceSystem; the director uses them to fill the start
        /// panel.
        /// </summary>
        public bool CanEnhance()
        {
            return EnhanceSystem.CanEnhanceSpeedLimit(this);
        }

        public float GetNextEnhanceSpeedLimit()
        {
            return EnhanceSystem.CalculateNextEnhanceSpeedLimit(this);
        }

        public long GetNextEnhanceRequiredCoins()
        {
            return EnhanceSystem.CalculateNextEnhanceRequiredCoins(this);
        }

        /// <summary>
        /// Reuses the success event as a refresh signal; the invoking guard stops a listener that
        /// calls back here from recursing.
        /// </summary>
        public void SendUpdatePanelEvent()
        {
            if (invoking)
            {
                return;
            }

            invoking = true;
            breakSuccessEvent.Invoke(this);
            invoking = false;
        }

        private void Collide(Collider other)
        {
            if (invoking)
            {
                return;
            }

            // The snapshot text gets the max displayed speed as it stands before this collision is
            // processed.
            Handle.UpdateSnapshotInfo(BallStatus.displayMaxSpeedData.speed);

            var block = other.gameObject.GetComponent<Block>();
            // Tags are checked after this call, so any tag change it makes on the block decides
            // the branch below.
            BreakerSystem.Collide(this, block);

            if (block.CompareTag("BrokenBlock"))
            {
                invoking = true;
                breakSuccessEvent.Invoke(this);
                invoking = false;
                return;
            }

            if (block.CompareTag("WallBlock"))
            {
                invoking = true;
                // Stopped at a wall schedules the fail event with a delay of 2; a moving wall hit
                // counts as success.
                if (PlayerSystem.Stopped(this))
                {
                    EntitySystem.InvokeWaitForSeconds(this, 2, () => { breakFailEvent.Invoke(this); });
                }
                else
                {
                    breakSuccessEvent.Invoke(this);
                }

                // The flag is cleared right after scheduling, so it is not set when the delayed
                // fail event later runs.
                invoking = false;
            }
        }

        /// <summary>
        /// Adapter from the ball's (Ball, Collider) callback; sender is ignored.
        /// </summary>
        private void OnHurdleCollider(Ball sender, Collider other)
        {
            Collide(other);
        }
    }
}
