namespace BreakBlockBall.Entities.Ads.UnityAds
{
    public class BannerAds : CasualGames.Entities.Ads.UnityAds.BannerAds
    {
        public override void SetAdIds()
        {
            // Must match a placement id set up in the Unity Ads dashboard.
            placementId = "banner";
        }
    }
}
