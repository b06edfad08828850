/*
 * Pairs a speed with its limit; BallStatus holds three of these.
 */
using UnityEngine;

namespace BreakBlockBall.Components.Breakers
{
    public class SpeedData
    {
        public float speed;
        public float speedLimit;
    }
}
