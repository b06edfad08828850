/*
 * Wraps the ParticleSystem on the same object as an effect that EffectSystem starts and stops.
 * Initialize must run first, because it caches the ParticleSystem and then stops it, so the effect
 * stays stopped until Play is called.
 */
using UnityEngine;
using CasualGames.Systems;
using CasualGames.Entities;
using BreakBlockBall.Systems.Resources;

namespace BreakBlockBall.Entities.Resources
{
	/// <summary>
	/// 爆発エフェクトエンティティクラス
	/// </summary>
	public class ExplosionEffect : BaseEntity, IEffect
	{
		#region ComponentProperties

		/// <summary>
		/// 爆発エフェクト取得プロパティ
		/// </summary>
		public ParticleSystem Effect
		{
			get;
			private set;
		}

		#endregion

		#region UnityMessage

		#endregion

		#region PublicFunction

		/// <summary>
		/// 初期化処理
		/// </summary>
		public override void Initialize()
		{
			this.Effect = GetComponent<ParticleSystem>();
			// Stopping right after the lookup keeps the effect from showing before its first Play
			// call.
			EffectSystem.StopEffect(this);
		}

		/// <summary>
		/// エフェクトを再生
		/// </summary>
		public void Play()
		{
			EffectSystem.StartEffect(this);
		}

		/// <summary>
		/// エフェクトを停止
		/// </summary>
		public void Stop()
		{
			EffectSystem.StopEffect(this);
		}

		#endregion

		#region PrivateFunction

		#endregion

	}

}
