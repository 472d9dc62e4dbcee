using UnityEngine;

public class Zoomer : MonoBehaviour {

	public float zoomAmount;
	public float maxZoom = 10f;
	public float zoomSpeed = 20f;

	void Start () {
	}

	void Update () {
	
		zoomAmount += Input.GetAxis ("Mouse ScrollWheel");
		zoomAmount = Mathf.Clamp (zoomAmount, -maxZoom, maxZoom);
		// Each step is capped by the room left before the limit, so at zoomAmount 10 with maxZoom
		// 10 the step is 0.
		float zoomActual = Mathf.Min(Mathf.Abs(Input.GetAxis("Mouse ScrollWheel")), maxZoom - Mathf.Abs(zoomAmount));

		gameObject.transform.Translate (0, 0, zoomActual * zoomSpeed * Mathf.Sign(Input.GetAxis("Mouse ScrollWheel")));
	}
}
