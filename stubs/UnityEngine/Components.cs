// Stand-in for Unity's engine (UnityEngine), which can't run here: the built-in components, each
// doing the engine's part plainly.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		/// <summary>The camera of the scene tagged "MainCamera".</summary>
		public static Camera main
		{
			get { return Engine.objects.Where(o => o.live && o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(); }
		}

		float halfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * halfWidth, c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(((p.x - c.x) / halfWidth + 1) / 2 * Screen.width, ((p.y - c.y) / orthographicSize + 1) / 2 * Screen.height, p.z - c.z);
		}

		internal Bounds view
		{
			get { return new Bounds(transform.position, new Vector3(halfWidth * 2, orthographicSize * 2)); }
		}
	}

	/// <summary>A blank placeholder: a name, a size in world units and a pivot (0 to 1 of the size).</summary>
	public class Sprite : Object
	{
		public Vector2 size, pivot;

		public Sprite(string name, float width, float height, float pivotX = 0.5f, float pivotY = 0.5f)
		{
			objectName = name;
			size = new Vector2(width, height);
			pivot = new Vector2(pivotX, pivotY);
		}

		public Bounds bounds
		{
			get { return new Bounds(new Vector3((0.5f - pivot.x) * size.x, (0.5f - pivot.y) * size.y), size); }
		}
	}

	public class Renderer : Behaviour
	{
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		/// <summary>Whether the bounds meet the main camera's view.</summary>
		public bool isVisible { get { return Camera.main != null && bounds.Overlaps(Camera.main.view); } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;

		public override Bounds bounds
		{
			get
			{
				return sprite == null ? base.bounds : transform.Box(sprite.bounds.center, sprite.bounds.size);
			}
		}
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	/// <summary>Placed in viewport units (0 to 1 of the screen) by its transform.</summary>
	public class GUIText : Behaviour
	{
		public string text = "";
		public int fontSize;
	}

	/// <summary>Moves its object by its velocity each fixed step, with gravityScale x -9.81 on y.</summary>
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1;
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;

		internal virtual Bounds box { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1), center;

		internal override Bounds box
		{
			get { return transform.Box(center, size); }
		}
	}

	public class Collision2D
	{
	}

	public static class Physics2D
	{
		public static Collider2D[] OverlapPointAll(Vector2 point)
		{
			return Engine.Colliders().Where(c => c.box.Holds(point)).ToArray();
		}
	}

	/// <summary>
	/// Keeps parameters. Its events stand in for the clips: each sends a method to the object once
	/// its parameter has held a value for some seconds (or, with no parameter, some seconds after
	/// the animator starts), once each time that condition starts to hold.
	/// </summary>
	public class Animator : Behaviour
	{
		internal class Event
		{
			internal string parameter, method;
			internal object value;
			internal float seconds, since = -1;
			internal bool fired;
		}

		Dictionary<string, object> parameters = new Dictionary<string, object>();
		HashSet<string> triggers = new HashSet<string>();
		List<Event> events = new List<Event>();

		public void SetInteger(string name, int value) { parameters[name] = value; }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public void SetTrigger(string name) { parameters[name] = true; triggers.Add(name); }
		public bool GetBool(string name) { return Equals(parameters.GetValueOrDefault(name), true); }

		/// <summary>Set by the scene: once parameter (null for none) has held value for seconds, send method.</summary>
		public void AddEvent(string parameter, object value, float seconds, string method)
		{
			events.Add(new Event { parameter = parameter, value = value, seconds = seconds, method = method });
		}

		internal void Tick()
		{
			foreach (Event e in events)
			{
				if (e.parameter != null && !Equals(parameters.GetValueOrDefault(e.parameter), e.value))
				{
					e.since = -1;
					e.fired = false;
					continue;
				}
				if (e.since < 0)
					e.since = Time.time;
				if (!e.fired && Time.time - e.since >= e.seconds - 0.0001f)
				{
					e.fired = true;
					if (e.parameter != null && triggers.Remove(e.parameter))
						parameters.Remove(e.parameter);
					SendMessage(e.method);
				}
			}
		}

		internal override void Copied(Dictionary<Object, Object> map)
		{
			parameters = new Dictionary<string, object>(parameters);
			triggers = new HashSet<string>(triggers);
			events = events.Select(e => new Event { parameter = e.parameter, value = e.value, seconds = e.seconds, method = e.method }).ToList();
		}
	}

	/// <summary>Plays for the clip's length, given by the scene.</summary>
	public class AudioSource : Behaviour
	{
		public float clipLength = 1, pitch = 1;
		float playingUntil = -1;

		public void Play() { playingUntil = Time.time + clipLength; }
		public bool isPlaying { get { return Time.time < playingUntil; } }
	}
}
