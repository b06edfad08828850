/*
 * Points the shared Unity Ads rewarded video at this game's rewarded placement ID through
 * SetAdIds.
 */
using BreakBlockBall.Systems.Ads;

namespace BreakBlockBall.Entities.Ads.UnityAds
{
    public class RewardVideoAds : CasualGames.Entities.Ads.UnityAds.RewardVideoAds
    {
        public override void SetAdIds()
        {
            placementId = UnityAdsSystem.REWARDED_VIDEO_PLACEMENT_ID;
        }
    }
}
