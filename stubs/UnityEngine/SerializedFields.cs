// Stand-in behaviour for Unity's scene data: Unity fills a component's serialized fields from scene and prefab
// files, which don't exist here. Fill() gives each public or [SerializeField] field that is null a blank placeholder
// of its declared type: a new child GameObject carrying the component for Component types, a new child GameObject
// for GameObject (each such GameObject answers GetComponent<T>() by adding a T, as a placeholder prefab does), a new instance for assets (Sprite, Material, ...), [Serializable] classes and UnityEvents, an empty
// array or list for arrays and List<T>. The placeholders' own fields are filled too, down to a fixed depth.
// Fields of System types (string, Dictionary, ...) stay null, and fields that are set are left alone.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class SerializedFields
	{
		internal const int DefaultDepth = 2;

		// Fields that the scene and its prefabs leave empty (the code fills them itself): they get no placeholder.
		internal static readonly HashSet<FieldInfo> LeftEmpty = new HashSet<FieldInfo>();

		internal static bool IsSerialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsNotSerialized)
			{
				return false;
			}
			return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
		}

		internal static void Fill(Component c, int depth)
		{
			FillObject(c, c.transform, depth);
		}

		static void FillObject(object target, Transform owner, int depth)
		{
			if (depth <= 0)
			{
				return;
			}
			for (Type t = target.GetType(); t != null && t != typeof(object); t = t.BaseType)
			{
				if (t.Assembly == typeof(Object).Assembly)
				{
					break;
				}
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!IsSerialized(f) || !IsNull(f.GetValue(target)) || LeftEmpty.Contains(f))
					{
						continue;
					}
					object value = Placeholder(f.FieldType, f.Name, owner, depth);
					if (value != null)
					{
						f.SetValue(target, value);
					}
				}
			}
		}

		static bool IsNull(object value)
		{
			Object o = value as Object;
			return value == null || (!ReferenceEquals(o, null) && o == null);
		}

		static object Placeholder(Type type, string name, Transform owner, int depth)
		{
			if (type.IsArray)
			{
				return Array.CreateInstance(type.GetElementType(), 0);
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				return Activator.CreateInstance(type);
			}
			if (type == typeof(GameObject))
			{
				return NewChild(name, owner);
			}
			if (typeof(Component).IsAssignableFrom(type))
			{
				Type concrete = Concrete(type);
				if (concrete == null)
				{
					return null;
				}
				GameObject go = NewChild(name, owner);
				if (concrete == typeof(Transform))
				{
					return go.transform;
				}
				return Lifecycle.AddComponent(go, concrete, c => FillObject(c, c.transform, depth - 1));
			}
			if (typeof(Object).IsAssignableFrom(type))
			{
				Type concrete = type == typeof(Texture) ? typeof(Texture2D) : type;
				if (concrete.IsAbstract || concrete == typeof(Object))
				{
					return null;
				}
				Object asset = (Object)Activator.CreateInstance(concrete, true);
				asset.name = name;
				return asset;
			}
			if (type.IsInterface || type.IsAbstract || type.IsValueType || type.IsPrimitive || typeof(Delegate).IsAssignableFrom(type))
			{
				return null;
			}
			string ns = type.Namespace ?? "";
			if (ns == "System" || ns.StartsWith("System."))
			{
				return null;
			}
			bool unityEvent = typeof(Events.UnityEventBase).IsAssignableFrom(type);
			if (!unityEvent && !type.IsDefined(typeof(SerializableAttribute), false))
			{
				return null;
			}
			if (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
			{
				return null;
			}
			object instance = Activator.CreateInstance(type, true);
			if (!unityEvent)
			{
				FillObject(instance, owner, depth - 1);
			}
			return instance;
		}

		// Abstract engine types get the plainest concrete kind; abstract project types get nothing.
		static Type Concrete(Type type)
		{
			if (type == typeof(UI.Graphic) || type == typeof(UI.MaskableGraphic))
			{
				return typeof(UI.Image);
			}
			if (type == typeof(Renderer))
			{
				return typeof(SpriteRenderer);
			}
			if (type == typeof(Collider2D))
			{
				return typeof(BoxCollider2D);
			}
			if (type == typeof(UI.Selectable))
			{
				return typeof(UI.Button);
			}
			if (type.IsAbstract || type == typeof(Component) || type == typeof(Behaviour) || type == typeof(MonoBehaviour))
			{
				return null;
			}
			return type;
		}

		static GameObject NewChild(string name, Transform owner)
		{
			GameObject go = new GameObject(name);
			go.transform.SetParent(owner, false);
			// Its other components are unknown: like a placeholder prefab it answers GetComponent<T>() by adding a T.
			go.placeholder_ = true;
			return go;
		}
	}
}
