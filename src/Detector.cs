using UnityEngine;

public class Detector : MonoBehaviour {

	private MosquitoAI mosquitoAI;
	// Use this for initialization
	void Start () {
		// Requires this object to be a direct child of an object carrying MosquitoAI.
		this.mosquitoAI = this.transform.parent.GetComponent<MosquitoAI>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider _otherObjectCollider)
	{
		if(_otherObjectCollider.tag.Equals("Player"))
		{
			Debug.Log("VISTO");
			// Skips the raycast while already chasing, so a re-entry does not restart the chase.
			if(!mosquitoAI.isFollowingPlayer)
			{
				mosquitoAI.TestIfPlayerIsVisible();
			}
		}
	}
}
