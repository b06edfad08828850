/*
 * Break count and coin total; Breaker keeps two, Score and TotalScore.
 */
using UnityEngine;

namespace BreakBlockBall.Components.Breakers
{
    public class Score
    {
        public long breakCount;
        public long coins;
    }
}
