/*
 * Binds the shared Google Mobile Ads reward video to this game's app ID and reward video unit ID
 * by overriding SetAdIds.
 */
using BreakBlockBall.Systems.Ads;

namespace BreakBlockBall.Entities.Ads.GoogleMobileAds
{
    public class RewardVideoAds : CasualGames.Entities.Ads.GoogleMobileAds.RewardVideoAds
    {
        public override void SetAdIds()
        {
            appId = GoogleMobileAdsSystem.APP_ID;
            adUnitId = GoogleMobileAdsSystem.REWARD_VIDEO_AD_UNIT_ID;
        }
    }
}
