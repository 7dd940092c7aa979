// Stands in for Unity's GameObject: a named, tagged, activatable holder of components in a scene.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> components = new List<Component>();
		[NonSerialized] internal bool keepOnLoad, asset;
		[NonSerialized] internal bool activeField = true;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { Attach(new Transform()); }
		internal GameObject(string name, bool asset)
		{
			this.name = name;
			this.asset = asset;
			if (!asset) EngineLoop.objects.Add(this);
		}

		public Transform transform => (Transform)components[0];
		public GameObject gameObject => this;
		public bool activeSelf => activeField;
		public bool activeInHierarchy
		{
			get
			{
				if (!activeField || asset || destroyed) return false;
				Transform p = components.Count > 0 ? transform.parentT : null;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (activeField == value) return;
			bool was = activeInHierarchy;
			activeField = value;
			EngineLoop.ActiveChanged(this, was);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			if (type == typeof(RectTransform)) return ToRectTransform();
			// Only the first type that a RequireComponent names is added here; Unity adds every
			// type the attribute names, up to three.
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (c is MonoBehaviour mb && activeInHierarchy) EngineLoop.Awaken(mb);
			return c;
		}

		internal void Attach(Component c)
		{
			c.go = this;
			components.Add(c);
			if (c is MonoBehaviour mb && !asset)
			{
				EngineLoop.behaviours.Add(mb);
				EngineLoop.pendingStart.Add(mb);
			}
		}

		RectTransform ToRectTransform()
		{
			if (transform is RectTransform r) return r;
			Transform old = transform;
			var rt = new RectTransform { go = this, localRot = old.localRot, localScl = old.localScl, parentT = old.parentT };
			rt.localPosition = old.localPos;
			if (old.parentT != null) old.parentT.children[old.parentT.children.IndexOf(old)] = rt;
			foreach (Transform ch in old.children) { ch.parentT = rt; rt.children.Add(ch); }
			components[0] = rt;
			old.destroyed = true;
			return rt;
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
		public T GetComponentInChildren<T>(bool includeInactive)
		{
			foreach (T c in InTree<T>(includeInactive)) return c;
			return default(T);
		}
		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive) => new List<T>(InTree<T>(includeInactive)).ToArray();

		IEnumerable<T> InTree<T>(bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) yield break;
			foreach (Component c in components.ToArray()) if (c is T t) yield return t;
			foreach (Transform ch in transform.children.ToArray())
				foreach (T t in ch.gameObject.InTree<T>(includeInactive)) yield return t;
		}

		// Calls the named method, with the value or without arguments, on every script of this object.
		public void SendMessage(string methodName, object value)
		{
			bool received = false;
			// Scripts are called here even when this object is inactive; Unity sends no message to
			// an inactive object.
			foreach (Component c in components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
				if (EngineLoop.Has(mb, methodName, 1)) { received = true; EngineLoop.Call(mb, methodName, true, value); }
				else if (EngineLoop.Has(mb, methodName, 0)) { received = true; EngineLoop.Call(mb, methodName, true); }
			}
			if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			string[] parts = name.Split('/');
			foreach (GameObject go in EngineLoop.objects.ToArray())
			{
				if (!go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
				Transform t = go.transform;
				int i = parts.Length - 2;
				for (; i >= 0 && parts[i].Length > 0; i--)
				{
					t = t.parentT;
					if (t == null || t.name != parts[i]) break;
				}
				if (i < 0 || (parts[i].Length == 0 && i == 0 && t.parentT == null)) return go;
			}
			return null;
		}
	}
}
