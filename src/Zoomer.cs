using UnityEngine;

public class Zoomer : MonoBehaviour {

	public float zoomAmount;
	public float maxZoom = 10f;
	public float zoomSpeed = 20f;

	void Start () {
	}

	void Update () {
		float lastZoomAmount = zoomAmount;
		zoomAmount += Input.GetAxis ("Mouse ScrollWheel");
		zoomAmount = Mathf.Clamp (zoomAmount, -maxZoom, maxZoom);
		// Each step is what the clamp leaves of the scroll, so at zoomAmount 10 with maxZoom 10 a
		// step further in is 0.
		float zoomActual = Mathf.Abs(zoomAmount - lastZoomAmount);

		gameObject.transform.Translate (0, 0, zoomActual * zoomSpeed * Mathf.Sign(Input.GetAxis("Mouse ScrollWheel")));
	}
}
