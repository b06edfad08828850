// Stand-in for the Unity engine: UnityEngine.Events, listeners called in the order added.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public delegate void UnityAction<T0>(T0 arg0);

	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	/// <summary>
	/// Listeners cannot be removed in this stub; Unity's UnityEvent also has RemoveListener and
	/// RemoveAllListeners.
	/// </summary>
	public class UnityEvent<T0>
	{
		private readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call) => this.calls.Add(call);

		public void Invoke(T0 arg0)
		{
			foreach (var call in this.calls.ToArray()) { call(arg0); }
		}
	}

	public class UnityEvent<T0, T1>
	{
		private readonly List<UnityAction<T0, T1>> calls = new List<UnityAction<T0, T1>>();

		public void AddListener(UnityAction<T0, T1> call) => this.calls.Add(call);

		public void Invoke(T0 arg0, T1 arg1)
		{
			foreach (var call in this.calls.ToArray()) { call(arg0, arg1); }
		}
	}
}
