/*
 * Binds the shared Google Mobile Ads banner to this game's app ID and banner unit ID by overriding
 * SetAdIds.
 */
using BreakBlockBall.Systems.Ads;

namespace BreakBlockBall.Entities.Ads.GoogleMobileAds
{
    public class BannerAds : CasualGames.Entities.Ads.GoogleMobileAds.BannerAds
    {
        public override void SetAdIds()
        {
            appId = GoogleMobileAdsSystem.APP_ID;
            adUnitId = GoogleMobileAdsSystem.BANNER_AD_UNIT_ID;
        }
    }
}
