/*
 * Tracks a start and end value, an amount moved and an area index.
 */
namespace BreakBlockBall.Components.Stages
{
    public class StagePosition
    {
        public float start;
        public float end;
        public float moved;
        public int area;
    }
}
