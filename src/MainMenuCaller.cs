/*
 * Returns to the MainMenu scene after a delay. When the loaded scene is GameOverScene, it first
 * plays three one-shot sounds.
 */
using UnityEngine;

public class MainMenuCaller : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if(Application.loadedLevelName.Equals("GameOverScene"))
		{
			SoundManager soundManager = GameObject.Find("SoundManager").GetComponent<SoundManager>();
			soundManager.PlayOneShotSound(SoundManager.ESoundTypes.EDIFICIOCROLLA,0.8f);
			soundManager.PlayOneShotSound(SoundManager.ESoundTypes.FOLLASPAVENTATA,0.8f);
			soundManager.PlayOneShotSound(SoundManager.ESoundTypes.RUGGITO,1f);
			//Wait 2 seconds
			Invoke("GoToMainMenu",2f);
		}
		else
		{
			// Any other scene waits 5 seconds instead of 2.
			Invoke("GoToMainMenu",5f);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void GoToMainMenu()
	{
		Application.LoadLevel("MainMenu");
	}
}
