using UnityEngine;

public class CameraMovement : MonoBehaviour {

	// Use this for initialization
	public float speed = 5f;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Axis input is scaled by deltaTime so the pan speed is in units per second and
		// independent of frame rate.
		transform.position += Vector3.right * Input.GetAxis("Horizontal") * speed * Time.deltaTime;
		transform.position += Vector3.forward * Input.GetAxis("Vertical") * speed * Time.deltaTime;
	}
}
