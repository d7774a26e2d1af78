// Stand-in for the engine's GameObject: a named node of the object tree holding its components (a Transform
// first), its own active flag, layer, GetComponent(s)/AddComponent, Find by name or path and the messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		[NonSerialized] internal List<Component> m_Components = new List<Component>();
		[NonSerialized] internal bool m_ActiveSelf = true;
		[NonSerialized] internal bool m_KeepOnLoad;

		/// <summary>
		/// Any int is kept in this stub, where Unity accepts only layers 0 to 31 and reports an
		/// error for any other value.
		/// </summary>
		public int layer { get; set; }

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			World.s_Objects.Add(this);
			Attach(typeof(Transform));
			foreach (Type type in components)
				AddComponent(type);
		}

		public Transform transform
		{
			get { return (Transform)m_Components[0]; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return m_ActiveSelf; }
		}

		public bool activeInHierarchy
		{
			get { return m_ActiveSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public bool active
		{
			get { return activeInHierarchy; }
		}

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value)
				return;
			bool was = activeInHierarchy;
			m_ActiveSelf = value;
			if (was != activeInHierarchy)
				World.Activate(this, !was);
		}

		public Animation animation { get { return GetComponent<Animation>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		Component Attach(Type type)
		{
			var component = (Component)Activator.CreateInstance(type, true);
			component.m_GameObject = this;
			m_Components.Add(component);
			if (component is MonoBehaviour behaviour)
				World.s_Behaviours.Add(behaviour);
			return component;
		}

		/// <summary>
		/// RequireComponent attributes on the type are not looked at in this stub, so no required
		/// components come with it, while Unity adds them first.
		/// </summary>
		public Component AddComponent(Type componentType)
		{
			Component component = Attach(componentType);
			if (component is MonoBehaviour behaviour && activeInHierarchy)
				World.Wake(behaviour);
			return component;
		}

		public Component AddComponent(string className)
		{
			Type type = World.FindType(className);
			return type == null ? null : AddComponent(type);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			return m_Components.FirstOrDefault(type.IsInstanceOfType);
		}

		public Component GetComponent(string type)
		{
			return m_Components.FirstOrDefault(c => c.GetType().Name == type);
		}

		public T GetComponent<T>()
		{
			return m_Components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>()
		{
			return m_Components.OfType<T>().ToArray();
		}

		// Self and descendants, depth first; inactive ones only when asked.
		internal IEnumerable<GameObject> Tree(bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy)
				yield break;
			yield return this;
			foreach (Transform child in transform.m_Children.ToList())
				foreach (GameObject go in child.gameObject.Tree(includeInactive))
					yield return go;
		}

		public T GetComponentInChildren<T>()
		{
			return GetComponentsInChildren<T>().FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return Tree(includeInactive).SelectMany(go => go.m_Components.OfType<T>()).ToArray();
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
				if (t.gameObject.activeInHierarchy && t.gameObject.GetComponent<T>() is T found)
					return found;
			return default(T);
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!World.Send(new[] { this }, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!World.Send(Tree(false), methodName, parameter) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			bool rooted = name.StartsWith("/");
			string path = rooted ? name.Substring(1) : name;
			foreach (GameObject go in rooted ? World.Roots() : World.s_Objects)
				if (go.transform.FindPath(path, true) is Transform t && t.gameObject.activeInHierarchy)
					return t.gameObject;
			return null;
		}

		// A copy of this tree, without messages: the components are made but their fields are left to the caller.
		internal GameObject CopyTree(Dictionary<Object, Object> map)
		{
			var copy = new GameObject(name) { m_ActiveSelf = m_ActiveSelf, layer = layer };
			map[this] = copy;
			map[transform] = copy.transform;
			foreach (Component c in m_Components.Skip(1))
				map[c] = copy.Attach(c.GetType());
			foreach (Transform child in transform.m_Children)
				child.gameObject.CopyTree(map).transform.SetParentLocal(copy.transform);
			return copy;
		}
	}
}
