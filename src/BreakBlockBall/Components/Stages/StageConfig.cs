/*
 * Stage layout tuning: rotation and height adjustments, area, part and item maxima, a distance, an
 * occurrence count, item size and start offset.
 */
using UnityEngine;

namespace BreakBlockBall.Components.Stages
{
    public class StageConfig
    {
        public float adjustRotation;
        public float adjustPositionY;
        public int areaMax;
        public int areaPartMax;
        public int areaPartItemMax;
        public float distance;
        public int occurrences;
        public float itemSize;
        public int startOffset;
    }
}
