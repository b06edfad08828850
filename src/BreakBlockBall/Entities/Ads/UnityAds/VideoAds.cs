/*
 * Points the shared Unity Ads video at this game's video placement ID through SetAdIds.
 */
using BreakBlockBall.Systems.Ads;

namespace BreakBlockBall.Entities.Ads.UnityAds
{
    public class VideoAds : CasualGames.Entities.Ads.UnityAds.VideoAds
    {
        public override void SetAdIds()
        {
            placementId = UnityAdsSystem.VIDEO_PLACEMENT_ID;
        }
    }
}
