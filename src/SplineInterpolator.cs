using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Moves this object along a Catmull-Rom curve through the points that SplineController hands on,
/// each stretch between two points taking the same time.
/// </summary>
public class SplineInterpolator : MonoBehaviour {

	public eEndPointsMode EndPointsMode;

	// The curve's points with one more at each end, which only shapes the end tangents.
	private List<Vector3> positions;
	private List<Quaternion> rotations;
	private float duration;
	private float currentTime;
	private bool isInterpolating;
	private bool isRotating;
	private eOrientationMode orientationMode;
	private eWrapMode wrapMode;
	private OnEndCallback onEnd;

	public void SetPoints(List<Transform> points, float duration, eOrientationMode orientationMode)
	{
		List<Transform> nodes = new List<Transform>(points);
		if (this.EndPointsMode == eEndPointsMode.AUTO)
		{
			// The end points are repeated; a single point once more, so that the curve stays on it.
			nodes.Insert(0, points[0]);
			nodes.Add(points[points.Count - 1]);
			if (points.Count == 1)
			{
				nodes.Add(points[0]);
			}
		}
		else if (this.EndPointsMode == eEndPointsMode.AUTOCLOSED)
		{
			// The curve runs back to the first point, its ends shaped by their neighbours on the loop.
			nodes.Insert(0, points[points.Count - 1]);
			nodes.Add(points[0]);
			nodes.Add(points[1]);
		}
		this.positions = nodes.ConvertAll(n => n.position);
		this.rotations = nodes.ConvertAll(n => n.rotation);
		this.duration = duration;
		this.orientationMode = orientationMode;
	}

	public void StartInterpolation(OnEndCallback endFunc, bool rotations, eWrapMode mode)
	{
		this.onEnd = endFunc;
		this.isRotating = rotations;
		this.wrapMode = mode;
		this.currentTime = 0f;
		this.isInterpolating = true;
	}

	void Update ()
	{
		if (!this.isInterpolating)
		{
			return;
		}
		this.currentTime += Time.deltaTime;
		if (this.currentTime >= this.duration)
		{
			if (this.wrapMode == eWrapMode.LOOP)
			{
				this.currentTime -= this.duration;
			}
			else
			{
				this.currentTime = this.duration;
				this.isInterpolating = false;
			}
		}
		int segments = this.positions.Count - 3;
		float step = this.currentTime / this.duration * segments;
		int i = (int)Mathf.Min(step, segments - 1);
		float t = step - i;
		Vector3 position = CatmullRom(i, t);
		if (this.isRotating)
		{
			if (this.orientationMode == eOrientationMode.TANGENT)
			{
				this.transform.rotation = Quaternion.LookRotation(CatmullRom(i, t + 0.01f) - position);
			}
			else
			{
				this.transform.rotation = Quaternion.Lerp(this.rotations[i + 1], this.rotations[i + 2], t);
			}
		}
		this.transform.position = position;
		if (!this.isInterpolating && this.onEnd != null)
		{
			this.onEnd();
		}
	}

	// The point at t (0 to 1) of the stretch from positions[i + 1] to positions[i + 2].
	private Vector3 CatmullRom(int i, float t)
	{
		Vector3 p0 = this.positions[i], p1 = this.positions[i + 1], p2 = this.positions[i + 2], p3 = this.positions[i + 3];
		return (p1 * 2f + (p2 - p0) * t + (p0 * 2f - p1 * 5f + p2 * 4f - p3) * (t * t) + (p1 * 3f - p0 - p2 * 3f + p3) * (t * t * t)) * 0.5f;
	}
}
