using UnityEngine;

public class NextLevelCaller : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GameObject.Find("SoundManager").GetComponent<SoundManager>().PlayOneShotSound(SoundManager.ESoundTypes.FOLLAESULTANTE,1f);
		Invoke("LoadNextLevel",2f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void LoadNextLevel()
	{
		// Level 2 leads to the next scene; any other level ends on the thanks scene.
		if(GlobalUtility.currentLevel == 2)
		{
			Application.LoadLevel("Serpente");
		}
		else
		{
			Application.LoadLevel("ThanksScene");
		}
	}
}
