using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sends this object along a spline through SplineRoot's children, taken in name order, over Duration
/// seconds. The SplineInterpolator on the same object does the moving.
/// </summary>
public class SplineController : MonoBehaviour {

	public GameObject SplineRoot;
	public float Duration = 10f;
	public eOrientationMode OrientationMode;
	public eWrapMode WrapMode;

	private SplineInterpolator interpolator;

	void Awake ()
	{
		this.interpolator = GetComponent<SplineInterpolator>();
	}

	public void FollowSpline()
	{
		List<Transform> points = new List<Transform>();
		for (int i = 0; i < this.SplineRoot.transform.childCount; i++)
		{
			points.Add(this.SplineRoot.transform.GetChild(i));
		}
		points.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		this.interpolator.SetPoints(points, this.Duration, this.OrientationMode);
		this.interpolator.StartInterpolation(null, true, this.WrapMode);
	}
}
