/*
 * Plays a one-shot end-of-level camera move. MoveCamera records the current pose, shows bloodLake
 * and sets isAnimated. From then on, Update blends the camera toward the last path object's
 * position and toward looking straight down.
 */
using UnityEngine;

public class EndLevelAnimation : MonoBehaviour {

	// Use this for initialization
	public GameObject splineParent;
	public GameObject[] path;

	public float animationTime = 5f;

	private float currentTime;

	private bool isAnimated = false;

	private Quaternion startingQuaternion;
	private Quaternion endingQuaternion;
	private Vector3 startingPosition;

	public GameObject bloodLake;
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

		if(isAnimated)
		{
			currentTime += Time.deltaTime;
			// Lerp clamps t, so with animationTime 5 the camera is halfway at 2.5 s and holds the
			// end pose after 5 s.
			transform.position = Vector3.Lerp(startingPosition,path[path.Length-1].transform.position,currentTime/animationTime);
			transform.rotation = Quaternion.Lerp(startingQuaternion,endingQuaternion,currentTime/animationTime);
		}
	}

	public void MoveCamera()
	{
		this.startingQuaternion = this.transform.rotation;
		this.endingQuaternion = Quaternion.LookRotation(Vector3.down);
		this.currentTime = 0f;
		this.startingPosition = this.transform.position;
		this.isAnimated = true;
		bloodLake.SetActive(true);
	}
}
