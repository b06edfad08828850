// Stand-in for the Unity engine: objects, components and the scene tree that the game's code uses.
// Nothing is drawn; StandIn runs the frames.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; }

		public static GameObject Instantiate(GameObject original) => Instantiate(original, null);

		/// <summary>
		/// A deep copy of the object, its components and children, placed by its local values under parent.
		/// </summary>
		public static GameObject Instantiate(GameObject original, Transform parent)
		{
			var copy = original.Copy(parent);
			copy.name = original.name + "(Clone)";
			return copy;
		}

		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
		{
			var copy = Instantiate(original, parent);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		/// <summary>
		/// Takes a game object out of the scene; other objects are left to the garbage collector.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject gameObject)
			{
				gameObject.destroyed = true;
				gameObject.transform.SetParent(null, false);
				StandIn.roots.Remove(gameObject);
				StandIn.DropInactiveCoroutines();
			}
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool destroyed;

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			this.transform = new Transform { gameObject = this };
			this.components.Add(this.transform);
			StandIn.roots.Add(this);
		}

		public Transform transform { get; }
		/// <summary>
		/// Any string is accepted as a tag in this stub, unlike Unity, which throws when the tag is
		/// not defined.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public bool activeSelf { get; private set; } = true;

		public bool activeInHierarchy
			=> this.activeSelf && !this.destroyed && (this.transform.parent == null || this.transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			this.activeSelf = value;
			if (!value)
			{
				StandIn.DropInactiveCoroutines();
			}
		}

		public bool CompareTag(string tag) => this.tag == tag;

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			this.components.Add(component);
			return component;
		}

		public T GetComponent<T>()
		{
			foreach (var component in this.components)
			{
				if (component is T found) { return found; }
			}
			return default(T);
		}

		/// <summary>
		/// Depth first from this object, on active objects only.
		/// </summary>
		public T GetComponentInChildren<T>()
		{
			if (this.activeInHierarchy && this.GetComponent<T>() is T found) { return found; }
			foreach (var child in this.transform.children)
			{
				if (child.gameObject.GetComponentInChildren<T>() is T inChild) { return inChild; }
			}
			return default(T);
		}

		internal GameObject Copy(Transform parent)
		{
			var copy = new GameObject(this.name) { tag = this.tag, activeSelf = this.activeSelf };
			copy.transform.SetParent(parent, false);
			copy.transform.localPosition = this.transform.localPosition;
			copy.transform.localRotation = this.transform.localRotation;
			foreach (var component in this.components)
			{
				if (component is Transform) { continue; }
				copy.components.Add(component.CopyTo(copy));
			}
			foreach (var child in this.transform.children)
			{
				child.gameObject.Copy(copy.transform);
			}
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => this.gameObject.transform;

		public bool CompareTag(string tag) => this.gameObject.CompareTag(tag);
		public T GetComponent<T>() => this.gameObject.GetComponent<T>();

		internal virtual Component CopyTo(GameObject owner)
		{
			var copy = (Component)this.MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) => StandIn.StartCoroutine(this, routine);

		public void StopCoroutine(Coroutine routine)
		{
			StandIn.coroutines.Remove(routine);
		}

		internal override Component CopyTo(GameObject owner)
		{
			var copy = (MonoBehaviour)base.CopyTo(owner);
			copy.started = false;
			return copy;
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();

		public Transform parent { get; private set; }
		public Vector3 localPosition { get; set; } = Vector3.zero;
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public int childCount => this.children.Count;

		/// <summary>
		/// Positions and rotations combine without scale in this stub, while Unity's Transform also
		/// applies each parent's localScale.
		/// </summary>
		public Vector3 position
		{
			get => this.parent == null ? this.localPosition : this.parent.position + this.parent.rotation * this.localPosition;
			set => this.localPosition = this.parent == null ? value : Quaternion.Inverse(this.parent.rotation) * (value - this.parent.position);
		}

		public Quaternion rotation
		{
			get => this.parent == null ? this.localRotation : this.parent.rotation * this.localRotation;
			set => this.localRotation = this.parent == null ? value : Quaternion.Inverse(this.parent.rotation) * value;
		}

		public Vector3 forward => this.rotation * Vector3.forward;

		public Transform GetChild(int index) => this.children[index];

		public void SetParent(Transform parent) => this.SetParent(parent, true);

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			var worldPosition = this.position;
			var worldRotation = this.rotation;
			if (this.parent != null) { this.parent.children.Remove(this); }
			else { StandIn.roots.Remove(this.gameObject); }
			this.parent = parent;
			if (parent != null) { parent.children.Add(this); }
			else if (!this.gameObject.destroyed) { StandIn.roots.Add(this.gameObject); }
			if (worldPositionStays)
			{
				this.position = worldPosition;
				this.rotation = worldRotation;
			}
		}

		/// <summary>
		/// The child at a "/" separated path of names, inactive ones included; null when there is none.
		/// </summary>
		public Transform Find(string path)
		{
			var current = this;
			foreach (var name in path.Split('/'))
			{
				current = current.children.Find(child => child.gameObject.name == name);
				if (current == null) { return null; }
			}
			return current;
		}

		public void LookAt(Transform target)
		{
			this.rotation = Quaternion.LookRotation(target.position - this.position, Vector3.up);
		}

		public void Rotate(Vector3 eulers)
		{
			this.localRotation = this.localRotation * Quaternion.Euler(eulers);
		}
	}
}
