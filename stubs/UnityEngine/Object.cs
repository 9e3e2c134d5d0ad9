// Stand-in for UnityEngine.Object: names, Unity's "a destroyed object equals null", Instantiate (a clone of the
// original's hierarchy whose references into that hierarchy point into the copy), Destroy, FindObjectOfType and
// DontDestroyOnLoad. The object model itself lives in GameObject.cs; the player loop in Player.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		private string objectName;
		internal bool destroyed;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = IsNull(a), bNull = IsNull(b);
			if (aNull || bNull)
			{
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			return other is Object o ? this == o : other == null && IsNull(this);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			// Gives only the type's short name, while Unity's ToString gives the full one, such as
			// "Cube (UnityEngine.GameObject)".
			return name + " (" + GetType().Name + ")";
		}

		private static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.destroyed;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return Player.FindObjectOfType<T>();
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component c ? c.gameObject : target as GameObject;
			if (go != null)
			{
				// A child is handled by marking its root, so its whole hierarchy survives scene
				// loads, while Unity keeps only root objects (and components on them) and just
				// warns for a child.
				go.transform.root.gameObject.dontDestroyOnLoad = true;
			}
		}

		public static void Destroy(Object obj)
		{
			if (!IsNull(obj))
			{
				Player.QueueDestroy(obj);
			}
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return Instantiate(original, null);
		}

		/// <summary>
		/// Copies the original's whole GameObject hierarchy as Unity does: each component is made anew (its
		/// constructor and field initialisers run) and gets the serialized fields of its original (public ones and
		/// [SerializeField] ones), with every reference into the original hierarchy turned into its copy.
		/// The copy is awoken once it is whole.
		/// </summary>
		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			GameObject source = original is Component c ? c.gameObject : original as GameObject;
			if (source == null)
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}

			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy;
			using (Player.Defer())
			{
				copy = CloneTree(source, map, true);
				foreach (KeyValuePair<Object, Object> pair in map)
				{
					if (pair.Key is Component from && !(from is Transform))
					{
						CopyFields(from, (Component)pair.Value, map);
					}
				}
				if (parent != null)
				{
					copy.transform.SetParent(parent, false);
				}
			}
			return (T)map[original];
		}

		private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map, bool root)
		{
			var go = new GameObject(root ? source.name + "(Clone)" : source.name);
			go.activeSelfValue = source.activeSelfValue;
			// Only local position and scale are copied, so the clone keeps its new transform's
			// default rotation, while Unity's Instantiate copies the rotation too.
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localScale = source.transform.localScale;
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (Component component in source.components)
			{
				if (component is Transform)
				{
					continue;
				}
				var clone = (Component)Activator.CreateInstance(component.GetType(), true);
				if (component is Behaviour b)
				{
					((Behaviour)clone).enabledValue = b.enabledValue;
				}
				go.Attach(clone);
				map[component] = clone;
			}
			foreach (Transform child in source.transform.children.ToArray())
			{
				GameObject childCopy = CloneTree(child.gameObject, map, false);
				childCopy.transform.SetParent(go.transform, false);
			}
			return go;
		}

		private static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (IsSerialized(field))
					{
						field.SetValue(to, CopyValue(field.GetValue(from), map));
					}
				}
			}
		}

		private static bool IsSerialized(FieldInfo field)
		{
			if (field.IsInitOnly || field.IsNotSerialized || field.IsDefined(typeof(NonSerializedAttribute)))
			{
				return false;
			}
			if (!field.IsPublic && !field.IsDefined(typeof(SerializeField)))
			{
				return false;
			}
			return IsSerializable(field.FieldType);
		}

		private static bool IsSerializable(Type type)
		{
			if (type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type) || type == typeof(decimal))
			{
				return true;
			}
			if (type.IsArray)
			{
				return IsSerializable(type.GetElementType());
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				return IsSerializable(type.GetGenericArguments()[0]);
			}
			return !typeof(Delegate).IsAssignableFrom(type) && !type.IsInterface && !type.IsAbstract && type.IsSerializable;
		}

		private static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			switch (value)
			{
				case null:
					return null;
				case Object o:
					return map.TryGetValue(o, out Object mapped) ? mapped : o;
				case string _:
					return value;
				case Array array:
					Array arrayCopy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
					for (int i = 0; i < array.Length; i++)
					{
						arrayCopy.SetValue(CopyValue(array.GetValue(i), map), i);
					}
					return arrayCopy;
				case IList list when value.GetType().IsGenericType:
					var listCopy = (IList)Activator.CreateInstance(value.GetType());
					foreach (object item in list)
					{
						listCopy.Add(CopyValue(item, map));
					}
					return listCopy;
			}
			Type type = value.GetType();
			if (type.IsPrimitive || type.IsEnum || !type.IsClass)
			{
				return value;
			}
			object copy = Activator.CreateInstance(type, true);
			CopyFields(value, copy, map);
			return copy;
		}
	}

	/// <summary>Thrown on use of a destroyed object, as Unity does.</summary>
	public sealed class MissingReferenceException : Exception
	{
		internal MissingReferenceException(Object destroyed)
			: base("The object of type '" + destroyed.GetType().Name + "' has been destroyed but you are still trying to access it.")
		{
		}
	}

	/// <summary>Marks a private field that Instantiate copies, as Unity's serializer does.</summary>
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}
}
