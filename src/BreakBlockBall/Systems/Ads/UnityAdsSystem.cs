/*
 * Re-exports the shared ad placement IDs under the game's own namespace. Each constant copies its
 * counterpart from the CasualGames class at compile time.
 */
using CasualGames.Systems.Ads;

namespace BreakBlockBall.Systems.Ads
{
    /// <summary>
    /// The source constants are referred to by their full names because this class has the same
    /// name, UnityAdsSystem.
    /// </summary>
    public static class UnityAdsSystem
    {
        /// <summary>
        /// バナー広告プレースメントID。
        /// </summary>
        public const string BANNER_PLACEMENT_ID = CasualGames.Systems.Ads.UnityAdsSystem.BANNER_PLACEMENT_ID;

        /// <summary>
        /// ビデオ広告プレースメントID。
        /// </summary>
        public const string VIDEO_PLACEMENT_ID = CasualGames.Systems.Ads.UnityAdsSystem.VIDEO_PLACEMENT_ID;

        /// <summary>
        /// リワード動画広告プレースメントID。
        /// </summary>
        public const string REWARDED_VIDEO_PLACEMENT_ID = CasualGames.Systems.Ads.UnityAdsSystem.REWARDED_VIDEO_PLACEMENT_ID;
    }
}
