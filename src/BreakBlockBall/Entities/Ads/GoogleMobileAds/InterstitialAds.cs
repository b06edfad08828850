/*
 * Binds the shared Google Mobile Ads interstitial to this game's app ID and interstitial unit ID
 * by overriding SetAdIds.
 */
using BreakBlockBall.Systems.Ads;

namespace BreakBlockBall.Entities.Ads.GoogleMobileAds
{
    public class InterstitialAds : CasualGames.Entities.Ads.GoogleMobileAds.InterstitialAds
    {
        public override void SetAdIds()
        {
            appId = GoogleMobileAdsSystem.APP_ID;
            adUnitId = GoogleMobileAdsSystem.INTERSTITIAL_AD_UNIT_ID;
        }
    }
}
