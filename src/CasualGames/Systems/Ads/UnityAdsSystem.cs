/*
 * Holds the ad placement ID strings that the game-level UnityAdsSystem mirrors. Because they are
 * const, code that uses them must be recompiled to see a changed value.
 */
namespace CasualGames.Systems.Ads
{
    public static class UnityAdsSystem
    {
        /// <summary>
        /// バナー広告プレースメントID。
        /// </summary>
        public const string BANNER_PLACEMENT_ID = "banner";

        /// <summary>
        /// ビデオ広告プレースメントID。
        /// </summary>
        public const string VIDEO_PLACEMENT_ID = "video";

        /// <summary>
        /// リワード動画広告プレースメントID。
        /// </summary>
        public const string REWARDED_VIDEO_PLACEMENT_ID = "rewardedVideo";
    }
}
