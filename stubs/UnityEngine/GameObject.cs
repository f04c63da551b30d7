// Stand-in for the game engine's GameObject: a named, tagged bag of components with per-object activity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum PrimitiveType
	{
		Sphere,
		Capsule,
		Cylinder,
		Cube,
		Plane
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true;
		internal bool isPrefab;
		internal bool inScene;
		internal bool dontDestroyOnLoad;
		readonly Transform m_Transform;
		string m_Tag = "Untagged";

		public int layer;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			m_Transform = new Transform();
			Attach(m_Transform);
			Engine.Register(this);
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public string tag
		{
			get { return m_Tag; }
			// Any string is accepted here and null becomes Untagged, unlike Unity, which throws
			// when the tag is not defined.
			set { m_Tag = value ?? "Untagged"; }
		}

		public bool CompareTag(string tag)
		{
			return m_Tag == tag;
		}

		public bool active
		{
			get { return activeSelf; }
			set
			{
				if (activeSelf == value)
					return;
				activeSelf = value;
				Engine.ActivityChanged(this);
			}
		}

		// Activation: every object of the hierarchy is active before any of them wakes.
		public void SetActiveRecursively(bool state)
		{
			if (state)
				Engine.BeginHold();
			try
			{
				SetActiveTree(state);
			}
			finally
			{
				if (state)
					Engine.EndHold();
			}
		}

		void SetActiveTree(bool state)
		{
			Transform[] children = m_Transform.children.ToArray();
			active = state;
			foreach (Transform child in children)
				child.gameObject.SetActiveTree(state);
		}

		internal void Attach(Component c)
		{
			c.go = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			if (componentType == typeof(Transform))
				return m_Transform;
			if (!typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
			{
				Debug.LogError("AddComponent: '" + componentType + "' is not a component type that can be added.");
				return null;
			}
			foreach (RequireComponent rc in componentType.GetCustomAttributes(typeof(RequireComponent), true))
			{
				foreach (Type required in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
				{
					if (required != null && !required.IsAbstract && GetComponent(required) == null)
						AddComponent(required);
				}
			}
			var c = (Component)Activator.CreateInstance(componentType, true);
			if (c is MonoBehaviour)
				Cloner.InitSerializedDefaults(c, typeof(MonoBehaviour), 0);
			Attach(c);
			Engine.ComponentAdded(c);
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
			{
				if (type.IsInstanceOfType(c))
					return c;
			}
			return null;
		}

		public T GetComponent<T>() where T : Component
		{
			return GetComponent(typeof(T)) as T;
		}

		public T[] GetComponents<T>() where T : Component
		{
			var list = new List<T>();
			foreach (Component c in components)
			{
				if (c is T t)
					list.Add(t);
			}
			return list.ToArray();
		}

		public Component GetComponentInChildren(Type type)
		{
			foreach (Component c in InChildren(type, false))
				return c;
			return null;
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			return GetComponentInChildren(typeof(T)) as T;
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			var list = new List<T>();
			foreach (Component c in InChildren(typeof(T), includeInactive))
				list.Add((T)c);
			return list.ToArray();
		}

		internal IEnumerable<Component> InChildren(Type type, bool includeInactive)
		{
			// Children of an inactive object are still searched. With includeInactive false, they
			// are returned if their own activeSelf is true, unlike Unity, which skips everything
			// that is not active in the hierarchy.
			if (activeSelf || includeInactive)
			{
				foreach (Component c in components.ToArray())
				{
					if (type.IsInstanceOfType(c))
						yield return c;
				}
			}
			foreach (Transform child in m_Transform.children.ToArray())
			{
				foreach (Component c in child.gameObject.InChildren(type, includeInactive))
					yield return c;
			}
		}

		public void SendMessage(string methodName)
		{
			Engine.SendMessage(this, methodName, null, false, SendMessageOptions.RequireReceiver, false);
		}

		public void SendMessage(string methodName, object value)
		{
			Engine.SendMessage(this, methodName, value, true, SendMessageOptions.RequireReceiver, false);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			Engine.SendMessage(this, methodName, value, true, options, false);
		}

		public void BroadcastMessage(string methodName)
		{
			Engine.SendMessage(this, methodName, null, false, SendMessageOptions.RequireReceiver, true);
		}

		public void BroadcastMessage(string methodName, object value)
		{
			Engine.SendMessage(this, methodName, value, true, SendMessageOptions.RequireReceiver, true);
		}

		public static GameObject Find(string name)
		{
			if (name == null)
				return null;
			if (name.IndexOf('/') < 0)
			{
				foreach (GameObject go in Engine.objects)
				{
					// Only the object's own activeSelf is checked, so an object under an inactive
					// parent can be found, unlike Unity, which returns only objects active in the
					// hierarchy.
					if (go.activeSelf && !go.destroyed && go.name == name)
						return go;
				}
				return null;
			}
			string path = name.TrimStart('/');
			int slash = path.IndexOf('/');
			string first = slash < 0 ? path : path.Substring(0, slash);
			foreach (GameObject go in Engine.objects)
			{
				if (go.destroyed || go.transform.parent != null || go.name != first)
					continue;
				Transform t = slash < 0 ? go.transform : go.transform.Find(path.Substring(slash + 1));
				if (t != null && t.gameObject.activeSelf)
					return t.gameObject;
			}
			return null;
		}

		public static GameObject FindWithTag(string tag)
		{
			return FindGameObjectWithTag(tag);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that is not defined gives null here, unlike Unity, which throws.
			foreach (GameObject go in Engine.objects)
			{
				if (go.activeSelf && !go.destroyed && go.m_Tag == tag)
					return go;
			}
			return null;
		}

		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			var go = new GameObject(type.ToString());
			var mesh = new Mesh();
			mesh.name = type.ToString();
			if (type == PrimitiveType.Plane)
			{
				mesh.vertices = new[] { new Vector3(-5, 0, -5), new Vector3(5, 0, -5), new Vector3(-5, 0, 5), new Vector3(5, 0, 5) };
				mesh.bounds = new Bounds(Vector3.zero, new Vector3(10, 0, 10));
			}
			else
			{
				mesh.vertices = new[] { new Vector3(-0.5f, -0.5f, -0.5f), new Vector3(0.5f, 0.5f, 0.5f) };
				mesh.bounds = new Bounds(Vector3.zero, Vector3.one);
			}
			// No collider is added, unlike Unity, which gives each primitive a matching collider.
			go.AddComponent<MeshFilter>().sharedMesh = mesh;
			go.AddComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null);
			return go;
		}
	}
}
