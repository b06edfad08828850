/*
 * Holds per-run ball state: mass, acceleration, three speed records and invincibility tracking,
 * all mutable.
 */
using UnityEngine;

namespace BreakBlockBall.Components.Breakers
{
    public class BallStatus
    {
        public float mass;
        public float acceleration;
        public SpeedData speedData;
        public SpeedData displaySpeedData;
        public SpeedData displayMaxSpeedData;
        public InvincibleStateData invincibleStateData;
    }
}
