// Stand-in for the Unity engine's player loop (not Unity itself): scenes built by registered
// builders, Awake/Start/Update/LateUpdate, coroutines, messages by name, Instantiate and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameStep = 1f / 60f;
		public static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
		public static readonly List<string> errors = new List<string>();
		public static int frame;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static string pendingScene;
		internal static bool building;
		private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		public static string sceneName { get; private set; }
		public static IEnumerable<GameObject> sceneObjects { get { return objects.ToArray(); } }

		/// <summary>A fresh engine: no objects, time at zero, PlayerPrefs read again from its file.</summary>
		public static void Reset()
		{
			objects = new List<GameObject>();
			destroyQueue = new List<Object>();
			pendingScene = null;
			sceneName = null;
			errors.Clear();
			frame = 0;
			Time.Reset();
			Input.downFrame = Input.upFrame = -1;
			Physics.Reset();
			PlayerPrefs.Reset();
			Camera.current = null;
		}

		/// <summary>Marks a built object and its children as a prefab: kept out of the scene, copied by Instantiate.</summary>
		public static GameObject Prefab(GameObject go)
		{
			objects.Remove(go);
			go.prefab = true;
			foreach (Transform child in go.transform.children) Prefab(child.gameObject);
			return go;
		}

		public static void LoadScene(string name)
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.transform.root.gameObject.keep) Remove(go);
			}
			sceneName = name;
			Debug.Print("scene: " + name);
			building = true;
			try { sceneBuilders[name](); } finally { building = false; }
			foreach (GameObject go in objects.ToArray())
			{
				if (go.transform.parent is null) AwakeTree(go);
			}
		}

		public static void Frame()
		{
			frame++;
			Time.Advance();
			bool any = true;
			while (any)
			{
				any = false;
				foreach (MonoBehaviour b in Live<MonoBehaviour>())
				{
					if (b.started || !b.awoken || !Alive(b)) continue;
					b.started = any = true;
					Send(b, "Start");
				}
			}
			Physics.Step();
			foreach (MonoBehaviour b in Live<MonoBehaviour>())
			{
				if (b.started && Alive(b)) Send(b, "Update");
			}
			foreach (Component c in Live<Component>()) c.Tick();
			foreach (MonoBehaviour b in Live<MonoBehaviour>())
			{
				foreach (Routine r in b.routines.ToArray())
				{
					if (r.frame == frame || r.done || !Alive(b)) continue;
					r.wait -= Time.deltaTime;
					if (r.wait <= 0.0001f) Step(b, r);
				}
				b.routines.RemoveAll(r => r.done);
			}
			foreach (MonoBehaviour b in Live<MonoBehaviour>())
			{
				if (b.started && Alive(b)) Send(b, "LateUpdate");
			}
			Camera.Render();
			// Destroyed objects are removed only after rendering here, whereas Unity finishes
			// destruction before rendering.
			foreach (Object o in destroyQueue.ToArray())
			{
				if (o is GameObject go) Remove(go);
				else if (o is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
			}
			destroyQueue.Clear();
			if (pendingScene != null)
			{
				string name = pendingScene;
				pendingScene = null;
				LoadScene(name);
			}
		}

		/// <summary>Active, enabled components of type T in the scene, in object order.</summary>
		internal static List<T> Live<T>() where T : Component
		{
			List<T> list = new List<T>();
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components)
				{
					if (c is T t && (!(c is Behaviour b) || b.enabled)) list.Add(t);
				}
			}
			return list;
		}

		private static bool Alive(Behaviour b)
		{
			return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
		}

		internal static void Step(MonoBehaviour owner, Routine r)
		{
			r.frame = frame;
			try
			{
				if (!r.it.MoveNext()) { r.done = true; return; }
			}
			catch (Exception e)
			{
				r.done = true;
				Report(owner, e);
				return;
			}
			// Any yield other than WaitForSeconds resumes on the next frame, unlike Unity, which
			// waits on a nested coroutine and runs WaitForEndOfFrame after rendering.
			r.wait = r.it.Current is WaitForSeconds w ? w.seconds : 0f;
		}

		internal static void StopRoutines(GameObject go)
		{
			foreach (Component c in go.components)
			{
				if (c is MonoBehaviour b) { foreach (Routine r in b.routines) r.done = true; }
			}
			foreach (Transform child in go.transform.children) StopRoutines(child.gameObject);
		}

		internal static void AwakeTree(GameObject go)
		{
			if (go.prefab || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
			{
				if (c is MonoBehaviour b && !b.awoken)
				{
					b.awoken = true;
					Send(b, "Awake");
				}
			}
			foreach (Transform child in go.transform.children.ToArray()) AwakeTree(child.gameObject);
		}

		/// <summary>
		/// No behaviour receives OnDisable or OnDestroy here, while Unity sends OnDestroy to
		/// behaviours that are destroyed.
		/// </summary>
		private static void Remove(GameObject go)
		{
			foreach (Transform child in go.transform.children.ToArray()) Remove(child.gameObject);
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			StopRoutines(go);
			objects.Remove(go);
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
				}
			}
			methods[(type, name)] = found;
			return found;
		}

		/// <summary>Calls a method by name, private ones too, with no argument or the one given; errors are printed as Unity logs them.</summary>
		public static void Send(Component target, string name, object value = null)
		{
			MethodInfo m = FindMethod(target.GetType(), name);
			if (m == null) return;
			try
			{
				m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				Report(target, e.InnerException);
			}
		}

		private static void Report(Component target, Exception e)
		{
			string text = "error in " + target.GetType().Name + ": " + e.GetType().Name + ": " + e.Message;
			errors.Add(text + "\n" + e.StackTrace);
			Debug.Print(text);
		}

		internal static GameObject Clone(GameObject original, Vector3? position = null, Quaternion? rotation = null)
		{
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree(original, map);
			foreach (object o in map.Values)
			{
				if (o is Component c) Remap(c, map);
			}
			if (position.HasValue) copy.transform.localPosition = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			AwakeTree(copy);
			return copy;
		}

		private static GameObject CopyTree(GameObject original, Dictionary<object, object> map)
		{
			GameObject go = (GameObject)original.Copy();
			map[original] = go;
			go.name = original.name + (original.transform.parent is null ? "(Clone)" : "");
			go.prefab = go.keep = go.destroyed = false;
			go.components = new List<Component>();
			foreach (Component c in original.components)
			{
				Component cc = (Component)c.Copy();
				cc.gameObject = go;
				go.components.Add(cc);
				map[c] = cc;
				if (cc is MonoBehaviour b) ResetBehaviour(b);
			}
			Transform t = go.transform;
			t.children = new List<Transform>();
			t.SetParent(null, false);
			objects.Add(go);
			foreach (Transform child in original.transform.children)
			{
				GameObject childCopy = CopyTree(child.gameObject, map);
				childCopy.transform.SetParent(t, false);
			}
			return go;
		}

		private static void Remap(Component c, Dictionary<object, object> map)
		{
			for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(c);
					if (value == null) continue;
					if (map.TryGetValue(value, out object mapped)) f.SetValue(c, mapped);
					else if (value is Object[] array)
					{
						Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
						for (int i = 0; i < array.Length; i++)
						{
							copy.SetValue(array[i] != null && map.TryGetValue(array[i], out object m) ? m : array[i], i);
						}
						f.SetValue(c, copy);
					}
					else if (value is List<EventDelegate> list)
					{
						f.SetValue(c, list.ConvertAll(d => new EventDelegate(map.TryGetValue(d.target, out object m) ? (MonoBehaviour)m : d.target, d.methodName, d.argument)));
					}
				}
			}
		}

		private static void ResetBehaviour(MonoBehaviour b)
		{
			b.routines = new List<Routine>();
			b.awoken = b.started = false;
		}
	}
}
