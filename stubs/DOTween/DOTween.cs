// Stands in for DOTween (DG.Tweening): small working tweens advanced each frame by a hidden component.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	/// <summary>
	/// Only four of DOTween's many eases exist here.
	/// </summary>
	public enum Ease { Linear, InBack, OutBack, OutExpo }

	public delegate void TweenCallback();

	public class Tweener
	{
		internal object target;
		internal float duration, elapsed;
		/// <summary>
		/// Linear by default here, whereas DOTween defaults to OutQuad unless its settings change
		/// it.
		/// </summary>
		internal Ease ease = Ease.Linear;
		internal TweenCallback onComplete;
		internal Action start;
		internal Action<float> apply;
		bool started;

		public Tweener SetEase(Ease ease) { this.ease = ease; return this; }
		public Tweener OnComplete(TweenCallback action) { onComplete = action; return this; }

		// Moves the tween on by dt; true once it has reached its end.
		internal bool Step(float dt)
		{
			if (!started) { started = true; start(); }
			elapsed += dt;
			float t = duration > 0 ? Math.Min(elapsed / duration, 1f) : 1f;
			apply(Evaluate(ease, t));
			return t >= 1f;
		}

		internal void Finish()
		{
			elapsed = duration;
			Step(0f);
			if (onComplete != null) onComplete();
		}

		static float Evaluate(Ease ease, float t)
		{
			const float s = 1.70158f;
			switch (ease)
			{
				case Ease.InBack: return t * t * ((s + 1) * t - s);
				case Ease.OutBack: t -= 1; return t * t * ((s + 1) * t + s) + 1;
				case Ease.OutExpo: return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
				default: return t;
			}
		}
	}

	public static class DOTween
	{
		internal static readonly List<Tweener> tweens = new List<Tweener>();
		static DOTweenComponent runner;

		public static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration)
		{
			float from = 0f;
			return Add(new Tweener { duration = duration, start = () => from = getter(), apply = k => setter(from + (endValue - from) * k) });
		}

		public static void KillAll(bool complete = false)
		{
			var all = tweens.ToArray();
			tweens.Clear();
			if (complete) foreach (var t in all) t.Finish();
		}

		internal static Tweener Add(Tweener tween)
		{
			if (runner == null)
			{
				tweens.Clear();
				var go = new GameObject("[DOTween]");
				UnityEngine.Object.DontDestroyOnLoad(go);
				runner = go.AddComponent<DOTweenComponent>();
			}
			tweens.Add(tween);
			return tween;
		}
	}

	class DOTweenComponent : MonoBehaviour
	{
		void Update()
		{
			foreach (var t in DOTween.tweens.ToArray())
			{
				if (!DOTween.tweens.Contains(t)) continue;
				if (t.target is UnityEngine.Object o && o == null) { DOTween.tweens.Remove(t); continue; }
				if (t.Step(Time.deltaTime))
				{
					DOTween.tweens.Remove(t);
					if (t.onComplete != null) t.onComplete();
				}
			}
		}

		void OnDestroy() { DOTween.tweens.Clear(); }
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
		{
			Vector3 from = Vector3.zero;
			return DOTween.Add(new Tweener { target = target, duration = duration, start = () => from = target.localPosition,
				apply = k => target.localPosition = from + (endValue - from) * k });
		}

		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
		{
			float from = 0f;
			return DOTween.Add(new Tweener { target = target, duration = duration, start = () => from = target.localPosition.y,
				apply = k => { Vector3 p = target.localPosition; p.y = from + (endValue - from) * k; target.localPosition = p; } });
		}

		public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
		{
			Quaternion from = Quaternion.identity, to = Quaternion.Euler(endValue);
			return DOTween.Add(new Tweener { target = target, duration = duration, start = () => from = target.localRotation,
				apply = k => target.localRotation = Quaternion.Slerp(from, to, k) });
		}

		public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration)
		{
			Vector2 from = Vector2.zero;
			return DOTween.Add(new Tweener { target = target, duration = duration, start = () => from = target.anchoredPosition,
				apply = k => target.anchoredPosition = from + (endValue - from) * k });
		}

		public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
		{
			float from = 0f;
			return DOTween.Add(new Tweener { target = target, duration = duration, start = () => from = target.alpha,
				apply = k => target.alpha = from + (endValue - from) * k });
		}
	}
}
