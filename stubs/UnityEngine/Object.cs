// Stand-in for the game engine's object model: no rendering, state only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;

		internal int id = ++nextId;
		internal bool destroyed;
		string objectName = "";

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value ?? ""; }
		}

		public int GetInstanceID()
		{
			return id;
		}

		public override bool Equals(object other)
		{
			// This stub compares references only, so a destroyed object never Equals null. Unity's
			// Equals treats a destroyed object as equal to null, the same way its == operator
			// does.
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return id;
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		internal static bool IsNull(Object o)
		{
			return (object)o == null || o.destroyed;
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public static bool operator ==(Object a, Object b)
		{
			if ((object)a == null || (object)b == null)
				return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static void Destroy(Object obj)
		{
			Engine.QueueDestroy(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			// A child object or its component marks its whole root hierarchy in this stub. Unity
			// keeps only root GameObjects and their components this way; for a child it logs a
			// warning and marks nothing.
			if (go != null)
				go.transform.root.gameObject.dontDestroyOnLoad = true;
		}

		public static Object Instantiate(Object original)
		{
			return Cloner.Instantiate(original, false, Vector3.zero, Quaternion.identity);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Cloner.Instantiate(original, true, position, rotation);
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in Engine.FindAll(type, true))
				return o;
			return null;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>(Engine.FindAll(type, false));
			var result = (Object[])Array.CreateInstance(type, found.Count);
			found.CopyTo(result);
			return result;
		}

		internal virtual Object CloneAsset()
		{
			var copy = (Object)MemberwiseClone();
			copy.id = ++nextId;
			copy.destroyed = false;
			return copy;
		}
	}

	// Copies a GameObject hierarchy the way the engine does: engine components copy their state,
	// game components their serialized fields, and references into the hierarchy follow the copy.
	internal sealed class Cloner
	{
		readonly Dictionary<Object, Object> map = new Dictionary<Object, Object>();
		readonly List<(Component source, Component copy)> components = new List<(Component, Component)>();
		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

		internal static Object Instantiate(Object original, bool placed, Vector3 position, Quaternion rotation)
		{
			if (IsNullRef(original))
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
			{
				Object asset = original.CloneAsset();
				asset.name = original.name + "(Clone)";
				return asset;
			}
			var cloner = new Cloner();
			GameObject root;
			Engine.BeginHold();
			try
			{
				root = cloner.CloneTree(source, null);
				root.name = source.name + "(Clone)";
				if (placed)
				{
					root.transform.localPosition = position;
					root.transform.localRotation = rotation;
				}
				else
				{
					root.transform.localPosition = source.transform.position;
					root.transform.localRotation = source.transform.rotation;
				}
			}
			finally
			{
				Engine.EndHold();
			}
			return original is GameObject ? root : cloner.map[original];
		}

		static bool IsNullRef(Object o)
		{
			return (object)o == null;
		}

		GameObject CloneTree(GameObject source, Transform parent)
		{
			var copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.activeSelf = source.activeSelf;
			map[source] = copy;
			if (parent != null)
				copy.transform.AttachTo(parent);
			foreach (Component c in source.components)
			{
				Component cc;
				if (c is Transform)
					cc = copy.transform;
				else
				{
					cc = (Component)Activator.CreateInstance(c.GetType(), true);
					copy.Attach(cc);
				}
				map[c] = cc;
				components.Add((c, cc));
			}
			foreach (Transform child in source.transform.children.ToArray())
				CloneTree(child.gameObject, copy.transform);
			if (parent == null)
			{
				foreach (var pair in components)
					pair.copy.CopyFrom(pair.source, this);
			}
			return copy;
		}

		internal Object Remap(Object o)
		{
			Object c;
			if ((object)o != null && map.TryGetValue(o, out c))
				return c;
			return o;
		}

		internal void CopySerializedFields(object source, object target, Type stopAt, int depth)
		{
			foreach (FieldInfo f in SerializedFields(target.GetType(), stopAt))
			{
				object value;
				if (TryCopy(f.FieldType, f.GetValue(source), depth, out value))
					f.SetValue(target, value);
			}
		}

		// Serialized fields that hold nothing get what the engine gives a new scene object: empty
		// strings, arrays and lists, and new instances of serializable classes.
		internal static void InitSerializedDefaults(object target, Type stopAt, int depth)
		{
			foreach (FieldInfo f in SerializedFields(target.GetType(), stopAt))
			{
				if (f.GetValue(target) != null || typeof(Object).IsAssignableFrom(f.FieldType))
					continue;
				Type t = f.FieldType;
				if (t == typeof(string))
					f.SetValue(target, "");
				else if (t.IsArray)
					f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
				else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
					f.SetValue(target, Activator.CreateInstance(t));
				else if (!t.IsValueType && IsSerializableClass(t) && depth < 7)
				{
					object nested = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
						? Activator.CreateInstance(t, true)
						: RuntimeHelpers.GetUninitializedObject(t);
					InitSerializedDefaults(nested, typeof(object), depth + 1);
					f.SetValue(target, nested);
				}
			}
		}

		static FieldInfo[] SerializedFields(Type type, Type stopAt)
		{
			FieldInfo[] fields;
			lock (fieldCache)
			{
				if (fieldCache.TryGetValue(type, out fields))
					return fields;
			}
			var list = new List<FieldInfo>();
			for (Type t = type; t != null && t != stopAt && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false))
						continue;
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true))
						continue;
					if (IsSerializable(f.FieldType, true))
						list.Add(f);
				}
			}
			fields = list.ToArray();
			lock (fieldCache)
				fieldCache[type] = fields;
			return fields;
		}

		static bool IsSerializable(Type t, bool allowContainer)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string))
				return true;
			if (typeof(Object).IsAssignableFrom(t))
				return true;
			if (t.IsValueType && t.Assembly == typeof(Object).Assembly)
				return true;
			if (t.IsArray)
				return allowContainer && t.GetArrayRank() == 1 && IsSerializable(t.GetElementType(), false);
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return allowContainer && IsSerializable(t.GetGenericArguments()[0], false);
			return IsSerializableClass(t);
		}

		static bool IsSerializableClass(Type t)
		{
			return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !t.IsInterface && !t.IsGenericType
				&& t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t);
		}

		bool TryCopy(Type type, object value, int depth, out object copy)
		{
			copy = value;
			if (value == null)
				return true;
			if (value is Object o)
			{
				copy = Remap(o);
				return true;
			}
			if (type.IsPrimitive || type.IsEnum || type == typeof(string) || (type.IsValueType && type.Assembly == typeof(Object).Assembly))
				return true;
			if (type.IsArray)
			{
				var source = (Array)value;
				Type element = type.GetElementType();
				Array array = Array.CreateInstance(element, source.Length);
				for (int i = 0; i < source.Length; i++)
				{
					object item;
					TryCopy(element, source.GetValue(i), depth, out item);
					array.SetValue(item, i);
				}
				copy = array;
				return true;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type element = type.GetGenericArguments()[0];
				var list = (IList)Activator.CreateInstance(type);
				foreach (object x in (IList)value)
				{
					object item;
					TryCopy(element, x, depth, out item);
					list.Add(item);
				}
				copy = list;
				return true;
			}
			if (depth >= 8)
			{
				copy = null;
				return !type.IsValueType;
			}
			Type actual = value.GetType();
			object nested = actual.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(actual, true)
				: RuntimeHelpers.GetUninitializedObject(actual);
			CopySerializedFields(value, nested, typeof(object), depth + 1);
			copy = nested;
			return true;
		}
	}
}
