using UnityEngine;

public class Level1Loader : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Waits five seconds before switching to the first level.
		Invoke("LoadLevel1",5f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void LoadLevel1()
	{
		Application.LoadLevel("Level1Test");
	}
}
