// Stand-in for the LeanTween tween plug-in, written from what src/Path.cs calls: a move along a smooth
// curve through the given points, with easing, facing along the curve when asked, and a callback on arrival.
// A tween is a hidden behaviour on the moved object, so the engine's frame loop advances it.
using System;
using UnityEngine;

public enum LeanTweenType
{
	linear,
	easeOutQuad
}

public static class LeanTween
{
	public static LTDescr move(GameObject gameObject, LTSpline spline, float time)
	{
		LTDescr tween = gameObject.AddComponent<LTDescr>();
		tween.spline = spline;
		tween.time = time;
		return tween;
	}
}

/// <summary>
/// A Catmull-Rom curve through every point, from the first to the last.
/// </summary>
public class LTSpline
{
	private Vector3[] pts;

	public LTSpline(Vector3[] pts)
	{
		this.pts = pts;
	}

	/// <summary>
	/// The point at ratio t of the way, each stretch between two given points taking an equal share.
	/// </summary>
	public Vector3 point(float t)
	{
		int last = pts.Length - 1;
		if (last < 1)
			return pts[0];
		float u = Math.Max(0f, Math.Min(1f, t)) * last;
		int i = Math.Min((int)u, last - 1);
		float s = u - i;
		Vector3 p0 = pts[Math.Max(i - 1, 0)], p1 = pts[i], p2 = pts[i + 1], p3 = pts[Math.Min(i + 2, last)];
		return 0.5f * (2 * p1 + (p2 - p0) * s + (2 * p0 - 5 * p1 + 4 * p2 - p3) * (s * s) + (3 * p1 - p0 - 3 * p2 + p3) * (s * s * s));
	}

	public void gizmoDraw(float t = -1f)
	{
		Vector3 from = point(0);
		for (int i = 1; i <= 10 * pts.Length; i++)
		{
			Vector3 to = point(i / (10f * pts.Length));
			Gizmos.DrawLine(from, to);
			from = to;
		}
	}
}

public class LTDescr : MonoBehaviour
{
	internal LTSpline spline;
	internal float time;
	private float passed;
	private bool orientToPath;
	private LeanTweenType ease;
	private Action onComplete;

	public LTDescr setOrientToPath(bool doesOrient)
	{
		orientToPath = doesOrient;
		return this;
	}

	public LTDescr setEase(LeanTweenType easeType)
	{
		ease = easeType;
		return this;
	}

	public LTDescr setOnComplete(Action onComplete)
	{
		this.onComplete = onComplete;
		return this;
	}

	void Update()
	{
		passed += Time.deltaTime;
		float t = Math.Min(1f, passed / time);
		Vector3 next = spline.point(ease == LeanTweenType.easeOutQuad ? t * (2 - t) : t);
		if (orientToPath && next != transform.position)
		{
			transform.rotation = Quaternion.LookRotation(next - transform.position);
		}
		transform.position = next;
		if (t >= 1f)
		{
			Destroy(this);
			if (onComplete != null)
				onComplete();
		}
	}
}
