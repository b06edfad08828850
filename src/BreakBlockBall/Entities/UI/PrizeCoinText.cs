/*
 * Floats a label such as +50 that fades out and then destroys itself. Update does nothing until
 * Initialize has placed and parented the label and set alpha to 1. After that, FadeOut lowers
 * alpha by 0.6 per second, so the label lasts about 1.7 seconds before Update destroys its object.
 */
using UnityEngine;
using UnityEngine.UI;
using CasualGames.Systems;
using CasualGames.Entities.UI;

namespace BreakBlockBall.Entities.UI
{
	/// <summary>
	/// 獲得コインテキストのUI
	/// </summary>
	public class PrizeCoinText : BaseUIEntity
	{
		#region MemberProperty
		private bool initialized = false;
		private float speed = 0;
		private float alpha = 0;
		private TextMesh textMesh = null;
		#endregion

		#region ComponentProperties
		#endregion

		#region UnityMessage
		
		/// <summary>
		/// 更新処理
		/// </summary>
		private void Update()
		{
			// Guards against fading before the TextMesh and alpha have been set.
			if (this.initialized == false)
			{
				return;
			}

			// Destroy runs on the first frame after alpha reaches zero or below.
			if (this.alpha <= 0)
			{
				Destroy(this.gameObject);
			}
			else
			{
				this.FadeOut();
			}
		}
		#endregion

		#region PublicFunction

		/// <summary>
		/// 初期化処理
		/// </summary>
		public void Initialize(GameObject parent, Vector3 position)
		{
			this.textMesh = this.gameObject.GetComponent<TextMesh>();
			this.speed = 0.6f;
			this.alpha = 1;
			// Moves the label 10 units along z from the block position it was given.
			position.z = position.z + 10;
			this.transform.position = position;
			this.transform.SetParent(parent.transform);
			this.initialized = true;
		}

		/// <summary>
		/// 獲得コインのテキストを更新
		/// </summary>
		public void SetPrizeCoin(long coin)
		{
			this.textMesh.text = "+" + coin;
		}

		#endregion

		#region PrivateFunction
		/// <summary>
		/// テキストフェードアウト処理
		/// </summary>
		private void FadeOut()
		{
			Color color = this.textMesh.color;
			// Alpha drops by speed times frame time. At 60 frames per second, 0.6 × (1/60) = 0.01
			// per frame, so it takes about 100 frames.
			this.alpha = this.alpha - (this.speed * Time.deltaTime);
			this.textMesh.color = new Color(color.r, color.g, color.b, this.alpha);
		}
		#endregion

	}

}
