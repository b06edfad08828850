/*
 * Serializable settings keyed by hurdle type and parameter kind: acceleration, restitution, a coin
 * amount and an integer rate.
 */
using System;
using BreakBlockBall.Systems.Stages;
using UnityEngine;

namespace BreakBlockBall.Components.Stages
{
    [Serializable]
    public class HurdleParameter
    {
        public HurdleType hurdleType;
        public HurdleParameterType hurdleParameterType;
        public float acceleration;
        public float restitution;
        public long coin;
        public int rate;
    }
}
