using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using CasualGames.Systems;
using CasualGames.Entities.UI;

namespace BreakBlockBall.Entities.UI
{
	/// <summary>
	/// スピードリミットフロントパネルのUI
	/// </summary>
	public class SpeedLimitFrontPanel : BaseUIEntity
	{
		#region MemberProperty
		#endregion

		#region ComponentProperties
		#endregion

		#region UnityMessage
		#endregion

		#region PublicFunction
		#endregion

		#region PrivateFunction
		#endregion

	}

}
