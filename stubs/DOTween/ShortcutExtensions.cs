// Stand-in for the DOTween library: the DO* shortcuts, each tweening one plain engine property.
using System;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		// ---- value kinds ----
		static Tweener Float(object target, Func<float> get, Action<float> set, float end, float duration) =>
			TweenEngine.Make(target, get, set, end, duration, (a, b, f) => a + (b - a) * f, (a, b) => Math.Abs(b - a));

		static Tweener Vec2(object target, Func<Vector2> get, Action<Vector2> set, Vector2 end, float duration) =>
			TweenEngine.Make(target, get, set, end, duration, (a, b, f) => a + (b - a) * f, (a, b) => (b - a).magnitude);

		static Tweener Vec3(object target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration) =>
			TweenEngine.Make(target, get, set, end, duration, (a, b, f) => a + (b - a) * f, (a, b) => (b - a).magnitude);

		static Tweener Col(object target, Func<Color> get, Action<Color> set, Color end, float duration) =>
			TweenEngine.Make(target, get, set, end, duration, (a, b, f) => a + (b - a) * f, (a, b) => 0);

		// ---- Transform ----
		public static Tweener DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) =>
			Vec3(t, () => t.position, v => t.position = v, endValue, duration);

		/// <summary>
		/// The snapping argument is ignored here and in every shortcut below that takes it; the
		/// real DOTween rounds the tweened values to whole numbers when it is true.
		/// </summary>
		public static Tweener DOMoveX(this Transform t, float endValue, float duration, bool snapping = false) =>
			Float(t, () => t.position.x, x => { Vector3 p = t.position; p.x = x; t.position = p; }, endValue, duration);

		public static Tweener DOMoveY(this Transform t, float endValue, float duration, bool snapping = false) =>
			Float(t, () => t.position.y, y => { Vector3 p = t.position; p.y = y; t.position = p; }, endValue, duration);

		public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) =>
			Vec3(t, () => t.localPosition, v => t.localPosition = v, endValue, duration);

		public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration, bool snapping = false) =>
			Float(t, () => t.localPosition.y, y => t.localPosition = new Vector3(t.localPosition.x, y, t.localPosition.z), endValue, duration);

		public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) =>
			Vec3(t, () => t.localScale, v => t.localScale = v, endValue, duration);

		public static Tweener DOScale(this Transform t, float endValue, float duration) =>
			t.DOScale(new Vector3(endValue, endValue, endValue), duration);

		public static Tweener DOScaleX(this Transform t, float endValue, float duration) =>
			Float(t, () => t.localScale.x, x => t.localScale = new Vector3(x, t.localScale.y, t.localScale.z), endValue, duration);

		public static Tweener DOScaleY(this Transform t, float endValue, float duration) =>
			Float(t, () => t.localScale.y, y => t.localScale = new Vector3(t.localScale.x, y, t.localScale.z), endValue, duration);

		public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
			Rotate(t, false, endValue, duration, mode);

		public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
			Rotate(t, true, endValue, duration, mode);

		// Fast: to the given angles the short way round; FastBeyond360: to them the whole way, full turns included;
		// LocalAxisAdd: turns by the given angles about the object's own axes.
		static Tweener Rotate(Transform t, bool local, Vector3 end, float duration, RotateMode mode)
		{
			Quaternion from = Quaternion.identity;
			Vector3 euler = Vector3.zero, change = end;
			var tw = new Tweener(t, duration);
			tw.startup = () =>
			{
				from = local ? t.localRotation : t.rotation;
				euler = from.eulerAngles;
				if (mode == RotateMode.Fast) change = new Vector3(Wrap(end.x - euler.x), Wrap(end.y - euler.y), Wrap(end.z - euler.z));
				else if (mode == RotateMode.FastBeyond360) change = end - euler;
				return change.magnitude;
			};
			tw.apply = f =>
			{
				// WorldAxisAdd has no case of its own: it keeps the given angles as the change and
				// adds them to the starting Euler angles, whereas the real DOTween turns the
				// object about the world axes.
				Quaternion q = mode != RotateMode.LocalAxisAdd ? Quaternion.Euler(euler + change * f) : from * Quaternion.Euler(change * f);
				if (local) t.localRotation = q; else t.rotation = q;
			};
			return tw;
		}

		static float Wrap(float angle) => ((angle % 360) + 540) % 360 - 180;

		public static Tweener DORotateQuaternion(this Transform t, Quaternion endValue, float duration)
		{
			Quaternion from = Quaternion.identity;
			var tw = new Tweener(t, duration);
			tw.startup = () => { from = t.rotation; return 0; };
			tw.apply = f => t.rotation = Quaternion.Lerp(from, endValue, f);
			return tw;
		}

		// Swings the scale towards scale + punch and back, `vibrato` times, each swing smaller; the
		// backward swings reach `elasticity` of the forward ones. Ends at the start scale.
		public static Tweener DOPunchScale(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
		{
			Vector3 start = Vector3.zero;
			int n = Math.Max(1, vibrato);
			var tw = new Tweener(t, duration);
			tw.startup = () => { start = t.localScale; return 0; };
			tw.apply = f =>
			{
				float x = f * n;
				int k = Math.Min((int)x, n - 1);
				float s = Mathf.Sin(Mathf.PI * (x - k)) * (n - k) / n * (k % 2 == 1 ? -elasticity : 1);
				t.localScale = start + punch * s;
			};
			return tw;
		}

		public static Tweener DOShakePosition(this Transform t, float duration, float strength = 1, int vibrato = 10,
			float randomness = 90, bool snapping = false, bool fadeOut = true) =>
			Shake(t, () => t.localPosition, v => t.localPosition = v, duration, new Vector3(strength, strength, 0), vibrato, randomness, fadeOut);

		public static Tweener DOShakeRotation(this Transform t, float duration, Vector3 strength, int vibrato = 10, float randomness = 90) =>
			Shake(t, () => t.localEulerAngles, v => t.localRotation = Quaternion.Euler(v), duration, strength, vibrato, randomness, true);

		// Jumps to the end point in `numJumps` arcs of height jumpPower (a sequence, so SetSpeedBased does not apply).
		public static Sequence DOJump(this Transform t, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
		{
			Vector3 start = Vector3.zero;
			int n = Math.Max(1, numJumps);
			var tw = new Tweener(t, duration).SetEase(Ease.Linear);
			tw.startup = () => { start = t.position; return 0; };
			tw.apply = f =>
			{
				float x = f * n % 1;
				t.position = start + (endValue - start) * f + Vector3.up * (jumpPower * 4 * x * (1 - x));
			};
			Sequence s = DOTween.Sequence().Append(tw);
			s.target = t;
			return s;
		}

		public static PathTweener DOPath(this Transform t, Vector3[] path, float duration, PathType pathType = PathType.Linear,
			PathMode pathMode = PathMode.Ignore, int resolution = 10) =>
			new PathTweener(t, false, path, duration, pathType, pathMode, resolution);

		public static PathTweener DOLocalPath(this Transform t, Vector3[] path, float duration, PathType pathType = PathType.Linear,
			PathMode pathMode = PathMode.Ignore, int resolution = 10) =>
			new PathTweener(t, true, path, duration, pathType, pathMode, resolution);

		// ---- RectTransform ----
		public static Tweener DOAnchorPos(this RectTransform t, Vector2 endValue, float duration, bool snapping = false) =>
			Vec2(t, () => t.anchoredPosition, v => t.anchoredPosition = v, endValue, duration);

		public static Tweener DOAnchorPosX(this RectTransform t, float endValue, float duration, bool snapping = false) =>
			Float(t, () => t.anchoredPosition.x, x => t.anchoredPosition = new Vector2(x, t.anchoredPosition.y), endValue, duration);

		public static Tweener DOSizeDelta(this RectTransform t, Vector2 endValue, float duration, bool snapping = false) =>
			Vec2(t, () => t.sizeDelta, v => t.sizeDelta = v, endValue, duration);

		public static Tweener DOShakeAnchorPos(this RectTransform t, float duration, float strength = 100, int vibrato = 10, float randomness = 90) =>
			Shake(t, () => t.anchoredPosition, v => t.anchoredPosition = v, duration, new Vector3(strength, strength, 0), vibrato, randomness, true);

		// Moves through vibrato * duration random offsets (each turned about 180 +- randomness/2 degrees
		// from the last, shrinking to nothing if fadeOut), then back to the start.
		static Tweener Shake(object target, Func<Vector3> get, Action<Vector3> set, float duration, Vector3 strength,
			int vibrato, float randomness, bool fadeOut)
		{
			Vector3 start = Vector3.zero;
			var offsets = new Vector3[Math.Max(2, (int)(vibrato * duration)) + 1];
			var tw = new Tweener(target, duration).SetEase(Ease.Linear);
			tw.startup = () =>
			{
				start = get();
				int n = offsets.Length - 1;
				float angle = UnityEngine.Random.Range(0f, 360f);
				for (int i = 1; i < n; i++)
				{
					float a = angle * Mathf.Deg2Rad, k = fadeOut ? 1 - (float)i / n : 1;
					offsets[i] = Vector3.Scale(new Vector3(Mathf.Cos(a), Mathf.Sin(a), Mathf.Cos(a)), strength) * k;
					angle += 180 + UnityEngine.Random.Range(-randomness, randomness) / 2;
				}
				return 0;
			};
			tw.apply = f =>
			{
				float x = f * (offsets.Length - 1);
				int i = Math.Min((int)x, offsets.Length - 2);
				set(start + offsets[i] + (offsets[i + 1] - offsets[i]) * (x - i));
			};
			return tw;
		}

		// ---- renderers, UI, audio ----
		public static Tweener DOColor(this SpriteRenderer r, Color endValue, float duration) =>
			Col(r, () => r.color, c => r.color = c, endValue, duration);

		public static Tweener DOColor(this Graphic g, Color endValue, float duration) =>
			Col(g, () => g.color, c => g.color = c, endValue, duration);

		public static Tweener DOFillAmount(this Image image, float endValue, float duration) =>
			Float(image, () => image.fillAmount, v => image.fillAmount = v, Mathf.Clamp01(endValue), duration);

		public static Tweener DOFade(this CanvasGroup g, float endValue, float duration) =>
			Float(g, () => g.alpha, v => g.alpha = v, endValue, duration);

		public static Tweener DOFade(this AudioSource s, float endValue, float duration) =>
			Float(s, () => s.volume, v => s.volume = v, Mathf.Clamp01(endValue), duration);

		// Kills the running tweens whose target is this component (completing them first if asked).
		public static void DOKill(this Component target, bool complete = false) => TweenEngine.Kill(target, complete);
	}
}
