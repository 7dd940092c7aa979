// Stands in for Unity's Component, Behaviour and MonoBehaviour (coroutines, Invoke, lifecycle state).
using System;
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		[NonSerialized] internal GameObject go;
		/// <summary>
		/// Still returns the object after this component is destroyed, because go is never cleared.
		/// Unity throws MissingReferenceException instead.
		/// </summary>
		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public override string name { get { return go != null ? go.name : base.name; } set { if (go != null) go.name = value; else base.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public T GetComponent<T>() => go.GetComponent<T>();
		public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
		public T GetComponentInChildren<T>(bool includeInactive) => go.GetComponentInChildren<T>(includeInactive);
		public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive) => go.GetComponentsInChildren<T>(includeInactive);
	}

	public class Behaviour : Component
	{
		bool enabledField = true;
		public bool enabled
		{
			get { return enabledField; }
			set
			{
				if (enabledField == value) return;
				enabledField = value;
				if (this is MonoBehaviour mb && go != null) EngineLoop.EnabledChanged(mb);
			}
		}
		public bool isActiveAndEnabled => enabledField && go != null && go.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started, enableCalled;
		public bool useGUILayout { get; set; } = true;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			return Coroutine.Start(this, routine);
		}
		public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)EngineLoop.Call(this, methodName, false));
		public void StopAllCoroutines() { EngineLoop.StopCoroutines(this); }
	}
}
