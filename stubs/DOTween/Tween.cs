// Stand-in for the DOTween library: tweens and sequences driven by the engine stand-in's frame loop.
using System;
using System.Collections.Generic;
using DG.Tweening.Core.Easing;
using UnityEngine;

namespace DG.Tweening
{
	/// <summary>
	/// Only these eases exist in this stub, unlike DOTween, which also defines many more, such as
	/// InQuad, OutBounce and the elastic and back curves.
	/// </summary>
	public enum Ease { Unset, Linear, InSine, OutSine, InOutSine, OutQuad, OutExpo, OutCirc, InOutCirc }
	public enum LoopType { Restart, Yoyo }
	public enum PathType { Linear, CatmullRom }
	public enum PathMode { Ignore, Sidescroller2D }
	/// <summary>
	/// WorldAxisAdd is missing from this stub, unlike DOTween's RotateMode.
	/// </summary>
	public enum RotateMode { Fast, FastBeyond360, LocalAxisAdd }
	/// <summary>
	/// Normal is the only update type in this stub, unlike DOTween, which can also update tweens in
	/// late, fixed or manual update.
	/// </summary>
	public enum UpdateType { Normal }

	// A tween's timeline: its delay, then `loops` runs of `duration` (loops < 0: endless).
	public abstract class Tween
	{
		internal object target;
		internal float delay, duration, position;
		internal int loops = 1;
		internal LoopType loopType;
		internal Ease ease = Ease.OutQuad;
		internal AnimationCurve curve;
		internal bool unscaled, speedBased, started, completed, paused, killed;
		internal Sequence parent;
		internal Action onComplete, onStepComplete;

		internal Tween(object target, float duration)
		{
			this.target = target;
			this.duration = duration;
			TweenEngine.live.Add(this);
		}

		internal float Full => delay + (loops < 0 ? float.PositiveInfinity : duration * loops);

		// Captures start values; returns the distance to cover (for speed-based tweens).
		internal abstract float Startup();
		// Shows the tween at `local` seconds into run number `run`; `fresh` when that run begins in this move.
		internal abstract void Render(long run, float local, bool fresh);

		internal virtual bool TargetGone() => target is UnityEngine.Object o && o == null;

		internal virtual void Rewind()
		{
			position = 0;
			completed = false;
		}

		// Moves the timeline to `to` seconds (delay included), running every loop end passed on the way.
		internal void MoveTo(float to)
		{
			float from = position;
			position = to = Math.Min(to, Full);
			if (to < delay)
			{
				if (started) { completed = false; Render(0, 0, false); }
				return;
			}
			if (!started)
			{
				started = true;
				float distance = Startup();
				if (speedBased && parent == null && this is Tweener) duration = duration > 0 ? distance / duration : 0;
				position = to = Math.Min(to, Full);
			}
			float a = Math.Max(from - delay, 0), b = to - delay;
			long ra = Run(a), rb = Run(b);
			if (b >= a)
			{
				for (long r = ra; r < rb; r++)
				{
					Render(r, duration, r != ra);
					if (killed) return;
					onStepComplete?.Invoke();
				}
				Render(rb, b - rb * duration, rb != ra);
			}
			else
			{
				completed = false;
				Render(rb, b - rb * duration, false);
			}
			if (!killed && !completed && loops >= 0 && b >= duration * loops)
			{
				completed = true;
				onStepComplete?.Invoke();
				onComplete?.Invoke();
				if (completed && parent == null) Kill();
			}
		}

		long Run(float t) => duration <= 0 ? 0 : Math.Min((long)(t / duration), loops < 0 ? long.MaxValue : loops - 1);

		public void Kill(bool complete = false)
		{
			if (killed || parent != null) return;
			if (complete && loops >= 0) MoveTo(Full);
			killed = true;
		}

		public void Pause() { paused = true; }

		public void Restart(bool includeDelay = true, float changeDelayTo = -1)
		{
			if (killed || parent != null) return;
			if (changeDelayTo >= 0) delay = changeDelayTo;
			Rewind();
			position = includeDelay ? 0 : delay;
			paused = false;
		}

		public void Goto(float to, bool andPlay = false)
		{
			if (killed) return;
			MoveTo(to);
			paused = !andPlay;
		}
	}

	// A tween of one value: startup reads the start, apply shows the eased fraction 0..1.
	public class Tweener : Tween
	{
		internal Func<float> startup;
		internal Action<float> apply;

		internal Tweener(object target, float duration) : base(target, duration) { }

		internal override float Startup() => startup();

		internal override void Render(long run, float local, bool fresh)
		{
			float f = duration > 0 ? local / duration : 1;
			if (loopType == LoopType.Yoyo && run % 2 == 1) f = 1 - f;
			apply(curve != null ? curve.Evaluate(f) : EaseManager.Evaluate(ease, f));
		}

		internal override void Rewind()
		{
			base.Rewind();
			if (started) Render(0, 0, false);
		}
	}

	// Tweens and callbacks placed on a timeline, played by the sequence's own time.
	public sealed class Sequence : Tween
	{
		sealed class Item { public float at; public Tween tween; public Action callback; }

		readonly List<Item> items = new List<Item>();
		float cursor = -1;

