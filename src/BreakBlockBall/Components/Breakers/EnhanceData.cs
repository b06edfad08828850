/*
 * Pairs an enhancement count with a float enhancement amount.
 */
using UnityEngine;

namespace BreakBlockBall.Components.Breakers
{
    public class EnhanceData
    {
        public int count;
        public float enhance;
    }
}
