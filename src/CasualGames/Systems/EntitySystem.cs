using System.Collections;
using UnityEngine;
using UnityEngine.Events;

namespace CasualGames.Systems
{
	/// <summary>
	/// Finds, loads and creates the objects of an entity.
	/// </summary>
	public static class EntitySystem
	{
		/// <summary>
		/// The component on the object at the "/" path under the entity, or on the entity itself for an
		/// empty path; null where there is none.
		/// </summary>
		public static T FindComponent<T>(this IEntity entity, string path)
		{
			var target = string.IsNullOrEmpty(path) ? entity.Transform : entity.Transform.Find(path);
			return target == null ? default(T) : target.GetComponent<T>();
		}

		/// <summary>
		/// Instantiates the prefab at the Resources path under parent and returns its component.
		/// </summary>
		public static T LoadComponent<T>(this IEntity entity, string path, Transform parent)
		{
			var gameObject = Object.Instantiate(entity.LoadAsset<GameObject>(path), parent);
			return gameObject.GetComponent<T>();
		}

		public static T LoadAsset<T>(this IEntity entity, string path) where T : Object
		{
			return Resources.Load<T>(path);
		}

		public static GameObject CreateGameObject(this IEntity entity, GameObject prefab, Transform parent, string name)
		{
			var gameObject = Object.Instantiate(prefab, parent);
			gameObject.name = name;
			return gameObject;
		}

		/// <summary>
		/// The position is a world position.
		/// </summary>
		public static GameObject CreateGameObject(this IEntity entity, GameObject prefab, Vector3 position, Transform parent, string name)
		{
			var gameObject = entity.CreateGameObject(prefab, position, parent);
			gameObject.name = name;
			return gameObject;
		}

		public static GameObject CreateGameObject(this IEntity entity, GameObject prefab, Vector3 position, Transform parent)
		{
			return Object.Instantiate(prefab, position, Quaternion.identity, parent);
		}

		public static GameObject Clone(this IEntity entity, GameObject original, Transform parent)
		{
			return Object.Instantiate(original, parent);
		}

		/// <summary>
		/// Runs the action after that many seconds of game time, as a coroutine of the entity.
		/// </summary>
		public static void InvokeWaitForSeconds(this IEntity entity, float seconds, UnityAction action)
		{
			entity.MonoBehaviour.StartCoroutine(WaitForSeconds(seconds, action));
		}

		private static IEnumerator WaitForSeconds(float seconds, UnityAction action)
		{
			yield return new WaitForSeconds(seconds);
			action();
		}
	}
}