		internal Sequence() : base(null, 0) { ease = Ease.Linear; }

		public Sequence Append(Tween t) => Insert(duration, t);
		public Sequence AppendInterval(float interval) { duration += interval; return this; }
		public Sequence AppendCallback(Action callback) => InsertCallback(duration, callback);

		public Sequence Insert(float atPosition, Tween t)
		{
			TweenEngine.live.Remove(t);
			t.parent = this;
			if (t.loops < 0) t.loops = 1; // endless loops are not kept inside a sequence
			items.Add(new Item { at = atPosition, tween = t });
			duration = Math.Max(duration, atPosition + t.Full);
			return this;
		}

		public Sequence InsertCallback(float atPosition, Action callback)
		{
			items.Add(new Item { at = atPosition, callback = callback });
			duration = Math.Max(duration, atPosition);
			return this;
		}

		internal override float Startup() { cursor = -1; return 0; }

		internal override bool TargetGone() => base.TargetGone() || items.Exists(i => i.tween != null && i.tween.TargetGone());

		internal override void Render(long run, float local, bool fresh)
		{
			bool back = loopType == LoopType.Yoyo && run % 2 == 1;
			if (back) local = duration - local;
			if (fresh)
			{
				if (loopType == LoopType.Restart) RewindItems();
				cursor = -1;
			}
			int n = items.Count;
			for (int k = 0; k < n && !killed; k++)
			{
				Item item = items[back ? n - 1 - k : k];
				if (item.callback != null)
				{
					if (!back && cursor < item.at && item.at <= local) item.callback();
					continue;
				}
				Tween t = item.tween;
				float ct = local - item.at;
				if (ct < 0 && !t.started) continue;
				ct = Math.Max(0, Math.Min(ct, t.Full));
				if (ct != t.position || !t.started) t.MoveTo(ct);
			}
			cursor = local;
		}

		void RewindItems()
		{
			for (int k = items.Count - 1; k >= 0; k--) items[k].tween?.Rewind();
		}

		internal override void Rewind()
		{
			base.Rewind();
			RewindItems();
			cursor = -1;
		}
	}

	public static class DOTween
	{
		public static Sequence Sequence() => new Sequence();

		public static Tweener To(Func<Color> getter, Action<Color> setter, Color endValue, float duration) =>
			TweenEngine.Make(null, getter, setter, endValue, duration, (a, b, f) => a + (b - a) * f, (a, b) => 0);

		public static Tweener To(Func<Vector2> getter, Action<Vector2> setter, Vector2 endValue, float duration) =>
			TweenEngine.Make(null, getter, setter, endValue, duration, (a, b, f) => a + (b - a) * f, (a, b) => (b - a).magnitude);
	}

	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; t.curve = null; return t; }
		public static T SetEase<T>(this T t, AnimationCurve curve) where T : Tween { t.curve = curve; return t; }
		// Any negative count loops forever; 0 runs once.
		public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops < 0 ? -1 : Math.Max(loops, 1); return t; }
		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loopType = loopType; return t.SetLoops(loops); }
		public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
		// The target that DOKill on it finds.
		public static T SetTarget<T>(this T t, object target) where T : Tween { t.target = target; return t; }
		// The duration becomes a speed (units per second); sequences and nested tweens ignore it.
		public static T SetSpeedBased<T>(this T t) where T : Tween { t.speedBased = true; return t; }
		public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }
		/// <summary>
		/// The update type is ignored in this stub and every tween advances in the one per-frame
		/// step. In DOTween the type picks the update loop the tween runs in.
		/// </summary>
		public static T SetUpdate<T>(this T t, UpdateType updateType, bool isIndependentUpdate = false) where T : Tween { t.unscaled = isIndependentUpdate; return t; }
		public static T OnComplete<T>(this T t, Action action) where T : Tween { t.onComplete = action; return t; }
		public static T OnStepComplete<T>(this T t, Action action) where T : Tween { t.onStepComplete = action; return t; }
	}

	// The engine loop's side: every live top-level tween advances once per frame.
	internal static class TweenEngine
	{
		internal static readonly List<Tween> live = new List<Tween>();

		internal static void Step(float deltaTime, float unscaledDeltaTime)
		{
			foreach (Tween t in live.ToArray())
			{
				if (t.killed || t.parent != null) continue;
				if (t.TargetGone()) t.Kill();
				else if (!t.paused) t.MoveTo(t.position + (t.unscaled ? unscaledDeltaTime : deltaTime));
			}
			live.RemoveAll(t => t.killed || t.parent != null);
		}

		internal static void Clear()
		{
			foreach (Tween t in live) t.killed = true;
			live.Clear();
		}

		internal static void Kill(object target, bool complete)
		{
			foreach (Tween t in live.ToArray())
				if (!t.killed && t.parent == null && ReferenceEquals(t.target, target)) t.Kill(complete);
		}

		internal static Tweener Make<T>(object target, Func<T> get, Action<T> set, T end, float duration,
			Func<T, T, float, T> lerp, Func<T, T, float> distance)
		{
			T start = default(T);
			var t = new Tweener(target, duration);
			t.startup = () => { start = get(); return distance(start, end); };
			t.apply = f => set(lerp(start, end, f));
			return t;
		}
	}
}
