/*
 * Turns pointer-down events from Unity's EventSystem into a UnityEvent that passes the panel to
 * its listeners. Initialize must run before AddListener, because it creates the event. The
 * invoking flag drops a nested touch raised while listeners are being called.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace CasualGames.Entities.UI
{
	[Serializable]
	public class TouchPanelEvent : UnityEvent<TouchPanel>
	{
	}
	
	public class TouchPanel : BaseEntity, IPointerDownHandler
	{
		private bool invoking;

		private TouchPanelEvent touchEvent;

		public override void Initialize()
		{
			this.invoking = false;
			this.touchEvent = new TouchPanelEvent();
		}

		public void AddListener(UnityAction<TouchPanel> caller)
		{
			this.touchEvent.AddListener(caller);
		}

		private void Touch()
		{
			if (this.invoking) { return; }
			this.invoking = true;
			this.touchEvent.Invoke(this);
			this.invoking = false;
		}

		#region Add IEventSystemHandler
		public void OnPointerDown(PointerEventData eventData)
		{
			this.Touch();
		}
		#endregion
	}
}
