/*
 * Associates an area type with hurdle layouts: a list of parts, each a list of hurdle types.
 */
using System.Collections.Generic;
using BreakBlockBall.Systems.Stages;
using UnityEngine;

namespace BreakBlockBall.Components.Stages
{
    public class StageAreaPattern
    {
        public StageAreaType stageAreaType;
        public List<List<HurdleType>> hurdlePartPatterns;
    }
}
