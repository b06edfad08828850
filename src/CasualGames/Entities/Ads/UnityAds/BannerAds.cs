/*
 * Shows a Unity Ads banner for the placement from SetAdIds, but only when Advertisement reports
 * that placement ready. Initialize sets up the show options and the virtual OnShowResult hook,
 * whose result cases take no action here.
 */
using CasualGames.Systems.Ads;
using UnityEngine.Advertisements;

namespace CasualGames.Entities.Ads.UnityAds
{
	public class BannerAds : BaseEntity
	{
		protected string placementId;

		private ShowOptions options;

		public virtual void SetAdIds()
		{
			this.placementId = UnityAdsSystem.BANNER_PLACEMENT_ID;
		}

		public override void Initialize()
		{
			this.SetAdIds();
			this.options = new ShowOptions
			{
				resultCallback = OnShowResult
			};
		}

		public void Show()
		{
			if (Advertisement.IsReady(this.placementId))
			{
				Advertisement.Banner.Show(this.placementId);
			}
		}

		public virtual void OnShowResult(ShowResult result)
		{
			switch (result)
			{
				case ShowResult.Finished:
					break;
				case ShowResult.Skipped:
					break;
				case ShowResult.Failed:
					break;
			}
		}
	}
}
