// Stand-in for the DOTween library: ease formulas, path tweens, and the namespaces src/ imports.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Core.Easing
{
	internal static class EaseManager
	{
		const float HalfPi = Mathf.PI / 2;

		internal static float Evaluate(Ease ease, float t)
		{
			switch (ease)
			{
				case Ease.Linear: return t;
				case Ease.InSine: return 1 - Mathf.Cos(t * HalfPi);
				case Ease.OutSine: return Mathf.Sin(t * HalfPi);
				case Ease.InOutSine: return (1 - Mathf.Cos(t * Mathf.PI)) / 2;
				case Ease.OutExpo: return t >= 1 ? 1 : 1 - Mathf.Pow(2, -10 * t);
				case Ease.OutCirc: return Mathf.Sqrt(1 - (t - 1) * (t - 1));
				case Ease.InOutCirc:
					return t < 0.5f ? (1 - Mathf.Sqrt(1 - 4 * t * t)) / 2 : (Mathf.Sqrt(1 - (2 - 2 * t) * (2 - 2 * t)) + 1) / 2;
				// Every ease not listed above (InQuad, OutBack, OutBounce, the elastic eases and
				// the rest) lands here as OutQuad too, while the real EaseManager gives each its
				// own curve.
				default: return 1 - (1 - t) * (1 - t); // OutQuad, also for Unset
			}
		}
	}
}

namespace DG.Tweening.Plugins.Options
{
	// Moves a transform from where it stands through the waypoints, at even speed along the curve.
	public sealed class PathTweener : Tweener
	{
		bool closed;
		float lookAhead = -1;
		readonly List<Vector3> points = new List<Vector3>();
		readonly List<float> lengths = new List<float>();

		internal PathTweener(Transform t, bool local, Vector3[] waypoints, float duration, PathType type, PathMode mode, int resolution)
			: base(t, duration)
		{
			startup = () => Build(local ? t.localPosition : t.position, waypoints, type, Math.Max(1, resolution));
			apply = f =>
			{
				Vector3 p = At(f);
				if (local) t.localPosition = p; else t.position = p;
				if (lookAhead < 0 || mode == PathMode.Ignore) return;
				float g = f + lookAhead;
				Vector3 dir = At(closed ? g % 1 : Math.Min(g, 1)) - p;
				if (dir.sqrMagnitude < 1e-10f) return;
				// This always turns about z by the x/y heading for any mode but Ignore, and the
				// forward and up vectors passed to SetLookAt are ignored; the real path plugin
				// orients in full 3D for Full3D and about y for TopDown2D.
				Quaternion r = Quaternion.Euler(0, 0, Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg);
				if (local) t.localRotation = r; else t.rotation = r;
			};
		}

		public PathTweener SetOptions(bool closePath) { closed = closePath; return this; }

		// Turns the object about z towards the point lookAhead (a fraction of the path) further on.
		public PathTweener SetLookAt(float lookAhead, Vector3 forwardDirection, Vector3 up) { this.lookAhead = lookAhead; return this; }

		float Build(Vector3 start, Vector3[] waypoints, PathType type, int resolution)
		{
			var w = new List<Vector3> { start };
			w.AddRange(waypoints);
			if (closed) w.Add(start);
			points.Add(start);
			for (int i = 0; i + 1 < w.Count; i++)
			{
				if (type == PathType.Linear) { points.Add(w[i + 1]); continue; }
				Vector3 p0 = i > 0 ? w[i - 1] : closed ? w[w.Count - 2] : w[0];
				Vector3 p3 = i + 2 < w.Count ? w[i + 2] : closed ? w[1] : w[i + 1];
				for (int s = 1; s <= resolution; s++) points.Add(CatmullRom(p0, w[i], w[i + 1], p3, (float)s / resolution));
			}
			float total = 0;
			lengths.Add(0);
			for (int i = 1; i < points.Count; i++) lengths.Add(total += Vector3.Distance(points[i - 1], points[i]));
			return total;
		}

		static Vector3 CatmullRom(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t) =>
			0.5f * (2 * p1 + (p2 - p0) * t + (2 * p0 - 5 * p1 + 4 * p2 - p3) * (t * t) + (3 * p1 - p0 - 3 * p2 + p3) * (t * t * t));

		Vector3 At(float f)
		{
			float d = f * lengths[lengths.Count - 1];
			for (int i = 1; i < points.Count; i++)
			{
				if (d > lengths[i] && i < points.Count - 1) continue;
				float seg = lengths[i] - lengths[i - 1];
				return seg > 0 ? points[i - 1] + (points[i] - points[i - 1]) * ((d - lengths[i - 1]) / seg) : points[i];
			}
			return points[0];
		}
	}
}

// Namespaces that src/ imports without naming any of their types.
namespace DG.Tweening.Core { internal static class Namespace { } }
namespace DG.Tweening.Core.Enums { internal static class Namespace { } }
namespace DG.Tweening.CustomPlugins { internal static class Namespace { } }
