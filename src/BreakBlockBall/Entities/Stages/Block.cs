/*
 * Groups a block's explosion effect and its child cubes so they can be driven together. Initialize
 * stores the hurdle parameters, finds and initializes the ExplosionEffect child and the Cube1 and
 * Cube2 children, and passes each cube the hurdle type. ShowCube, HideCube and the effect methods
 * then act only on what Initialize found, so Initialize must come first.
 */
using System.Collections.Generic;
using UnityEngine;
using CasualGames.Entities;
using CasualGames.Systems;
using BreakBlockBall.Components.Stages;
using BreakBlockBall.Entities.Resources;

namespace BreakBlockBall.Entities.Stages
{
	/// <summary>
	/// ブロックのエンティティクラス
	/// </summary>
	public class Block : BaseEntity
	{
		#region Member
		private ExplosionEffect explosionEffect = null;
		private List<Cube> cubes = null;

		#endregion

		#region ComponentProperties

		/// <summary>
		/// 難易度コンポーネントプロパティ
		/// </summary>
		public HurdleParameter HurdleParameter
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
		public void Initialize(HurdleParameter hurdleParameter)
		{
			this.HurdleParameter = hurdleParameter;

			this.explosionEffect = EntitySystem.FindComponent<ExplosionEffect>(this, "ExplosionEffect");
			this.explosionEffect.Initialize();

			this.cubes = new List<Cube>();
			// Only Cube1 and Cube2 are looked up. A missing cube is skipped, so the list holds
			// zero, one or two cubes.
			for (int i = 1; i <= 2; i++){
				Cube cube = EntitySystem.FindComponent<Cube>(this, "Cube" + i);
				if (cube != null){
					cube.Initialize(hurdleParameter.hurdleType);
					this.cubes.Add(cube);
				}
			}

		}

		/// <summary>
		/// キューブの表示
		/// </summary>
		public void ShowCube()
		{
			// Acts on every cube found at Initialize, and does nothing if none were found.
			this.cubes.ForEach(x => {
				x.Show();
			});
		}

		/// <summary>
		/// キューブの非表示
		/// </summary>
		public void HideCube()
		{
			this.cubes.ForEach(x => {
				x.Hide();
			});
		}

		/// <summary>
		/// 爆発エフェクト開始
		/// </summary>
		public void StartEffect()
		{
			// Playing is skipped when no effect reference is stored.
			if (this.explosionEffect != null)
			{
				this.explosionEffect.Play();
			}
		}

		/// <summary>
		/// 爆発エフェクト停止
		/// </summary>
		public void StopEffect()
		{
			if (this.explosionEffect != null)
			{
				this.explosionEffect.Stop();
			}
		}

		#endregion

		#region PrivateFunction
		#endregion

	}

}
