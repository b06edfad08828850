/*
 * Points the shared Unity Ads banner at this game's banner placement ID through SetAdIds.
 */
using BreakBlockBall.Systems.Ads;

namespace BreakBlockBall.Entities.Ads.UnityAds
{
    public class BannerAds : CasualGames.Entities.Ads.UnityAds.BannerAds
    {
        public override void SetAdIds()
        {
            placementId = UnityAdsSystem.BANNER_PLACEMENT_ID;
        }
    }
}
