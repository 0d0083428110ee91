// Stand-in for the Unity engine (not Unity itself): objects, components and behaviours, enough
// for the game's scripts and the host to run. Engine.cs holds the frame loop that drives them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		internal Object Copy() { return (Object)MemberwiseClone(); }

		public static T Instantiate<T>(T original) where T : Object
		{
			// Only a GameObject can be cloned here: passing a component fails this cast, whereas
			// Unity clones the component's object and returns the copied component.
			return (T)(Object)Engine.Clone((GameObject)(Object)original);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject copy = Engine.Clone((GameObject)(Object)original, position, rotation);
			return (T)(Object)copy;
		}

		public static void Destroy(Object obj) { Engine.destroyQueue.Add(obj); }

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			// The whole tree is kept through its root, whatever object is passed; Unity keeps only
			// root objects, or components on them, and warns for a child.
			go.transform.root.gameObject.keep = true;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject go in Engine.objects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components)
				{
					if (c is T found && !c.destroyed) return found;
				}
			}
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool prefab, keep;
		private bool active = true;
		public string tag = "Untagged";
		public Transform transform { get { return (Transform)components[0]; } }

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get { return active && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			active = value;
			if (!prefab && !was && activeInHierarchy) Engine.AwakeTree(this);
			if (was && !activeInHierarchy) Engine.StopRoutines(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			// Outside a scene build, a new behaviour wakes at once, as in Unity.
			if (!Engine.building && c is MonoBehaviour b && !prefab && activeInHierarchy)
			{
				b.awoken = true;
				Engine.Send(b, "Awake");
			}
			return c;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components)
			{
				if (c is T found && !c.destroyed) return found;
			}
			return null;
		}

		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component c in components.ToArray()) Engine.Send(c, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }

		// Engine work each frame for built-in components (animation); nothing by default.
		internal virtual void Tick() { }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal List<Routine> routines = new List<Routine>();

		public void StartCoroutine(string methodName)
		{
			IEnumerator it = (IEnumerator)Engine.FindMethod(GetType(), methodName).Invoke(this, null);
			Routine r = new Routine { it = it };
			routines.Add(r);
			Engine.Step(this, r);
		}
	}

	internal class Routine
	{
		public IEnumerator it;
		public float wait;
		public int frame;
		public bool done;
	}

	public sealed class WaitForSeconds
	{
		public readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component
	{
		private Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;

		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform value, bool worldPositionStays)
		{
			Vector3 world = position;
			parentTransform?.children.Remove(this);
			parentTransform = value;
			value?.children.Add(this);
			if (worldPositionStays) position = world;
		}

		public Transform root { get { return parentTransform is null ? this : parentTransform.root; } }

		public Vector3 lossyScale
		{
			get { return parentTransform is null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
		}

		// Rotation does not turn children here: a child's world position and scale follow its parent.
		public Vector3 position
		{
			get { return parentTransform is null ? localPosition : parentTransform.position + Vector3.Scale(parentTransform.lossyScale, localPosition); }
			set
			{
				if (parentTransform is null) { localPosition = value; return; }
				Vector3 s = parentTransform.lossyScale, d = value - parentTransform.position;
				localPosition = new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
			}
		}

		public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }

		public void Rotate(Vector3 axis, float angle)
		{
			rotation = rotation * Quaternion.AngleAxis(angle, axis);
		}
	}

	/// <summary>
	/// The type given is ignored, so adding a component here never adds the one it requires, as
	/// Unity does.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}
