// Stands in for GoKit (Go, Tween, TweenConfig, TweenFlow, GoSpline, EaseType, scaleFrom): small working tweens advanced each frame by a hidden component.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public enum EaseType { Linear, SineIn, BounceOut, ElasticOut }

public static class Go
{
	internal static readonly List<Tween> tweens = new List<Tween>();
	static GoKitRunner runner;

	public static Tween to(object target, float duration, TweenConfig config)
	{
		var tween = new Tween(target, duration, config);
		addTween(tween);
		return tween;
	}

	public static void addTween(Tween tween)
	{
		if (runner == null)
		{
			tweens.Clear();
			var go = new GameObject("(GoKit)");
			UnityEngine.Object.DontDestroyOnLoad(go);
			runner = go.AddComponent<GoKitRunner>();
		}
		tweens.Add(tween);
	}

	public static void killAllTweensWithTarget(object target)
	{
		tweens.RemoveAll(t => t.target == target);
	}
}

class GoKitRunner : MonoBehaviour
{
	void Update()
	{
		foreach (var t in Go.tweens.ToArray())
		{
			if (!Go.tweens.Contains(t)) continue;
			if (t.target is UnityEngine.Object o && o == null) { Go.tweens.Remove(t); continue; }
			if (t.Step(Time.deltaTime))
			{
				Go.tweens.Remove(t);
				if (t.onComplete != null) t.onComplete(t);
			}
		}
	}

	void OnDestroy() { Go.tweens.Clear(); }
}

public class Tween
{
	public object target;
	public EaseType easeType;
	internal Action<Tween> onComplete;
	readonly float duration;
	readonly TweenConfig config;
	float elapsed;
	bool started;

	public Tween(object target, float duration, TweenConfig config)
	{
		this.target = target;
		this.duration = duration;
		this.config = config;
		easeType = config.easeType;
	}

	public Tween setOnCompleteHandler(Action<Tween> onComplete) { this.onComplete = onComplete; return this; }

	// Moves the tween on by dt; true once it has reached its end.
	internal bool Step(float dt)
	{
		elapsed += dt;
		if (elapsed < config.delay) return false;
		if (!started)
		{
			started = true;
			foreach (var p in config.properties) p.Prepare(target, config.isFrom);
		}
		float t = duration > 0 ? Math.Min((elapsed - config.delay) / duration, 1f) : 1f;
		float k = Ease(easeType, t);
		foreach (var p in config.properties) p.Apply(target, k);
		return t >= 1f;
	}

	static float Ease(EaseType ease, float t)
	{
		switch (ease)
		{
			case EaseType.SineIn: return 1f - (float)Math.Cos(t * Math.PI / 2);
			case EaseType.ElasticOut: return t <= 0f || t >= 1f ? t : (float)(Math.Pow(2, -10 * t) * Math.Sin((t - 0.075) * (2 * Math.PI) / 0.3) + 1);
			case EaseType.BounceOut:
				if (t < 1 / 2.75f) return 7.5625f * t * t;
				if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + .75f; }
				if (t < 2.5 / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + .9375f; }
				t -= 2.625f / 2.75f; return 7.5625f * t * t + .984375f;
			default: return t;
		}
	}
}

public class TweenConfig
{
	internal readonly List<TweenProperty> properties = new List<TweenProperty>();
	internal float delay;
	internal bool isFrom;
	internal EaseType easeType;

	public TweenConfig vector2Prop(string propertyName, Vector2 endValue, bool isRelative = false)
	{
		properties.Add(new VectorProperty(propertyName, (Vector3)endValue, isRelative));
		return this;
	}

	/// <summary>
	/// isRelative is ignored here. In GoKit, isRelative places the path relative to the target's
	/// starting position.
	/// </summary>
	public TweenConfig positionPath(GoSpline path, bool isRelative = false)
	{
		properties.Add(new PathProperty(path));
		return this;
	}

	internal TweenConfig scale(Vector3 endValue)
	{
		properties.Add(new VectorProperty("localScale", endValue, false));
		return this;
	}

	public TweenConfig setDelay(float seconds) { delay = seconds; return this; }
	public TweenConfig setIsFrom() { isFrom = true; return this; }
	public TweenConfig setEaseType(EaseType easeType) { this.easeType = easeType; return this; }
}

abstract class TweenProperty
{
	public abstract void Prepare(object target, bool isFrom);
	public abstract void Apply(object target, float k);
}

// A Vector2 or Vector3 property or field of the target, found by name.
class VectorProperty : TweenProperty
{
	readonly string name;
	readonly Vector3 value;
	readonly bool isRelative;
	Vector3 from, to;
	PropertyInfo property;
	FieldInfo field;

	public VectorProperty(string name, Vector3 value, bool isRelative) { this.name = name; this.value = value; this.isRelative = isRelative; }

	public override void Prepare(object target, bool isFrom)
	{
		const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance;
		property = target.GetType().GetProperty(name, flags);
		if (property == null) field = target.GetType().GetField(name, flags);
		Vector3 current = Get(target);
		Vector3 other = isRelative ? current + value : value;
		from = isFrom ? other : current;
		to = isFrom ? current : other;
	}

	public override void Apply(object target, float k)
	{
		Vector3 v = from + (to - from) * k;
		Type type = property != null ? property.PropertyType : field.FieldType;
		object boxed = type == typeof(Vector2) ? (object)(Vector2)v : v;
		if (property != null) property.SetValue(target, boxed); else field.SetValue(target, boxed);
	}

	Vector3 Get(object target)
	{
		object v = property != null ? property.GetValue(target) : field.GetValue(target);
		return v is Vector2 v2 ? (Vector3)v2 : (Vector3)v;
	}
}

class PathProperty : TweenProperty
{
	readonly GoSpline path;
	public PathProperty(GoSpline path) { this.path = path; }
	public override void Prepare(object target, bool isFrom) { }
	public override void Apply(object target, float k) { ((Transform)target).position = path.getPointOnPath(k); }
}

public class GoSpline
{
	readonly Vector3[] nodes;

	public GoSpline(Vector3[] nodes) { this.nodes = nodes; }

	// The point a fraction t along the nodes, each stretch between two nodes taking an equal share.
	internal Vector3 getPointOnPath(float t)
	{
		if (nodes.Length == 1) return nodes[0];
		float f = Math.Max(0f, Math.Min(t, 1f)) * (nodes.Length - 1);
		int i = Math.Min((int)f, nodes.Length - 2);
		return nodes[i] + (nodes[i + 1] - nodes[i]) * (f - i);
	}
}

/// <summary>
/// Empty here. GoKit's TweenFlow runs a set of tweens at set start times.
/// </summary>
public class TweenFlow
{
}

public static class GoKitTweenExtensions
{
	public static Tween scaleFrom(this Transform self, float duration, Vector3 endValue)
	{
		return Go.to(self, duration, new TweenConfig().scale(endValue).setIsFrom());
	}
}
