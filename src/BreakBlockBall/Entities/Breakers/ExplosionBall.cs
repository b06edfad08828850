using System;
using UnityEngine;

namespace BreakBlockBall.Entities.Breakers
{
	using CasualGames.Entities;
	using BreakBlockBall.Systems.Breakers;

	/// <summary>
	/// Class for explosion ball.
	/// </summary>
	public class ExplosionBall : BaseEntity
	{ 
		/// <summary>
		///	<see cref="Rigidbody"/> of this ball.
		/// </summary>
		private Rigidbody rigid;

		public override void Initialize()
		{
			rigid = GetComponent<Rigidbody>();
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
		/// Launch to random position to explode.
		/// </summary>
		public void Explosion()
		{
			float min      = BreakerSystem.BALL_EXPLOSION_ADD_FORCE_MIN;
			float max      = BreakerSystem.BALL_EXPLOSION_ADD_FORCE_MAX;
			// Y stays in 0 to 7.5 so the burst never pushes downward; X and Z span -7.5 to 7.5
			// either way.
			Vector3 random = new Vector3(UnityEngine.Random.Range(min, max), UnityEngine.Random.Range(0.0f, max), UnityEngine.Random.Range(min, max)); 
			
			rigid.AddForce(random, ForceMode.Impulse);
			// The same vector drives the spin, so the rotation axis follows the launch direction.
			rigid.AddTorque(random, ForceMode.Impulse);
		}
	}
}
