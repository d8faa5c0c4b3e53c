// Stand-in for Unity's engine (UnityEngine), which can't run here: objects, components and
// transforms, kept plain.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal string objectName;

		public string name
		{
			get { return this is Component ? ((Component) this).gameObject.objectName : objectName; }
			set { if (this is Component) ((Component) this).gameObject.objectName = value; else objectName = value; }
		}

		/// <summary>
		/// Copies the whole object with its children and components into the scene. References
		/// inside the copy are pointed at the copy; references outside it are kept.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component) original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = source.Copy(map);
			foreach (Component component in map.Values.OfType<Component>())
			{
				for (Type type = component.GetType(); type != typeof(Object); type = type.BaseType)
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						Object value = field.GetValue(component) as Object;
						if (value != null && map.ContainsKey(value))
							field.SetValue(component, map[value]);
					}
				component.Copied(map);
			}
			copy.transform.parentTransform = null;
			// The rotation argument is ignored in this stub, unlike Unity, which gives the copy
			// that rotation.
			copy.transform.position = position;
			copy.name = source.name + "(Clone)";
			foreach (GameObject gameObject in map.Values.OfType<GameObject>())
				Engine.AddToScene(gameObject);
			return original is Component ? (Object) copy.GetComponent(original.GetType()) : copy;
		}

		/// <summary>Removes the object and its children at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			// Given a component, this stub removes its whole game object, unlike Unity, which
			// destroys only that component.
			Engine.destroyed.Add(obj as GameObject ?? ((Component) obj).gameObject);
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public bool active = true;
		internal bool isPrefab, isDestroyed;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			objectName = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		GameObject() { }

		public Transform transform { get { return (Transform) components[0]; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }

		/// <summary>Active and in the scene, with every parent active.</summary>
		internal bool live
		{
			get { return active && !isPrefab && !isDestroyed && (transform.parent == null || transform.parent.gameObject.live); }
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			if (!isPrefab)
				Engine.Send(component, "Awake", null);
			return component;
		}

		public Component GetComponent(Type type)
		{
			return components.FirstOrDefault(type.IsInstanceOfType);
		}

		public T GetComponent<T>() where T : Component
		{
			return (T) GetComponent(typeof(T));
		}

		/// <summary>Calls the method on every script of the object; one that returns IEnumerator is started as a coroutine.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component component in components.ToArray())
				Engine.Send(component, methodName, value);
		}

		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(o => o.live && o.objectName == name);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// A tag that is not defined gives an empty array in this stub, unlike Unity, which
			// throws.
			return Engine.objects.Where(o => o.live && o.tag == tag).ToArray();
		}

		internal GameObject Copy(Dictionary<Object, Object> map)
		{
			var copy = new GameObject { objectName = objectName, tag = tag, active = active };
			map[this] = copy;
			foreach (Component component in components)
			{
				Component componentCopy = component.Clone();
				componentCopy.gameObject = copy;
				copy.components.Add(componentCopy);
				map[component] = componentCopy;
			}
			foreach (Transform child in transform.children)
				child.gameObject.Copy(map);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool started;

		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider2D collider2D { get { return gameObject.collider2D; } }
		public Rigidbody2D rigidbody2D { get { return gameObject.rigidbody2D; } }
		public GUIText guiText { get { return gameObject.guiText; } }

		public Component GetComponent(Type type)
		{
			return gameObject.GetComponent(type);
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		public void SendMessage(string methodName, object value = null)
		{
			gameObject.SendMessage(methodName, value);
		}

		internal Component Clone()
		{
			var copy = (Component) MemberwiseClone();
			copy.started = false;
			return copy;
		}

		/// <summary>Lets a copied component copy the collections it must not share.</summary>
		internal virtual void Copied(Dictionary<Object, Object> map) { }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(this, routine);
		}
	}

	/// <summary>Position is kept relative to the parent, so children move with it.</summary>
	public class Transform : Component
	{
		Vector3 localPosition;
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 position
		{
			// World position here is only the parent's position plus the local offset, unlike
			// Unity, where the parent's rotation and scale also apply.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 kept = position;
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
				{
					value.children.Add(this);
					if (value.gameObject.isPrefab)
						Engine.MakePrefab(gameObject);
				}
				position = kept;
			}
		}

		internal Vector3 lossyScale
		{
			get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
		}

		/// <summary>A box given around this transform's position, in world units: offset and size scaled.</summary>
		internal Bounds Box(Vector3 center, Vector3 size)
		{
			Vector3 scale = lossyScale, scaled = Vector3.Scale(size, scale);
			return new Bounds(position + Vector3.Scale(center, scale), new Vector3(Math.Abs(scaled.x), Math.Abs(scaled.y), Math.Abs(scaled.z)));
		}

		internal override void Copied(Dictionary<Object, Object> map)
		{
			children = children.Select(child => (Transform) map[child]).ToList();
		}
	}
}
