// A plain stand-in for the Unity engine: objects, game objects and components, alive until
// destroyed, active through their parents, with the components that [RequireComponent] names.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public string name { get; set; }

		public static implicit operator bool(Object obj)
		{
			return !ReferenceEquals(obj, null) && !obj.destroyed;
		}

		// A destroyed object equals null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			return a ? ReferenceEquals(a, b) : !b;
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		// Takes effect at the end of the frame.
		public static void Destroy(Object obj)
		{
			Host.pendingDestroy.Add((GameObject)obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			((GameObject)target).kept = true;
		}

		public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Object
		{
			return Host.objects.Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		private bool active = true;

		public int layer;
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Host.objects.Add(this);
		}

		public Transform transform { get; }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		private Component AddComponent(Type type)
		{
			foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				foreach (Type required in require.types)
				{
					if (!required.IsAbstract && !components.Any(required.IsInstanceOfType))
						AddComponent(required);
				}
			}
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			if (!Host.building && activeInHierarchy)
				Host.Wake(component);
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public void SetActive(bool value)
		{
			List<GameObject> tree = transform.Tree();
			bool[] wasActive = tree.Select(g => g.activeInHierarchy).ToArray();
			active = value;
			for (int i = 0; i < tree.Count; i++)
			{
				if (wasActive[i] && !tree[i].activeInHierarchy)
					Host.Disable(tree[i]);
				else if (!wasActive[i] && tree[i].activeInHierarchy && !Host.building)
					Host.Enable(tree[i]);
			}
		}

		public bool CompareTag(string tag)
		{
			return this.tag == tag;
		}

		// Active objects only.
		public static GameObject Find(string name)
		{
			return Host.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		internal bool awake;
		internal bool started;

		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public bool CompareTag(string tag)
		{
			return gameObject.CompareTag(tag);
		}
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		// Runs to the first yield now, then a step each frame while the object stays active.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine { owner = this, routine = routine };
			if (routine.MoveNext())
				Host.coroutines.Add(coroutine);
			return coroutine;
		}

		public void Invoke(string methodName, float time)
		{
			Host.invokes.Add((this, methodName, Host.time + time));
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject
		{
			return Activator.CreateInstance<T>();
		}
	}

	// World positions only: no rotation or scale.
	public class Transform : Component
	{
		private readonly List<Transform> children = new List<Transform>();
		private Vector3 localPosition;

		internal Transform parent { get; private set; }

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public void SetParent(Transform parent, bool worldPositionStays = true)
		{
			Vector3 world = position;
			this.parent?.children.Remove(this);
			this.parent = parent;
			parent?.children.Add(this);
			if (worldPositionStays)
				position = world;
		}

		public void SetAsLastSibling()
		{
			if (parent == null)
				return;
			parent.children.Remove(this);
			parent.children.Add(this);
		}

		// This object and all below it.
		internal List<GameObject> Tree()
		{
			List<GameObject> tree = new List<GameObject> { gameObject };
			foreach (Transform child in children)
				tree.AddRange(child.Tree());
			return tree;
		}
	}
}
