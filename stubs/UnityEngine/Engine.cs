// Stand-in for Unity's engine (UnityEngine), which can't run here: the player loop that a host
// calls one frame at a time, scene loading, messages, coroutines, 2D physics and what the
// renderer would draw, as text. Not part of Unity's API: the host's side of the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		class Routine
		{
			internal MonoBehaviour owner;
			internal IEnumerator steps;
			internal float wakeAt;
			internal WWW request;
		}

		internal static List<GameObject> objects = new List<GameObject>();
		internal static HashSet<GameObject> destroyed = new HashSet<GameObject>();
		internal static string nextLevel;
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static List<Routine> routines = new List<Routine>();
		static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static float fixedTimeLeft;

		/// <summary>Set by Application.Quit: the program should end.</summary>
		public static bool quit;

		/// <summary>Registers the code that builds the scene loaded under this name.</summary>
		public static void AddScene(string name, Action build) { scenes[name] = build; }

		/// <summary>Drops the loaded scene at once and builds the named one.</summary>
		public static void LoadLevel(string name)
		{
			objects.Clear();
			destroyed.Clear();
			routines.Clear();
			contacts.Clear();
			nextLevel = null;
			Application.loadedLevelName = name;
			scenes[name]();
		}

		/// <summary>Keeps the object out of the scene: never found nor updated, only copied.</summary>
		public static void MakePrefab(GameObject prefab)
		{
			prefab.isPrefab = true;
			objects.Remove(prefab);
			foreach (Transform child in prefab.transform.children)
				MakePrefab(child.gameObject);
		}

		public static void OpenPlayerPrefs(string path) { PlayerPrefs.Open(path); }

		/// <summary>The touch of this frame, or none.</summary>
		public static void SetTouch(Vector2 position, TouchPhase phase) { Input.touches = new[] { new Touch { position = position, phase = phase } }; }
		public static void ClearTouch() { Input.touches = new Touch[0]; }
		public static void PressKey(KeyCode key) { Input.keyDown = key; }
		public static void Type(string text) { GUI.typed = text; }

		/// <summary>Sends the message to every script in the scene, as Unity does for OnApplicationPause.</summary>
		public static void Broadcast(string method, object value)
		{
			foreach (GameObject gameObject in objects.ToArray())
				if (gameObject.live)
					gameObject.SendMessage(method, value);
		}

		/// <summary>One frame: Start, the fixed steps with physics, Update, coroutines, animators, OnGUI, then destruction and scene loading.</summary>
		public static void Frame(float deltaTime)
		{
			Time.time += deltaTime;
			Time.deltaTime = deltaTime;
			StartNew();
			for (fixedTimeLeft += deltaTime; fixedTimeLeft >= Time.fixedDeltaTime - 0.0001f; fixedTimeLeft -= Time.fixedDeltaTime)
			{
				Time.deltaTime = Time.fixedDeltaTime;
				Call("FixedUpdate");
				PhysicsStep();
				StartNew();
			}
			Time.deltaTime = deltaTime;
			Call("Update");
			foreach (Routine routine in routines.ToArray())
			{
				if (routine.request != null)
					routine.request.Finish();
				if (routine.owner.gameObject.live && Time.time >= routine.wakeAt - 0.0001f)
					Step(routine);
			}
			foreach (Animator animator in Scripts().OfType<Animator>().Where(a => a.enabled))
				animator.Tick();
			Call("OnGUI");
			Input.keyDown = KeyCode.None;
			foreach (GameObject gameObject in destroyed)
				Remove(gameObject);
			destroyed.Clear();
			if (nextLevel != null)
				LoadLevel(nextLevel);
		}

		/// <summary>What the renderer would draw: a line for each active object with an enabled renderer in view, GUIText or TextMesh.</summary>
		public static List<string> Show()
		{
			var lines = new List<string>();
			foreach (GameObject o in objects.Where(o => o.live))
			{
				var sprite = o.GetComponent<SpriteRenderer>();
				var label = o.GetComponent<GUIText>();
				var mesh = o.GetComponent<TextMesh>();
				Vector3 at = label != null ? new Vector3(o.transform.position.x * Screen.width, o.transform.position.y * Screen.height) : Camera.main.WorldToScreenPoint(o.transform.position);
				string line = o.objectName + " at " + Math.Round(at.x) + "," + Math.Round(at.y);
				if (sprite != null && sprite.enabled && sprite.isVisible)
					lines.Add(line + " sprite " + (sprite.sprite == null ? "none" : sprite.sprite.objectName) + " alpha " + Number(sprite.color.a));
				else if (label != null && label.enabled)
					lines.Add(line + " text \"" + label.text + "\"");
				else if (mesh != null)
					lines.Add(line + " text \"" + mesh.text + "\" alpha " + Number(mesh.color.a));
			}
			return lines;
		}

		static string Number(float value) { return Math.Round(value, 2).ToString(CultureInfo.InvariantCulture); }

		internal static void AddToScene(GameObject gameObject)
		{
			objects.Add(gameObject);
			foreach (Component component in gameObject.components.ToArray())
				Send(component, "Awake", null);
		}

		internal static IEnumerable<Component> Scripts()
		{
			return objects.Where(o => o.live).SelectMany(o => o.components).ToArray();
		}

		internal static IEnumerable<Collider2D> Colliders()
		{
			return Scripts().OfType<Collider2D>().Where(c => c.enabled);
		}

		static void StartNew()
		{
			foreach (MonoBehaviour script in Scripts().OfType<MonoBehaviour>().Where(s => s.enabled && !s.started).ToArray())
			{
				script.started = true;
				Send(script, "Start", null);
			}
		}

		static void Call(string method)
		{
			foreach (MonoBehaviour script in Scripts().OfType<MonoBehaviour>().Where(s => s.enabled && s.started))
				if (script.gameObject.live)
					Send(script, method, null);
		}

		/// <summary>Calls the method, public or not, if the component has it; one that returns IEnumerator is started as a coroutine.</summary>
		internal static void Send(Component target, string method, object value)
		{
			MethodInfo info;
			var key = (target.GetType(), method);
			if (!methods.TryGetValue(key, out info))
				methods[key] = info = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(m => m.Name == method && m.GetParameters().Length <= 1);
			if (info == null)
				return;
			try
			{
				object result = info.Invoke(target, info.GetParameters().Length == 0 ? null : new[] { value });
				if (result is IEnumerator)
					StartCoroutine((MonoBehaviour) target, (IEnumerator) result);
			}
			catch (TargetInvocationException e)
			{
				// Unity logs a script's exception and goes on with the frame.
				Console.Error.WriteLine(target.GetType().Name + "." + method + ": " + e.InnerException);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator steps)
		{
			var routine = new Routine { owner = owner, steps = steps };
			routines.Add(routine);
			Step(routine);
			return new Coroutine();
		}

		static void Step(Routine routine)
		{
			routine.request = null;
			if (!routine.steps.MoveNext())
			{
				routines.Remove(routine);
				return;
			}
			var wait = routine.steps.Current as WaitForSeconds;
			// Anything else waits for the next frame.
			routine.wakeAt = Time.time + (wait == null ? 0.001f : wait.seconds);
			routine.request = routine.steps.Current as WWW;
		}

		static void PhysicsStep()
		{
			foreach (Rigidbody2D body in Scripts().OfType<Rigidbody2D>())
			{
				body.velocity.y += body.gravityScale * -9.81f * Time.fixedDeltaTime;
				body.transform.position += (Vector3) body.velocity * Time.fixedDeltaTime;
			}
			Collider2D[] colliders = Colliders().ToArray();
			Bounds[] boxes = colliders.Select(c => c.box).ToArray();
			contacts.RemoveWhere(pair => !colliders.Contains(pair.Item1) || !colliders.Contains(pair.Item2));
			for (int i = 0; i < colliders.Length; i++)
				for (int j = i + 1; j < colliders.Length; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					if (!a.isTrigger && !b.isTrigger)
						continue;
					bool touching = boxes[i].Overlaps(boxes[j]);
					if (touching == contacts.Contains((a, b)))
						continue;
					string message = touching ? "OnTriggerEnter2D" : "OnTriggerExit2D";
					if (touching)
						contacts.Add((a, b));
					else
						contacts.Remove((a, b));
					a.gameObject.SendMessage(message, b);
					b.gameObject.SendMessage(message, a);
				}
		}

		static void Remove(GameObject gameObject)
		{
			gameObject.isDestroyed = true;
			objects.Remove(gameObject);
			routines.RemoveAll(r => r.owner.gameObject == gameObject);
			foreach (Transform child in gameObject.transform.children.ToArray())
				Remove(child.gameObject);
			if (gameObject.transform.parent != null)
				gameObject.transform.parent.children.Remove(gameObject.transform);
		}
	}
}
