// Stand-in for the Unity engine's built-in components (not Unity itself): orthographic cameras with
// rendering callbacks, sprites, box-collider triggers, Rigidbody, Animator clips and AudioSource.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public Rect rect = new Rect(0, 0, 1, 1);
		public static Camera current;

		public static Camera main
		{
			get
			{
				foreach (Camera c in Engine.Live<Camera>()) { if (c.tag == "MainCamera") return c; }
				return null;
			}
		}

		private float aspect { get { return rect.height == 0 ? 1f : Screen.width * rect.width / (Screen.height * rect.height); } }

		/// <summary>
		/// The camera's rotation is ignored here, unlike Unity, which maps the point through the
		/// camera's full transform.
		/// </summary>
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / (2f * orthographicSize * aspect) + 0.5f, (p.y - c.y) / (2f * orthographicSize) + 0.5f, p.z - c.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 v = WorldToViewportPoint(p);
			return new Vector3((rect.x + v.x * rect.width) * Screen.width, (rect.y + v.y * rect.height) * Screen.height, v.z);
		}

		private bool Sees(Renderer r)
		{
			Vector3 half = r.halfSize, d = r.transform.position - transform.position;
			return Math.Abs(d.x) <= orthographicSize * aspect + half.x && Math.Abs(d.y) <= orthographicSize + half.y;
		}

		/// <summary>Each renderer in a camera's view gets OnWillRenderObject; OnBecameVisible/Invisible when that changes.</summary>
		internal static void Render()
		{
			List<Renderer> renderers = Engine.Live<Renderer>();
			HashSet<Renderer> seen = new HashSet<Renderer>();
			foreach (Camera cam in Engine.Live<Camera>())
			{
				current = cam;
				foreach (Renderer r in renderers)
				{
					if (r.destroyed || !r.gameObject.activeInHierarchy || !cam.Sees(r)) continue;
					seen.Add(r);
					r.gameObject.SendMessage("OnWillRenderObject");
				}
			}
			foreach (Renderer r in renderers)
			{
				bool now = seen.Contains(r);
				if (now == r.isVisible) continue;
				r.isVisible = now;
				r.gameObject.SendMessage(now ? "OnBecameVisible" : "OnBecameInvisible");
			}
		}
	}

	public class Renderer : Component
	{
		public bool isVisible { get; internal set; }
		internal virtual Vector3 halfSize { get { return Vector3.Scale(transform.lossyScale, new Vector3(0.5f, 0.5f, 0.5f)); } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;

		internal override Vector3 halfSize
		{
			get { return sprite == null ? base.halfSize : Vector3.Scale(transform.lossyScale, sprite.bounds.size * 0.5f); }
		}
	}

	/// <summary>A blank sprite: a name and a size in pixels, 100 pixels to a unit.</summary>
	public class Sprite : Object
	{
		public readonly Bounds bounds;
		public Sprite(string name, float width, float height)
		{
			this.name = name;
			bounds.size = new Vector3(width / 100f, height / 100f, 0.2f);
		}
	}

	public class Canvas : Behaviour { }

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		internal Vector3 center { get { return transform.position; } }
		internal virtual Vector3 extents { get { return Vector3.zero; } }

		internal Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody r = t.GetComponent<Rigidbody>();
					if (r != null) return r;
				}
				return null;
			}
		}

		internal bool Contains(Vector3 p)
		{
			Vector3 c = center, e = extents;
			return Math.Abs(p.x - c.x) <= e.x && Math.Abs(p.y - c.y) <= e.y;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		internal override Vector3 extents
		{
			get { Vector3 s = Vector3.Scale(transform.lossyScale, size) * 0.5f; return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)); }
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1f;
		/// <summary>
		/// The force goes straight into velocity, divided by mass, with no time step; Unity's
		/// default force mode scales the change by the fixed time step.
		/// </summary>
		public void AddForce(float x, float y, float z) { velocity = velocity + new Vector3(x, y, z) * (1f / mass); }
	}

	public static class Physics
	{
		public static Vector3 gravity;
		private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static void Reset()
		{
			gravity = new Vector3(0, -9.81f, 0);
			touching = new HashSet<(Collider, Collider)>();
		}

		/// <summary>
		/// Only eleven evenly spaced points are tested against each collider's x-y box, and z is
		/// ignored, so a thin collider between two samples is missed; Unity casts along the whole
		/// line.
		/// </summary>
		public static bool Linecast(Vector3 start, Vector3 end)
		{
			foreach (Collider c in Engine.Live<Collider>())
			{
				for (int i = 0; i <= 10; i++)
				{
					if (c.enabled && c.Contains(Vector3.Lerp(start, end, i / 10f))) return true;
				}
			}
			return false;
		}

		/// <summary>Where two colliders overlap, one a trigger and one side with a Rigidbody, both get OnTriggerEnter, Stay and Exit.</summary>
		internal static void Step()
		{
			List<Collider> all = Engine.Live<Collider>().FindAll(c => c.enabled);
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
			{
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger)) continue;
					if (a.attachedRigidbody == null && b.attachedRigidbody == null) continue;
					Vector3 d = a.center - b.center, ea = a.extents, eb = b.extents;
					if (Math.Abs(d.x) <= ea.x + eb.x && Math.Abs(d.y) <= ea.y + eb.y) now.Add((a, b));
				}
			}
			foreach ((Collider a, Collider b) in now)
			{
				string message = touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
				a.gameObject.SendMessage(message, b);
				b.gameObject.SendMessage(message, a);
			}
			foreach ((Collider a, Collider b) in touching)
			{
				if (now.Contains((a, b)) || a.destroyed || b.destroyed) continue;
				a.gameObject.SendMessage("OnTriggerExit", b);
				b.gameObject.SendMessage("OnTriggerExit", a);
			}
			touching = now;
		}
	}

	/// <summary>Plays one clip of a set length from its start; at its end (or its start, played backward) it sends endEvent, if set.</summary>
	public class Animator : Behaviour
	{
		public float speed = 1f;
		public float clipLength = 1f;
		public string endEvent;
		private float clipTime;
		private bool playing = true;

		/// <summary>
		/// The state hash is ignored and the one clip restarts, where Unity plays the state the
		/// hash names.
		/// </summary>
		public void Play(int stateNameHash)
		{
			clipTime = speed < 0 ? clipLength : 0f;
			playing = true;
		}

		internal override void Tick()
		{
			if (!playing) return;
			clipTime += Time.deltaTime * speed;
			if (speed >= 0 ? clipTime < clipLength : clipTime > 0f) return;
			playing = false;
			if (endEvent != null) gameObject.SendMessage(endEvent);
		}
	}

	/// <summary>A silent clip: a name and a length in seconds.</summary>
	public class AudioClip : Object
	{
		public readonly float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		private bool playing;
		private float startTime;

		public bool isPlaying { get { return playing && (loop || Time.unscaledTime - startTime < clip.length); } }

		public void Play()
		{
			playing = true;
			startTime = Time.unscaledTime;
			Debug.Print("sound: " + clip.name + (loop ? " (loop)" : ""));
		}

		public void Stop() { playing = false; }
	}
}
