// Stand-in for the engine's Object: the base of every engine object. It keeps a name, compares equal to null
// once destroyed, and offers Instantiate (a deep copy of the object tree with its components' serialized
// fields), Destroy (at the end of the frame), DontDestroyOnLoad and FindObject(s)OfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		static int s_NextId;

		[NonSerialized] internal int m_InstanceID = ++s_NextId;
		[NonSerialized] internal bool m_Destroyed;
		string m_Name = "";

		public string name
		{
			get { return this is Component c && c.m_GameObject != null ? c.m_GameObject.m_Name : m_Name; }
			set { if (this is Component c && c.m_GameObject != null) c.m_GameObject.m_Name = value; else m_Name = value; }
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		public override bool Equals(object other)
		{
			return other is Object o ? this == o : other == null && m_Destroyed;
		}

		public override int GetHashCode()
		{
			return m_InstanceID;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.m_Destroyed, bNull = (object)b == null || b.m_Destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return o != null;
		}

		public static Object Instantiate(Object original)
		{
			if (original == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
			{
				Object copy = (Object)original.MemberwiseClone();
				CopyFields(original, copy, new Dictionary<Object, Object>(), 0);
				copy.m_InstanceID = ++s_NextId;
				copy.m_Name = original.m_Name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			GameObject root = source.CopyTree(map);
			foreach (var pair in map)
				if (pair.Key is Component)
					CopyFields(pair.Key, pair.Value, map, 0);
			root.m_Name = source.m_Name + "(Clone)";
			if (root.activeInHierarchy)
				World.Activate(root, true);
			return original is Component ? map[original] : root;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Instantiate(original);
			Transform t = copy is GameObject go ? go.transform : ((Component)copy).transform;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}

		// Copies the fields the engine serializes: its own state, and public or [SerializeField] fields of
		// serializable types; references into the copied tree point at their copies.
		static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
		{
			for (Type t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false))
						continue;
					if (t.Assembly != typeof(Object).Assembly && !((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType)))
						continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map, depth));
				}
		}

		static bool Serializable(Type t)
		{
			if (t.IsArray)
				return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return Serializable(t.GetGenericArguments()[0]);
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
				|| t.Assembly == typeof(Object).Assembly && t.IsValueType
				|| t.IsDefined(typeof(SerializableAttribute), false) && !t.IsGenericType && !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly;
		}

		static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
		{
			switch (value)
			{
				// A null field stays null in the copy, whereas Unity's serializer gives a null
				// field of a serializable plain class a new default instance.
				case null:
				case string _:
					return value;
				case Object o:
					return map.TryGetValue(o, out Object copy) ? copy : o;
				case Array a when a.GetType().GetElementType().IsValueType:
					return a.Clone();
				case Array a:
					Array array = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++)
						array.SetValue(CopyValue(a.GetValue(i), map, depth), i);
					return array;
				case IList list when value.GetType().IsGenericType:
					IList newList = (IList)Activator.CreateInstance(value.GetType());
					foreach (object item in list)
						newList.Add(CopyValue(item, map, depth));
					return newList;
			}
			if (value.GetType().IsValueType)
				return value;
			if (depth >= 7)
				return null;
			object plain = RuntimeHelpers.GetUninitializedObject(value.GetType());
			CopyFields(value, plain, map, depth + 1);
			return plain;
		}

		public static void Destroy(Object obj)
		{
			if (obj != null)
				World.s_ToDestroy.Add(obj);
		}

		public static void DestroyImmediate(Object obj)
		{
			World.DestroyNow(obj);
		}

		public static void DestroyObject(Object obj)
		{
			Destroy(obj);
		}

		/// <summary>
		/// Marks the root of the object's tree to survive loading even when target is a child;
		/// Unity does this only for root objects and warns otherwise.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null)
				go.transform.root.gameObject.m_KeepOnLoad = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			return FindObjectsOfType(type).FirstOrDefault();
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			var active = World.s_Objects.Where(go => go.activeInHierarchy).ToList();
			return active.Cast<Object>().Concat(active.SelectMany(go => go.m_Components)).Where(type.IsInstanceOfType).ToArray();
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
		}
	}
}
