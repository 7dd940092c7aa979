// Stands in for Unity's Instantiate: copies a GameObject tree with its components, remapping references into the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	static class Cloner
	{
		internal static Object Clone(Object original, Transform parent, Tuple<Vector3, Quaternion> place)
		{
			GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
			if (srcGo == null)
			{
				var copy = (Object)New(original.GetType());
				CopyFields(original, copy, new Dictionary<object, object>(), original.GetType(), typeof(Object));
				copy.name = original.name + "(Clone)";
				return copy;
			}

			var map = new Dictionary<object, object>();
			GameObject root = CopyTree(srcGo, map);
			root.name = srcGo.name + "(Clone)";
			foreach (KeyValuePair<object, object> kv in new List<KeyValuePair<object, object>>(map))
				if (kv.Key is Component c && !(c is Transform))
					CopyFields(c, kv.Value, map, c.GetType(), typeof(Component));

			if (parent != null) root.transform.SetParent(parent, false);
			if (place != null)
			{
				root.transform.position = place.Item1;
				root.transform.rotation = place.Item2;
			}
			if (root.activeInHierarchy) EngineLoop.ActiveChanged(root, false);
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
		{
			var go = new GameObject(src.name, false) { tag = src.tag, layer = src.layer, activeField = src.activeField };
			map[src] = go;
			Transform st = src.transform;
			Transform t = st is RectTransform sr
				? new RectTransform { anchoredPos = sr.anchoredPos, min = sr.min, max = sr.max, piv = sr.piv, size = sr.size }
				: new Transform();
			t.localPos = st.localPos;
			t.localRot = st.localRot;
			t.localScl = st.localScl;
			go.Attach(t);
			map[st] = t;
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				var copy = (Component)New(c.GetType());
				go.Attach(copy);
				map[c] = copy;
			}
			foreach (Transform ch in st.children)
			{
				GameObject cg = CopyTree(ch.gameObject, map);
				cg.transform.parentT = t;
				t.children.Add(cg.transform);
			}
			return go;
		}

		static readonly object Skip = new object();

		internal static object New(Type type) =>
			type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(type, true)
				: System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);

		// Copies what Unity serializes: public or [SerializeField] fields of the game's classes, all state of the stand-ins.
		static void CopyFields(object from, object to, Dictionary<object, object> map, Type type, Type stop)
		{
			for (Type t = type; t != null && t != stop && t != typeof(object); t = t.BaseType)
			{
				bool stub = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly) continue;
					if (!stub && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
					object v = CopyValue(f.GetValue(from), map, stub);
					if (v != Skip) f.SetValue(to, v);
				}
			}
		}

		static object CopyValue(object v, Dictionary<object, object> map, bool stub)
		{
			// A null field stays null in the copy even when its type is a serializable class;
			// Unity's serializer puts a new default instance of that class there instead.
			if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
			if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
			Type type = v.GetType();
			if (v is Array a)
			{
				Array copy = Array.CreateInstance(type.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map, stub), i);
				return copy;
			}
			if (v is IList list && type.IsGenericType)
			{
				var copy = (IList)Activator.CreateInstance(type);
				foreach (object e in list) copy.Add(CopyValue(e, map, stub));
				return copy;
			}
			bool stubType = type.Assembly == typeof(Object).Assembly;
			if (stubType && type.IsValueType) return v;
			if (!stub && !stubType && (v is Delegate || !type.IsDefined(typeof(SerializableAttribute), false) || type.Namespace != null && type.Namespace.StartsWith("System"))) return Skip;
			if (v is IDictionary dict)
			{
				var copy = (IDictionary)Activator.CreateInstance(type);
				foreach (DictionaryEntry e in dict) copy[e.Key] = CopyValue(e.Value, map, stub);
				return copy;
			}
			// A listener on a component of the copied tree calls the copy, as Unity's inspector-wired listeners do.
			if (v is Delegate d && d.Target is Object target && map.TryGetValue(target, out object mapped) && d.GetInvocationList().Length == 1)
				return Delegate.CreateDelegate(type, mapped, d.Method);
			// Listeners added with AddListener also carry over to the copy here, shared unchanged
			// when they are multicast or aim outside the copied tree; Unity copies only listeners
			// saved in the inspector, never ones added at run time.
			if (v is Delegate || type.Namespace != null && type.Namespace.StartsWith("System")) return v;
			object c = type.IsValueType ? v : New(type);
			CopyFields(v, c, map, type, typeof(object));
			return c;
		}
	}
}
