/*
 * Plays a tap sound through SoundEffectSystem. Initialize loads the UI/SE/TapToPlay clip and
 * caches the AudioSource that RequireComponent puts on the object. PlaySoundEffect hands this
 * entity to the system, so Initialize must run before any sound is played.
 */
using UnityEngine;
using CasualGames.Systems;
using CasualGames.Entities.UI;
using BreakBlockBall.Systems.Resources;


namespace BreakBlockBall.Entities.UI
{
	/// <summary>
	/// 背景パネルのUI
	/// </summary>
	[RequireComponent(typeof(AudioSource))]
	public class BackgroundPanel : BaseUIEntity, ISoundEffect
	{
		#region ComponentProperties

		/// <summary>
		/// オーディオクリッププロパティ
		/// </summary>
		public AudioClip AudioClip
		{
			get;
			private set;
		}

		/// <summary>
		/// オーディオソースプロパティ
		/// </summary>
		public AudioSource AudioSource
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
			this.AudioClip = EntitySystem.LoadAsset<AudioClip>(this, "UI/SE/TapToPlay");
			this.AudioSource = GetComponent<AudioSource>();
		}

		/// <summary>
		/// Passes this entity so the system can use its clip and source.
		/// </summary>
		public void PlaySoundEffect()
		{
			SoundEffectSystem.Play(this);
		}

		#endregion

		#region PrivateFunction
		#endregion

	}

}
