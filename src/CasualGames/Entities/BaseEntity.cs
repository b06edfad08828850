/*
 * Base MonoBehaviour for entities: it exposes itself and its transform through IEntity, and its
 * default Initialize sets Initialized; an override that skips base.Initialize leaves it false.
 */
using UnityEngine;
using CasualGames.Systems;

namespace CasualGames.Entities
{
	public class BaseEntity : MonoBehaviour, IEntity
	{
		public MonoBehaviour MonoBehaviour { get { return this; } }
		public Transform Transform { get { return this.transform; } }

		public bool Initialized { get; protected set; }

		public virtual void Initialize()
		{
			this.Initialized = true;
		}
	}
}
