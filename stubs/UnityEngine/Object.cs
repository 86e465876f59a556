// Stand-in for UnityEngine.Object: base of every engine object; names, cloning, destruction and lookup.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string name_ = "";
		internal bool destroyed_;

		public string name
		{
			get { return GetName(); }
			set { SetName(value); }
		}

		internal virtual string GetName()
		{
			return name_;
		}

		internal virtual void SetName(string value)
		{
			name_ = value;
		}

		/// <summary>
		/// Gives the type's short name, as in "Cube (GameObject)"; Unity gives the full name with
		/// its namespace, as in "Cube (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString()
		{
			return name + " (" + GetType().Name + ")";
		}

		// A destroyed object compares equal to null, as in Unity.
		static bool IsAlive(Object o)
		{
			return !ReferenceEquals(o, null) && !o.destroyed_;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aAlive = IsAlive(a);
			bool bAlive = IsAlive(b);
			if (!aAlive || !bAlive)
			{
				return !aAlive && !bAlive;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return IsAlive(o);
		}

		public override bool Equals(object other)
		{
			if (other != null && !(other is Object))
			{
				return false;
			}
			return this == (Object)other;
		}

		public override int GetHashCode()
		{
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		}

		// ---- Instantiate: clones a GameObject tree (or the tree of a component's GameObject).

		public static Object Instantiate(Object original)
		{
			return ObjectCloner.Clone(original, null, false, Vector3.zero, Quaternion.identity, false);
		}

		public static Object Instantiate(Object original, Transform parent)
		{
			return ObjectCloner.Clone(original, parent, false, Vector3.zero, Quaternion.identity, false);
		}

		public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace)
		{
			return ObjectCloner.Clone(original, parent, instantiateInWorldSpace, Vector3.zero, Quaternion.identity, false);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return ObjectCloner.Clone(original, null, true, position, rotation, true);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
		{
			return ObjectCloner.Clone(original, parent, true, position, rotation, true);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Instantiate((Object)original);
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			return (T)Instantiate((Object)original, parent);
		}

		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
		{
			return (T)Instantiate((Object)original, parent, worldPositionStays);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Instantiate((Object)original, position, rotation);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
		{
			return (T)Instantiate((Object)original, position, rotation, parent);
		}

		// ---- Destruction: at the end of the current frame (or after t seconds).

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			if (obj == null)
			{
				return;
			}
			Lifecycle.QueueDestroy(obj, t);
		}

		/// <summary>
		/// A child target here marks the root of its tree, so the whole tree is kept; Unity applies
		/// this only to root objects and leaves a child as it is.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (go == null && target is Component)
			{
				go = ((Component)target).gameObject;
			}
			if (go != null)
			{
				go.transform.root.gameObject.dontDestroyOnLoad_ = true;
			}
		}

		// ---- Lookup among the live, active objects of the scene.

		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in Lifecycle.FindAll(type, false))
			{
				return o;
			}
			return null;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			return Lifecycle.FindAll(type, false).ToArray();
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<Object> all = Lifecycle.FindAll(typeof(T), false);
			T[] result = new T[all.Count];
			for (int i = 0; i < all.Count; i++)
			{
				result[i] = (T)all[i];
			}
			return result;
		}
	}
}
