using UnityEngine;

namespace BreakBlockBall.Entities.Breakers
{
	using CasualGames.Entities;

	using BreakBlockBall.Entities.Resources;

	/// <summary>
	/// Class for ball.
	/// </summary>
	public class Ball : BaseEntity
	{
		/// <summary>
		/// The ball does not stop the event handler when the reaction is repeated during collision.
		/// </summary>
		private bool invoking;

		/// <summary>
		/// An event called when this entity collides.
		/// </summary>
		private BlockColliderEvent colliderEvent;

		///	<summary>
		/// The effect <see cref="InvincibleEffect"/> of this ball.
		///	</summary>
		private InvincibleEffect invincibleEffect;

		public override void Initialize()
		{
			invoking      = false;
			// A new event drops any listeners added earlier, so AddListener only lasts if called
			// after Initialize.
			colliderEvent = new BlockColliderEvent();
			invincibleEffect = CasualGames.Systems.EntitySystem.FindComponent<InvincibleEffect>(this, nameof(InvincibleEffect));
			invincibleEffect.Initialize();
		}

		/// <summary>
		/// Add the <paramref name="caller"/> to colliderEvent listeners.
		/// </summary>
		public void AddListener(UnityEngine.Events.UnityAction<Ball, Collider> caller)
		{
			// Requires Initialize to have run, since colliderEvent is null before it.
			colliderEvent.AddListener(caller);
		}

		/// <summary>
		/// Show this game object.
		/// </summary>
		public void Show()
		{
			gameObject.SetActive(true);
		}

		/// <summary>
		/// Hide this game object.
		/// </summary>
		public void Hide()
		{
			gameObject.SetActive(false);
		}

		/// <summary>
		/// Play the effect <see cref="InvincibleEffect"/>.
		/// </summary>
		public void StartInvincibleEffect()
		{
			if (invincibleEffect != null) {
				invincibleEffect.Play();
			}
		}

		/// <summary>
		/// Stop the effect <see cref="InvincibleEffect"/>.
		/// </summary>
		public void StopInvincibleEffect()
		{
			if (invincibleEffect != null) {
				invincibleEffect.Stop();
			}
		}

		/// <summary>
		/// When you collide with the <paramref name="other"/>, it call the <see cref="colliderEvent"/>. 
		/// </summary>
		private void Collide(Collider other)
		{
			// Guards against re-entry: a trigger raised while listeners are still running is
			// ignored rather than reported nested.
			if (invoking) {
				return;
			}

			invoking = true;
			colliderEvent.Invoke(this, other);
			invoking = false;
		}

		/// <summary>
		/// Only trigger contacts are reported; a plain collision never reaches the listeners.
		/// </summary>
		private void OnTriggerEnter(Collider other)
		{
			Collide(other);
		}
	}
}
