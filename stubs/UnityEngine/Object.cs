// Stand-in for the Unity engine (not Unity's code): the base of every engine object, its life and its copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }

	public class Object
	{
		static int nextId;
		readonly int id = ++nextId;
		string objectName = "";
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }
		public int GetInstanceID() { return id; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static implicit operator bool(Object o) { return !IsNull(o); }
		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && destroyed; }
		public override int GetHashCode() { return id; }

		public static void Destroy(Object o) { Destroy(o, 0f); }
		public static void Destroy(Object o, float t) { if (!IsNull(o)) EngineHost.ScheduleDestroy(o, Time.time + t); }
		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o as GameObject ?? (o is Component ? ((Component)o).gameObject : null);
			if (go != null) go.transform.root.gameObject.keep = true;
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type t) { return FindObjectsOfType(t).FirstOrDefault(); }
		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
		public static Object[] FindObjectsOfType(Type t)
		{
			var found = new List<Object>();
			foreach (GameObject go in GameObject.live.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				if (t.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.components)
					if (t.IsInstanceOfType(c) && !c.destroyed) found.Add(c);
			}
			// As in Unity, the array is of the type asked for, so "as AudioSource[]" works.
			if (!typeof(Object).IsAssignableFrom(t)) return found.ToArray();
			Object[] typed = (Object[])Array.CreateInstance(t, found.Count);
			found.CopyTo(typed);
			return typed;
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Instantiate(original);
			Transform t = copy is GameObject ? ((GameObject)copy).transform : ((Component)copy).transform;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}

		/// <summary>Copies a whole hierarchy: names the copy "Name(Clone)", copies the serialized fields and points
		/// references inside the copied hierarchy at the copies; then wakes the copy.</summary>
		public static Object Instantiate(Object original)
		{
			// A null original reaches original.GetType() below and throws NullReferenceException
			// in this stub, whereas Unity throws ArgumentException.
			if (!(original is GameObject) && !(original is Component))
			{
				Object plain = (Object)Activator.CreateInstance(original.GetType(), true);
				CopyFields(original, plain, new Dictionary<object, object>());
				plain.name = original.name + "(Clone)";
				return plain;
			}
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>();
			EngineHost.building++;
			GameObject copy;
			try
			{
				copy = CloneHierarchy(src, null, map);
				foreach (var pair in map.ToArray())
					if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
				copy.name = src.name + "(Clone)";
			}
			finally { EngineHost.building--; }
			EngineHost.Wake(copy);
			return original is GameObject ? copy : (Object)map[original];
		}

		static GameObject CloneHierarchy(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(src.name, src.transform is RectTransform);
			map[src] = go;
			map[src.transform] = go.transform;
			go.tag = src.tag;
			go.layer = src.layer;
			go.activeSelfFlag = src.activeSelf;
			go.transform.CopyLocal(src.transform);
			if (parent != null) go.transform.SetParentRaw(parent);
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(cc);
				map[c] = cc;
			}
			foreach (Transform child in src.transform.children.ToArray())
				CloneHierarchy(child.gameObject, go.transform, map);
			return go;
		}

		internal static bool IsEngineType(Type t) { return t.Assembly == typeof(Object).Assembly; }

		static bool IsSerialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), false);
		}

		/// <summary>As the scene loader does, gives the serialized strings of a game script that the scene
		/// leaves unset the value "".</summary>
		internal static void EmptyStrings(GameObject go)
		{
			foreach (Component c in go.components)
				for (Type t = c.GetType(); !IsEngineType(t); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.FieldType == typeof(string) && IsSerialized(f) && f.GetValue(c) == null) f.SetValue(c, "");
		}

		/// <summary>Copies fields from one object to another: all of an engine type's own state, the serialized
		/// fields of a game script.</summary>
		internal static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(Object) && t != typeof(Component)
				&& t != typeof(Transform) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(EngineLinkAttribute), false)) continue;
					if (!(IsEngineType(t) ? !f.IsStatic : IsSerialized(f))) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
			}
		}

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			object mapped;
			if (map.TryGetValue(v, out mapped)) return mapped;
			Type t = v.GetType();
			if (v is Object || t.IsPrimitive || t.IsEnum || v is string) return v;
			if (v is Delegate) return RemapDelegate((Delegate)v, map);
			if (t.IsArray)
			{
				Array a = (Array)v, b = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) b.SetValue(CopyValue(a.GetValue(i), map), i);
				return b;
			}
			if (v is IList && t.IsGenericType)
			{
				IList b = (IList)Activator.CreateInstance(t);
				foreach (object o in (IList)v) b.Add(CopyValue(o, map));
				return b;
			}
			if (t.IsDefined(typeof(SerializableAttribute), false) || IsEngineType(t))
			{
				object c = t.IsValueType ? v : Activator.CreateInstance(t, true);
				if (!t.IsValueType) CopyFields(v, c, map);
				return c;
			}
			return v;
		}

		static Delegate RemapDelegate(Delegate d, Dictionary<object, object> map)
		{
			Delegate result = null;
			foreach (Delegate one in d.GetInvocationList())
			{
				object target;
				Delegate n = one.Target != null && map.TryGetValue(one.Target, out target)
					? Delegate.CreateDelegate(one.GetType(), target, one.Method) : one;
				result = Delegate.Combine(result, n);
			}
			return result;
		}
	}

	/// <summary>Marks the engine's own links (owner, hierarchy) that a copy must not take over.</summary>
	[AttributeUsage(AttributeTargets.Field)]
	internal class EngineLinkAttribute : Attribute { }
}
