// Stand-in for UnityEngine.GameObject: holds components and children, activation, lookup and messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components_ = new List<Component>();
		internal bool activeSelf_ = true;
		internal bool dontDestroyOnLoad_;
		// An asset (a loaded prefab) lives outside the scene: no life cycle, not found by Find.
		internal bool isAsset_;
		// A placeholder prefab (and its clones) answers GetComponent<T>() by adding a T (stand-in behaviour).
		internal bool placeholder_;
		string tag_ = "Untagged";

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, false)
		{
		}

		public GameObject(string name, params Type[] components) : this(name, false)
		{
			foreach (Type t in components)
			{
				AddComponent(t);
			}
		}

		internal GameObject(string name, bool asset)
		{
			this.name = name;
			isAsset_ = asset;
			Transform t = new Transform();
			t.gameObject_ = this;
			components_.Add(t);
			if (!asset)
			{
				Lifecycle.Register(this);
			}
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public Transform transform
		{
			get { return (Transform)components_[0]; }
		}

		public string tag
		{
			get { return tag_; }
			// Any string is accepted here; Unity throws a UnityException when the tag is not
			// defined in the Tag Manager.
			set { tag_ = value; }
		}

		public bool activeSelf
		{
			get { return activeSelf_; }
		}

		public bool activeInHierarchy
		{
			get
			{
				// A destroyed object reads as inactive here, where Unity throws a
				// MissingReferenceException when a destroyed GameObject is used.
				if (destroyed_ || !activeSelf_)
				{
					return false;
				}
				Transform p = transform.parent;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (activeSelf_ == value)
			{
				return;
			}
			bool was = activeInHierarchy;
			activeSelf_ = value;
			bool now = activeInHierarchy;
			if (was != now)
			{
				Lifecycle.ActivationChanged(this, now);
			}
		}

		// ---- Components

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			return Lifecycle.AddComponent(this, componentType, null);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components_)
			{
				if (type.IsInstanceOfType(c) && !c.destroyed_)
				{
					return c;
				}
			}
			if (placeholder_ && !destroyed_ && CanAdd(type))
			{
				return AddPlaceholderComponent(type);
			}
			return null;
		}

		internal Component GetComponentNoAdd(Type type)
		{
			foreach (Component c in components_)
			{
				if (type.IsInstanceOfType(c) && !c.destroyed_)
				{
					return c;
				}
			}
			return null;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component[] GetComponents(Type type)
		{
			List<Component> list = new List<Component>();
			foreach (Component c in components_)
			{
				if (type.IsInstanceOfType(c) && !c.destroyed_)
				{
					list.Add(c);
				}
			}
			return list.ToArray();
		}

		public T[] GetComponents<T>()
		{
			Component[] found = GetComponents(typeof(T));
			T[] result = new T[found.Length];
			for (int i = 0; i < found.Length; i++)
			{
				result[i] = (T)(object)found[i];
			}
			return result;
		}

		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			Component found = FindInChildren(this, type, includeInactive);
			if (found == null && placeholder_ && !destroyed_ && CanAdd(type))
			{
				return AddPlaceholderComponent(type);
			}
			return found;
		}

		public Component GetComponentInChildren(Type type)
		{
			return GetComponentInChildren(type, false);
		}

		public T GetComponentInChildren<T>()
		{
			return (T)(object)GetComponentInChildren(typeof(T), false);
		}

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			return (T)(object)GetComponentInChildren(typeof(T), includeInactive);
		}

		static Component FindInChildren(GameObject go, Type type, bool includeInactive)
		{
			if (includeInactive || go.activeInHierarchy || go.isAsset_)
			{
				foreach (Component c in go.components_)
				{
					if (type.IsInstanceOfType(c) && !c.destroyed_)
					{
						return c;
					}
				}
			}
			foreach (Transform child in go.transform.children_)
			{
				Component found = FindInChildren(child.gameObject, type, includeInactive);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			CollectInChildren(this, typeof(T), includeInactive, list);
			return list.ToArray();
		}

		static void CollectInChildren<T>(GameObject go, Type type, bool includeInactive, List<T> list)
		{
			if (includeInactive || go.activeInHierarchy || go.isAsset_)
			{
				foreach (Component c in go.components_)
				{
					if (type.IsInstanceOfType(c) && !c.destroyed_)
					{
						list.Add((T)(object)c);
					}
				}
			}
			foreach (Transform child in go.transform.children_)
			{
				CollectInChildren(child.gameObject, type, includeInactive, list);
			}
		}

		public Component GetComponentInParent(Type type)
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				GameObject go = t.gameObject;
				if (!go.activeInHierarchy && !go.isAsset_)
				{
					continue;
				}
				foreach (Component c in go.components_)
				{
					if (type.IsInstanceOfType(c) && !c.destroyed_)
					{
						return c;
					}
				}
			}
			return null;
		}

		public T GetComponentInParent<T>()
		{
			return (T)(object)GetComponentInParent(typeof(T));
		}

		// Stand-in behaviour: on a clone in the scene the added component's serialized fields are filled before Awake,
		// as they would have come from the prefab.
		Component AddPlaceholderComponent(Type type)
		{
			if (isAsset_)
			{
				return AddComponent(type);
			}
			return Lifecycle.AddComponent(this, type, c => SerializedFields.Fill(c, SerializedFields.DefaultDepth));
		}

		static bool CanAdd(Type type)
		{
			return typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.IsInterface
				&& !typeof(Transform).IsAssignableFrom(type) || type == typeof(RectTransform);
		}

		// ---- Messages

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			if (activeInHierarchy)
			{
				foreach (Component c in components_.ToArray())
				{
					if (c is MonoBehaviour && !c.destroyed_ && Lifecycle.SendMessageTo((MonoBehaviour)c, methodName, value))
					{
						received = true;
					}
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		// ---- Lookup

		public static GameObject Find(string name)
		{
			string path = name.TrimStart('/');
			int slash = path.IndexOf('/');
			string first = slash < 0 ? path : path.Substring(0, slash);
			foreach (GameObject go in Lifecycle.SceneObjects())
			{
				if (!go.activeInHierarchy || go.name != first)
				{
					continue;
				}
				if (slash < 0)
				{
					return go;
				}
				if (go.transform.parent != null)
				{
					continue;
				}
				Transform t = go.transform.Find(path.Substring(slash + 1));
				if (t != null && t.gameObject.activeInHierarchy)
				{
					return t.gameObject;
				}
			}
			return null;
		}

	}
}
