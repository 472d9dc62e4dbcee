/*
 * Drives a mosquito that patrols between two points and chases the player once seen. Update picks
 * a mode from isFollowingPlayer. Patrol walks to the target point, waits, turns and swaps target;
 * chase closes on the player, snaps on to attack and gives up beyond distanceThreshold. Detector
 * calls TestIfPlayerIsVisible, whose raycast switches to chase.
 */
using UnityEngine;

public class MosquitoAI : MonoBehaviour {

	// Use this for initialization
	public float speed = 1f;


	private GameObject playerReference;

	private SoundManager soundManager;

	public float distanceThreshold = 10f;



	/// <summary>
	/// Set only by StartFollowingPlayer and StopFollowingPlayer; Detector reads it to skip the
	/// visibility test while chasing.
	/// </summary>
	public bool isFollowingPlayer = false;

	/// <summary>
	/// Distance at which the mosquito counts as arrived at a patrol point or on the player.
	/// </summary>
	public float positionSnappingThreshold = 0.05f;



	/// <summary>
	/// Only elements 0 and 1 are used, so at least two are required.
	/// </summary>
	public Transform[] patrollingPoints;

	private int currentTargetPoint = 0;

	private Quaternion currentRotation;
	private Quaternion targetRotation;
	
	private bool isWaiting = false;
	public float waitTime = 2f;
	private float timeCounter;

	private bool isAttacking;

	private Animator animator;

	private BoxCollider boxCollider;
	private BoxCollider viewCollider;
	void Awake () 
	{
		transform.position = this.patrollingPoints[0].position;
		transform.LookAt(this.patrollingPoints[1].position);
		currentTargetPoint = 1;
		animator = GetComponent<Animator>();
		boxCollider =GetComponent<BoxCollider>();
		viewCollider = transform.FindChild("ViewRange").GetComponent<BoxCollider>();
		soundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();
	}

	void Start ()
	{
		playerReference = GameObject.FindGameObjectWithTag("Player");
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(!isFollowingPlayer)
		{
			if(!isWaiting)
			{
				if(Vector3.Distance(this.transform.position,this.patrollingPoints[currentTargetPoint].position) > positionSnappingThreshold)
				{
					//Move     
					this.transform.position += (this.patrollingPoints[currentTargetPoint].position - this.transform.position).normalized * Time.deltaTime * speed;
				}
				else
				{
					//I've reached the destination, we wait for a little bit
					isWaiting = true;
					// isMoving stays false for the whole wait and turns true again when the wait
					// ends.
					animator.SetBool("isMoving",!isWaiting);
					timeCounter = waitTime;
					this.transform.position = this.patrollingPoints[currentTargetPoint].position;
					
					currentRotation = this.transform.rotation;
					if(currentTargetPoint == 0)
					{
						targetRotation = Quaternion.LookRotation(this.patrollingPoints[1].position - this.transform.position, Vector3.up);
					}
					else
					{
						targetRotation = Quaternion.LookRotation(this.patrollingPoints[0].position - this.transform.position, Vector3.up);
					}
				}
			}
			else
			{
				timeCounter -= Time.deltaTime;
				// The turn fills the last second of the wait: with waitTime 2 the mosquito stands
				// still for one second, then at timeCounter 0.5 it is halfway from currentRotation
				// to targetRotation.
				if(timeCounter <= 1f)
				{
					this.transform.rotation = Quaternion.Lerp(currentRotation,targetRotation,1f-timeCounter);
					if(timeCounter <= 0f)
					{
						isWaiting = false;
						animator.SetBool("isMoving",!isWaiting);
						//Send the mosquito to the other point
						if(currentTargetPoint == 0)
						{
							currentTargetPoint = 1;
						}
						else
						{
							currentTargetPoint = 0;
						}
						this.transform.LookAt(this.patrollingPoints[currentTargetPoint].position);
					}
				}
			}
		}
		else
		{
			float distance = Vector3.Distance(this.transform.position,playerReference.transform.position);
			// Within distanceThreshold but not yet on the player, it flies toward the player; if
			// it was attacking, that frame only ends the attack and movement resumes next frame.
			if((distance <= this.distanceThreshold) && (distance > positionSnappingThreshold))
			{
				if(!isAttacking)
				{
					this.transform.LookAt(playerReference.transform.position);
					this.transform.position += (playerReference.transform.position - this.transform.position).normalized * Time.deltaTime * speed;
				}
				else
				{
					isAttacking = false;
					animator.SetBool("isAttacking",isAttacking);
				}
			}
			//Attack !
			else if (distance <= positionSnappingThreshold && !isAttacking)
			{
				// Reached only when not already attacking, so the attack starts once per approach.
				isAttacking = true;
				animator.SetBool("isAttacking",isAttacking);
				// Snaps the mosquito onto the player, so the attack holds until the player moves away.
				this.transform.position = playerReference.transform.position;
				
			}
			else if (distance > distanceThreshold)
			{
				// Patrol resumes toward the same currentTargetPoint, and the ZANZARA loop started
				// in StartFollowingPlayer is stopped.
				StopFollowingPlayer();
				//Sets its target to the point it was originally travelling
				this.transform.LookAt(this.patrollingPoints[currentTargetPoint].position);
				soundManager.StopBGM(SoundManager.ESoundTypes.ZANZARA);
			}
		}
	}

	public void TestIfPlayerIsVisible()
	{
		// Both own colliders are off during the raycast so it cannot hit the mosquito itself; they
		// are turned back on afterwards.
		boxCollider.enabled = false;
		viewCollider.enabled = false;
		UnityEngine.Debug.DrawRay(this.transform.position + (this.playerReference.transform.position - this.transform.position).normalized + Vector3.up * 0.5f,playerReference.transform.position - this.transform.position,Color.green,5f);
		RaycastHit hit;
		// Starts one unit toward the player and half a unit up; only a hit on the player itself, not
		// on another Default-layer object in between, starts the chase.
		if(Physics.Raycast(this.transform.position + (this.playerReference.transform.position - this.transform.position).normalized + Vector3.up * 0.5f,playerReference.transform.position - this.transform.position,out hit, 1000, 1 << LayerMask.NameToLayer("Default")) && hit.transform == playerReference.transform)
		{
			UnityEngine.Debug.Log(hit.transform.name);
			StartFollowingPlayer();
		}
		boxCollider.enabled = true;
		viewCollider.enabled = true;
	}

	private void StartFollowingPlayer()
	{
		// Cancels a patrol wait so patrol later resumes by moving rather than counting down a
		// stale timer.
		if(isWaiting)
		{
			isWaiting = false;
		}
		this.isFollowingPlayer = true;
		animator.SetBool("isMoving",true);
		transform.LookAt(playerReference.transform.position);
		soundManager.StartBGM(SoundManager.ESoundTypes.ZANZARA,0.6f);
	}
	private void StopFollowingPlayer()
	{
		this.isFollowingPlayer = false;
	}
}
