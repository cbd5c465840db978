// Stand-in for the DOTween plug-in (DG.Tweening): tweens of the calls the project makes, run by the
// engine stand-in's player loop on scaled or unscaled time, with eases, loops and callbacks.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public enum Ease { Unset, Linear, InSine, OutQuad, InOutQuart }
	public enum LoopType { Restart, Yoyo }
	public delegate void TweenCallback();

	public class Tween
	{
		internal object target;
		internal float duration, elapsed;
		internal int loops = 1, loopsDone;
		internal LoopType loopType;
		internal Ease ease = Ease.OutQuad;
		internal bool unscaled, started, killed, inSequence;
		internal TweenCallback onComplete;
		internal Action begin;
		internal Action<float> apply;

		internal Tween() { DOTween.active.Add(this); }
		public void Kill(bool complete) { if (complete && !killed) Complete(); killed = true; }
		/// <summary>
		/// Empty here, so Play does nothing; in DOTween it resumes a paused tween.
		/// </summary>
		public void Play() { }
		// Jumps to the end: the final value is set and OnComplete is called.
		public virtual void Complete()
		{
			if (killed) return;
			if (!started) { started = true; if (begin != null) begin(); }
			if (apply != null) apply(loops > 0 && loopType == LoopType.Yoyo && loops % 2 == 0 ? 0 : 1);
			Finish();
		}
		void Finish()
		{
			killed = true;
			if (onComplete != null) onComplete();
		}
		// Advances by dt; returns the time left over once it has finished.
		internal virtual float Advance(float dt)
		{
			if (killed) return dt;
			if (!started) { started = true; if (begin != null) begin(); }
			elapsed += dt;
			while (duration <= 0 || elapsed >= duration)
			{
				float left = duration <= 0 ? elapsed : elapsed - duration;
				loopsDone++;
				if (loops >= 0 && loopsDone >= loops)
				{
					if (apply != null) apply(loopType == LoopType.Yoyo && loopsDone % 2 == 0 ? 0 : 1);
					Finish();
					return left;
				}
				elapsed = left;
				if (duration <= 0) break;
			}
			float t = DOTween.Evaluate(ease, duration <= 0 ? 1 : elapsed / duration);
			if (apply != null) apply(loopType == LoopType.Yoyo && loopsDone % 2 == 1 ? 1 - t : t);
			return 0;
		}
	}

	public class Tweener : Tween { }

	public sealed class Sequence : Tween
	{
		List<Tween> items = new List<Tween>();
		public Sequence Append(Tween t)
		{
			t.inSequence = true;
			items.Add(t);
			return this;
		}
		internal override float Advance(float dt)
		{
			if (killed) return dt;
			while (items.Count > 0 && dt > 0)
			{
				dt = items[0].Advance(dt);
				if (items[0].killed) items.RemoveAt(0);
			}
			if (items.Count == 0) { killed = true; if (onComplete != null) onComplete(); }
			return dt;
		}
		public override void Complete()
		{
			foreach (Tween t in items.ToArray()) t.Complete();
			items.Clear();
			base.Complete();
		}
	}

	public static class DOTween
	{
		internal static List<Tween> active = new List<Tween>();
		static DOTween() { EngineLoop.BeforeLateUpdate += Update; }
		static void Update()
		{
			foreach (Tween t in active.ToArray())
			{
				if (!t.inSequence && !t.killed)
				{
					UnityEngine.Object o = t.target as UnityEngine.Object;
					if (t.target is UnityEngine.Object && o == null) t.killed = true;
					else t.Advance(t.unscaled ? Time.unscaledDeltaTime : Time.deltaTime);
				}
				if (t.killed) active.Remove(t);
			}
		}
		public static Sequence Sequence() { return new Sequence(); }
		public static int Kill(object target) { return Kill(target, false); }
		public static int Kill(object target, bool complete)
		{
			int n = 0;
			foreach (Tween t in active.ToArray())
				if (!t.killed && ReferenceEquals(t.target, target)) { t.Kill(complete); n++; }
			return n;
		}
		internal static float Evaluate(Ease ease, float t)
		{
			switch (ease)
			{
				case Ease.Linear: return t;
				case Ease.InSine: return 1 - (float)Math.Cos(t * Math.PI / 2);
				case Ease.InOutQuart: return t < 0.5f ? 8 * t * t * t * t : 1 - (float)Math.Pow(-2 * t + 2, 4) / 2;
				default: return 1 - (1 - t) * (1 - t);
			}
		}
		internal static Tweener To(object target, float duration, Func<Vector3> get, Action<Vector3> set, Func<Vector3, Vector3> end)
		{
			Tweener tw = new Tweener { target = target, duration = duration };
			Vector3 from = Vector3.zero, to = Vector3.zero;
			tw.begin = () => { from = get(); to = end(from); };
			tw.apply = k => set(from + (to - from) * k);
			return tw;
		}
	}

	public static class DOVirtual
	{
		public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
		{
			Tweener t = new Tweener { duration = delay, unscaled = ignoreTimeScale, ease = Ease.Linear };
			t.onComplete = callback;
			return t;
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
		public static T SetLoops<T>(this T t, int loops, LoopType type) where T : Tween { t.loops = loops; t.loopType = type; return t; }
		public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOMove(this Transform t, Vector3 end, float duration)
		{
			return DOTween.To(t, duration, () => t.position, v => t.position = v, from => end);
		}
		/// <summary>
		/// The snapping argument is ignored here; in DOTween, true rounds the tweened value to
		/// whole numbers.
		/// </summary>
		public static Tweener DOLocalMoveX(this Transform t, float end, float duration, bool snapping = false)
		{
			return DOTween.To(t, duration, () => t.localPosition, v => t.localPosition = v, from => new Vector3(end, from.y, from.z));
		}
		public static Tweener DOLocalMoveY(this Transform t, float end, float duration, bool snapping = false)
		{
			return DOTween.To(t, duration, () => t.localPosition, v => t.localPosition = v, from => new Vector3(from.x, end, from.z));
		}
		public static Tweener DOScale(this Transform t, Vector3 end, float duration)
		{
			return DOTween.To(t, duration, () => t.localScale, v => t.localScale = v, from => end);
		}
		public static Tweener DOScale(this Transform t, float end, float duration) { return t.DOScale(Vector3.one * end, duration); }
		public static Tweener DOScaleY(this Transform t, float end, float duration)
		{
			return DOTween.To(t, duration, () => t.localScale, v => t.localScale = v, from => new Vector3(from.x, end, from.z));
		}
		/// <summary>
		/// The snapping argument is ignored here, unlike DOTween, where true rounds the position to
		/// whole numbers.
		/// </summary>
		public static Tweener DOAnchorPos(this RectTransform t, Vector2 end, float duration, bool snapping = false)
		{
			return DOTween.To(t, duration, () => t.anchoredPosition, v => t.anchoredPosition = v, from => end);
		}
		public static int DOKill(this Component t, bool complete = false) { return DOTween.Kill(t, complete); }
	}
}
