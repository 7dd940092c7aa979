// Stands in for Unity's player loop: the frame driver the host calls (EngineLoop), Time, coroutines, messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		readonly IEnumerator routine;
		internal bool done;
		int mode, frame; // mode 0: next frame, 1: seconds, 2: end of frame, 3: nested coroutine
		float due;
		readonly List<Coroutine> waiters = new List<Coroutine>();

		Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }

		// Registers the routine and runs it up to its first yield.
		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine(owner, routine);
			EngineLoop.coroutines.Add(c);
			c.Advance();
			return c;
		}

		internal bool Ready(bool endOfFrame)
		{
			if (endOfFrame) return mode == 2 && Time.frameCount >= frame;
			return (mode == 0 && Time.frameCount > frame) || (mode == 1 && Time.frameCount > frame && Time.time >= due);
		}

		internal void Advance()
		{
			while (!done)
			{
				bool more;
				try { more = routine.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); more = false; }
				if (done) return;
				if (!more) { Finish(); return; }
				object y = routine.Current;
				if (y is IEnumerator nested) y = Start(owner, nested);
				if (y is Coroutine child)
				{
					if (child.done) continue;
					mode = 3;
					child.waiters.Add(this);
					return;
				}
				frame = Time.frameCount;
				if (y is WaitForSeconds w) { mode = 1; due = Time.time + w.seconds; }
				else if (y is WaitForEndOfFrame) { mode = 2; if (!EngineLoop.inFrame || EngineLoop.inEndOfFrame) frame++; }
				else mode = 0;
				return;
			}
		}

		void Finish()
		{
			done = true;
			foreach (Coroutine w in waiters) if (!w.done && !w.owner.destroyed) w.Advance();
		}
	}

	public static class EngineLoop
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> pendingDestroy = new List<Object>();
		internal static bool inFrame, inEndOfFrame;
		internal static string pendingScene;

		/// <summary>Advances one frame by deltaTime seconds (scaled by Time.timeScale).</summary>
		public static void Step(float deltaTime)
		{
			inFrame = true;
			// Not capped here. Unity clamps deltaTime to Time.maximumDeltaTime.
			Time.deltaTime = deltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.frameCount++;
			RunStarts();
			// FixedUpdate is never sent here. Unity also calls it at a fixed timestep, zero or
			// more times per frame.
			SendToStarted("Update");
			RunCoroutines(false);
			SendToStarted("LateUpdate");
			// Sent once per frame here. Unity calls OnGUI once per GUI event, which means at least
			// a layout and a repaint call each frame.
			SendToStarted("OnGUI");
			inEndOfFrame = true;
			RunCoroutines(true);
			inEndOfFrame = false;
			// Queued destroys run only after OnGUI and end-of-frame coroutines here. Unity
			// completes them after the Update loop, before rendering, and so before
			// WaitForEndOfFrame resumes.
			FlushDestroys();
			if (pendingScene != null)
			{
				string scene = pendingScene;
				pendingScene = null;
				SceneManagement.SceneManager.LoadNow(scene);
			}
			Input.EndFrame();
			inFrame = false;
		}

		/// <summary>Runs frames of deltaTime until the given seconds of unscaled time have passed.</summary>
		public static void Run(float seconds, float deltaTime = 1f / 30f)
		{
			for (float t = 0f; t < seconds - 1e-6f; t += deltaTime) Step(deltaTime);
		}

		/// <summary>Destroys every object at once (kept ones too) without messages, clears timers and coroutines, resets Time and Input.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			objects.Clear(); behaviours.Clear(); pendingStart.Clear(); coroutines.Clear(); pendingDestroy.Clear();
			pendingScene = null;
			inFrame = inEndOfFrame = false;
			Time.deltaTime = Time.time = 0f;
			Time.frameCount = 0;
			Time.timeScale = 1f;
			Input.Clear();
			GUILayout.pressed = null;
			Resources.cache.Clear();
			Application.openedUrls.Clear();
			Application.quitRequested = false;
			SceneManagement.SceneManager.Clear();
		}

		static void RunStarts()
		{
			for (int i = 0; i < pendingStart.Count;)
			{
				MonoBehaviour mb = pendingStart[i];
				if (mb.destroyed) { pendingStart.RemoveAt(i); continue; }
				if (mb.awoken && mb.isActiveAndEnabled)
				{
					pendingStart.RemoveAt(i);
					mb.started = true;
					Send(mb, "Start");
					continue;
				}
				i++;
			}
		}

		static void SendToStarted(string message)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (mb.started && !mb.destroyed && mb.isActiveAndEnabled) Send(mb, message);
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done) continue;
				if (c.owner.destroyed) c.done = true;
				else if (c.Ready(endOfFrame)) c.Advance();
			}
			coroutines.RemoveAll(c => c.done);
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine c in coroutines) if (c.owner == (object)owner) c.done = true;
		}

		// ---- messages: found by name, public or private, up the class chain; exceptions are logged as Unity does ----
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		static MethodInfo Find(Type type, string name, int args)
		{
			if (methods.TryGetValue((type, name, args), out MethodInfo m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length == args) { m = mi; break; }
			methods[(type, name, args)] = m;
			return m;
		}

		internal static void Send(MonoBehaviour mb, string message) { Call(mb, message, true); }

		internal static object Call(MonoBehaviour mb, string method, bool quiet, params object[] args)
		{
			MethodInfo m = Find(mb.GetType(), method, args.Length);
			if (m == null)
			{
				if (!quiet) Debug.LogError("No method '" + method + "' on " + mb.GetType().Name);
				return null;
			}
			try { return m.Invoke(mb, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
		}

		internal static bool Has(MonoBehaviour mb, string method, int args) => Find(mb.GetType(), method, args) != null;

		// ---- lifecycle ----
		internal static void Awaken(MonoBehaviour mb)
		{
			if (!mb.awoken)
			{
				mb.awoken = true;
				Send(mb, "Awake");
			}
			if (!mb.destroyed && mb.isActiveAndEnabled && !mb.enableCalled)
			{
				mb.enableCalled = true;
				Send(mb, "OnEnable");
			}
		}

		static void Disable(MonoBehaviour mb)
		{
			if (!mb.enableCalled) return;
			mb.enableCalled = false;
			Send(mb, "OnDisable");
		}

		internal static void EnabledChanged(MonoBehaviour mb)
		{
			if (!mb.awoken || !mb.gameObject.activeInHierarchy) return;
			if (mb.enabled) Awaken(mb); else Disable(mb);
		}

		internal static void ActiveChanged(GameObject go, bool wasActive)
		{
			bool now = go.activeInHierarchy;
			if (now && !wasActive) Activate(go);
			else if (wasActive && !now) Deactivate(go);
		}

		static void Activate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed && go.activeInHierarchy) Awaken(mb);
			foreach (Transform ch in go.transform.children.ToArray())
				if (ch.gameObject.activeInHierarchy) Activate(ch.gameObject);
		}

		static void Deactivate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed) { Disable(mb); StopCoroutines(mb); }
			foreach (Transform ch in go.transform.children.ToArray())
				if (ch.gameObject.activeSelf) Deactivate(ch.gameObject);
		}

		// ---- destruction ----
		internal static void DestroyLater(Object obj)
		{
			if (obj != null && !pendingDestroy.Contains(obj)) pendingDestroy.Add(obj);
		}

		static void FlushDestroys()
		{
			while (pendingDestroy.Count > 0)
			{
				Object o = pendingDestroy[0];
				pendingDestroy.RemoveAt(0);
				DestroyNow(o);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject go)
			{
				if (go.activeInHierarchy) Deactivate(go);
				DestroyTree(go);
				Transform p = go.transform.parentT;
				if (p != null) p.children.Remove(go.transform);
			}
			else if (obj is Transform) Debug.LogError("Destroying the transform component is not permitted.");
			else if (obj is Component c)
			{
				if (c is MonoBehaviour mb) Finish(mb);
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
			else obj.destroyed = true;
		}

		static void Finish(MonoBehaviour mb)
		{
			Disable(mb);
			StopCoroutines(mb);
			if (mb.awoken) Send(mb, "OnDestroy");
			behaviours.Remove(mb);
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (c is MonoBehaviour mb) Finish(mb);
				c.destroyed = true;
			}
			foreach (Transform ch in go.transform.children.ToArray()) DestroyTree(ch.gameObject);
			go.destroyed = true;
			objects.Remove(go);
		}

		internal static IEnumerable<Object> LiveObjects(Type type)
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) yield return go;
				foreach (Component c in go.components.ToArray())
					if (type.IsInstanceOfType(c) && !c.destroyed) yield return c;
			}
		}
	}
}
