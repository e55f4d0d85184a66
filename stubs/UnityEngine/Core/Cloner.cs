// Stand-in for the game engine's Instantiate: clones a hierarchy by copying serialized fields, with references remapped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	/// <summary>
	/// Each component of the clone is created anew (field initialisers run), then only serialized fields
	/// are copied: public or [SerializeField], not [NonSerialized], static or readonly. [Serializable]
	/// class instances, arrays and List&lt;T&gt; are copied deeply; references to objects inside the cloned
	/// hierarchy point at their clones, others are kept; strings and primitives are copied as values,
	/// delegates too, except that one on a method of an object inside the clone is bound to that clone.
	/// Fields of other types are not serialized, so the clone keeps its own initial value.
	/// </summary>
	internal static class Cloner
	{
		const int MaxDepth = 10;
		static readonly object Skip = new object();
		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

		/// <summary>The scripts clone GameObjects and components (their whole object).</summary>
		internal static Object Clone(Object original, Transform parent, bool hasPose, Vector3 position, Quaternion rotation)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject srcGo = original as GameObject ?? ((Component)original).go;
			Transform src = srcGo.transform;
			List<Component> created = new List<Component>();
			GameObject root = CloneTree(src, null, map, created);
			root.name = srcGo.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map, 0);

			Transform t = root.transform;
			if (hasPose)
			{
				t.SetParent(parent, false, false);
				t.position = position;
				t.rotation = rotation;
			}
			else if (parent != null) t.SetParent(parent, false, false); // keeps the original's local pose
			else
			{
				t.localPosition = src.position;
				t.localRotation = src.rotation;
				t.localScale = src.lossyScale;
			}
			foreach (Component c in created) EngineHost.Added(c, false);
			EngineHost.RefreshTree(root); // wakes the clone (Awake, OnEnable) if it is active in hierarchy
			return map[original];
		}

		/// <summary>New objects and fresh components for the tree under src; nothing is woken yet.</summary>
		static GameObject CloneTree(Transform src, Transform parent, Dictionary<Object, Object> map, List<Component> created)
		{
			GameObject s = src.go;
			GameObject go = new GameObject(s.name);
			go.tag = s.tag;
			go.layer = s.layer;
			go.m_Active = s.m_Active;
			Transform t = go.transform;
			if (src.GetType() != typeof(Transform)) t = t.ReplaceWith(src.GetType());
			t.CopyPose(src);
			if (parent != null)
			{
				t.parentT = parent;
				parent.children.Add(t);
			}
			map[s] = go;
			map[src] = t;
			foreach (Component c in s.components)
			{
				if (c is Transform) continue;
				Component n = EngineHost.NewComponent(go, c.GetType());
				go.components.Add(n);
				created.Add(n);
				Behaviour b = c as Behaviour;
				if (b != null) ((Behaviour)n).m_Enabled = b.m_Enabled;
				map[c] = n;
			}
			foreach (Transform child in src.children) CloneTree(child, t, map, created);
			return go;
		}

		static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
		{
			foreach (FieldInfo f in SerializedFields(from.GetType()))
			{
				object v = CloneValue(f.GetValue(from), map, depth);
				if (v != Skip) f.SetValue(to, v);
			}
		}

		static object CloneValue(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null) return null;
			Object o = v as Object;
			if (o != null)
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string) return v;
			Delegate d = v as Delegate;
			if (d != null) return RemapDelegate(d, map);
			if (depth >= MaxDepth) return Skip;
			if (t.IsArray)
			{
				Array a = (Array)v;
				Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
				{
					object e = CloneValue(a.GetValue(i), map, depth + 1);
					if (e != Skip) copy.SetValue(e, i);
				}
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(t);
				Type elem = t.GetGenericArguments()[0];
				foreach (object item in (IList)v)
				{
					object e = CloneValue(item, map, depth + 1);
					copy.Add(e != Skip ? e : (elem.IsValueType ? Activator.CreateInstance(elem) : null));
				}
				return copy;
			}
			if (t.IsDefined(typeof(SerializableAttribute), false) && (t.Namespace == null || !t.Namespace.StartsWith("System")))
			{
				object copy = t.IsValueType ? RuntimeHelpers.GetObjectValue(v) : New(t);
				CopyFields(v, copy, map, depth + 1);
				return copy;
			}
			return t.IsValueType ? v : Skip;
		}

		/// <summary>A delegate on a method of an object inside the clone calls the clone's object
		/// (like a wired listener); other delegates (lambdas, outside objects) are kept.</summary>
		static Delegate RemapDelegate(Delegate d, Dictionary<Object, Object> map)
		{
			Delegate result = null;
			foreach (Delegate part in d.GetInvocationList())
			{
				Object target = part.Target as Object;
				Object mapped = null;
				if (target != null && map.TryGetValue(target, out mapped))
					result = Delegate.Combine(result, Delegate.CreateDelegate(part.GetType(), mapped, part.Method));
				else
					result = Delegate.Combine(result, part);
			}
			return result;
		}

		static object New(Type t)
		{
			ConstructorInfo ctor = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			return ctor != null ? ctor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(t);
		}

		/// <summary>Public or [SerializeField] instance fields, not [NonSerialized] or readonly, of the type
		/// and its base classes (the engine's own base classes have none).</summary>
		static FieldInfo[] SerializedFields(Type type)
		{
			FieldInfo[] fields;
			if (fieldCache.TryGetValue(type, out fields)) return fields;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly) list.Add(f);
			return fieldCache[type] = list.ToArray();
		}
	}
}
