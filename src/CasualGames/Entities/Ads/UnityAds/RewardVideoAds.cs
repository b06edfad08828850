/*
 * Plays a Unity Ads rewarded video and reports its outcome through a UnityEvent. Initialize builds
 * the closed event and show options whose result callback is OnShowResult. Show passes those
 * options, so the outcome comes back through that callback, and Result is stored before the event
 * is raised, so listeners read the outcome of the show that just ended.
 */
using System;
using CasualGames.Systems.Ads;
using UnityEngine.Advertisements;
using UnityEngine.Events;

namespace CasualGames.Entities.Ads.UnityAds
{
	[Serializable]
	public class RewardVideoAdClosedEvent : UnityEvent<RewardVideoAds>
	{
	}

	public class RewardVideoAds : BaseEntity
	{
		protected string placementId;
		/// <summary>
		/// Blocks a nested raise of the closed event during dispatch.
		/// </summary>
		private bool invoking;

		public ShowResult Result { get; private set; }

		private ShowOptions options;
		private RewardVideoAdClosedEvent closedEvent;

		public virtual void SetAdIds()
		{
			this.placementId = UnityAdsSystem.REWARDED_VIDEO_PLACEMENT_ID;
		}

		public override void Initialize()
		{
			this.invoking = false;
			this.SetAdIds();
			this.options = new ShowOptions
			{
				resultCallback = OnShowResult
			};
			this.closedEvent = new RewardVideoAdClosedEvent();
		}

		public void AddClosedEventListener(UnityAction<RewardVideoAds> caller)
		{
			this.closedEvent.AddListener(caller);
		}

		public void Show()
		{
			// When the placement is not ready, nothing happens and no event fires.
			if (Advertisement.IsReady(this.placementId))
			{
				Advertisement.Show(this.placementId, this.options);
			}
		}

		public virtual void OnShowResult(ShowResult result)
		{
			// Every outcome, including skip and failure, raises the closed event; listeners tell
			// them apart by Result.
			this.Result = result;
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
