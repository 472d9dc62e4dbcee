using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{

	// Now we have a singleton , we can now refer to this script from other scripts with an extra reference !
	public static UIManager uiManager;
	
	public bool isManagingRestart;
	public bool isManagingExit;

	public GameObject restartPanel;
	public GameObject exitPanel;

	/// <summary>
	/// Keeps the first instance; a later duplicate destroys only this component, not its
	/// GameObject.
	/// </summary>
	void Awake()
	{
		if (uiManager == null) { 
			uiManager = this;
		}
		else {
			Destroy (this);
		}
	}
	// Use this for initialization
	void Start ()
	{
	}



	public void ManageExitToMainMenu()
	{
		// A timeScale of 0 stops time-scaled play while the panel waits for a choice.
		Time.timeScale = 0f ;

		isManagingExit = true;
		exitPanel.SetActive(true);
	}

	public void Exit()
	{
		// timeScale persists across scene loads, so it is reset to 1 before leaving.
		Time.timeScale = 1f ;
		isManagingExit = false;
		Application.LoadLevel("MainMenu");
	}

	public void CancelExit()
	{
		Time.timeScale = 1f ;
		isManagingExit = false;
		exitPanel.SetActive(false);
	}

	public void ManageRestartLevel()
	{
		Time.timeScale = 0f ;
		isManagingRestart = true;
		restartPanel.SetActive(true);
	}

	// this gets the current level and loads it again !
	public void RestartLevel()
	{
		Time.timeScale = 1f ;
		isManagingRestart = false;
		// Reloads the current scene by name, so its objects start over.
		Application.LoadLevel(Application.loadedLevelName);
	}

	public void CancelRestart()
	{
		Time.timeScale = 1f ;
		isManagingRestart = false;
		restartPanel.SetActive(false);
	}

	public void NewGame()
	{
		GameObject.Find ("SoundManager").GetComponent<SoundManager> ().PlayOneShotSound(SoundManager.ESoundTypes.AFFONDOPUGNALECARNE, 1f);

		// Set before loading so the next scene sees level 1.
		GlobalUtility.currentLevel = 1;
		Application.LoadLevel ("IntroScene");
	}

	// Update is called once per frame
	void Update ()
	{
		
	}

	public void LoadCreditsScene()
	{
		GameObject.Find ("SoundManager").GetComponent<SoundManager> ().PlayOneShotSound(SoundManager.ESoundTypes.AFFONDOPUGNALECARNE, 1f);

		Application.LoadLevel ("CreditsScene");
	}
}
