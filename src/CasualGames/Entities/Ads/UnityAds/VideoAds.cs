/*
 * Plays a Unity Ads video for the placement from SetAdIds and raises a UnityEvent when it ends.
 * Show passes options built in Initialize, so Unity Ads reports back through OnShowResult, which
 * raises the event for finished, skipped and failed alike. No result is kept, so listeners learn
 * only that the video ended.
 */
using System;
using CasualGames.Systems.Ads;
using UnityEngine.Advertisements;
using UnityEngine.Events;

namespace CasualGames.Entities.Ads.UnityAds
{
	[Serializable]
	public class VideoAdClosedEvent : UnityEvent<VideoAds>
	{
	}

	public class VideoAds : BaseEntity
	{
		protected string placementId;
		private bool invoking;

		private ShowOptions options;
		private VideoAdClosedEvent closedEvent;

		public virtual void SetAdIds()
		{
			this.placementId = UnityAdsSystem.VIDEO_PLACEMENT_ID;
		}

		public override void Initialize()
		{
			this.invoking = false;
			this.SetAdIds();
			this.options = new ShowOptions
			{
				resultCallback = OnShowResult
			};
			this.closedEvent = new VideoAdClosedEvent();
		}

		public void AddClosedEventListener(UnityAction<VideoAds> caller)
		{
			this.closedEvent.AddListener(caller);
		}

		public void Show()
		{
			// An unready placement is skipped without raising any event.
			if (Advertisement.IsReady(this.placementId))
			{
				Advertisement.Show(this.placementId, this.options);
			}
		}

		public virtual void OnShowResult(ShowResult result)
		{
			switch (result)
			{
				case ShowResult.Finished:
					this.InvokeClosedEvent();
					break;
				case ShowResult.Skipped:
					this.InvokeClosedEvent();
					break;
				case ShowResult.Failed:
					this.InvokeClosedEvent();
					break;
			}
		}

		private void InvokeClosedEvent()
		{
			if (this.invoking) { return; }
			this.invoking = true;
			this.closedEvent.Invoke(this);
			this.invoking = false;
		}
	}
}
