/*
 * Plays the start's scenes through the Play helper. Each test loads a scene, sets the static Input
 * fields, and runs either a set number of frames or frames until a condition holds. It then checks
 * positions, life, sprites, scene names and the sound lines printed since the last run. Frame
 * counts stand for time at sixty frames a second: the spline's one-second move is halfway after 30
 * frames. Play.Load resets input and time scale but not GlobalUtility.currentLevel, so tests that
 * depend on the level number set it first.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using Xunit;

/// <summary>What the player does in each scene, played through the start's scenes.</summary>
public class GameplayTests
{
	/// <summary>
	/// Both points sit 200 pixels from the centre (400, 300) where Play.Load puts the mouse: East
	/// is to the right and North is above.
	/// </summary>
	static readonly Vector3 East = new Vector3(600, 300, 0), North = new Vector3(400, 500, 0);

	[Fact]
	public void MenuStartsANewGameAndShowsTheCredits()
	{
		Play.Load("MainMenu");
		UIManager.uiManager.NewGame();
		Assert.Equal(1, GlobalUtility.currentLevel);
		Assert.Contains("sound: once AFFONDOPUGNALECARNE", Play.Run(1));
		Assert.Equal("IntroScene", Application.loadedLevelName);
		// IntroScene is still loaded after 291 frames and gone by 311, so it lasts about five
		// seconds.
		Play.Run(290);
		Assert.Equal("IntroScene", Application.loadedLevelName);
		Play.Run(20);
		Assert.Equal("Level1Test", Application.loadedLevelName);

		// A fresh load clears the new game's input and log before the credits path is checked.
		Play.Load("MainMenu");
		UIManager.uiManager.LoadCreditsScene();
		Play.Run(1);
		Assert.Equal("CreditsScene", Application.loadedLevelName);
		Play.Run(310);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void DropSlidesTowardTheGroundPointAndShrinksWithItsLife()
	{
		Play.Load("Level1Test");
		PlayerControls drop = Play.Get<PlayerControls>("Player");
		// With the mouse left at the centre, holding the button for 30 frames neither moves the
		// drop nor costs life.
		Input.leftButton = true;
		Play.Run(30);
		Assert.Equal(Vector3.zero, drop.transform.position);
		Assert.Equal(100f, drop.life);

		// Screen y 100 is below the centre, so the drop slides toward negative z; 61 frames at 0.8
		// units a second is about 0.81 units, past the 0.7 checked.
		Input.mousePosition = new Vector3(400, 100, 0);
		Play.Run(60);
		Input.mousePosition = new Vector3(401, 100, 0);
		Play.Run(1);
		Vector3 at = drop.transform.position;
		Assert.True(at.z < -0.7f && Mathf.Abs(at.x) < 0.01f);
		// 0.2 a frame at 0.8 units a second: 15 for each unit slid.
		Assert.Equal(100 + 15 * at.z, drop.life, 1);
		// Scale follows life: at life 90 the drop is 0.9 wide and the indicator is 1.8.
		Assert.Equal(drop.life / 100, drop.transform.localScale.x, 4);
		Assert.Equal(2 * drop.life / 100, GameObject.Find("LifeIndicatorInt").transform.localScale.x, 4);
		Vector3 euler = drop.transform.eulerAngles;
		// A y angle of 180 turns the drop to face its slide toward negative z.
		Assert.Equal(180f, euler.y, 0);
		Assert.Equal(0f, euler.x);
		Assert.Equal(0f, euler.z);
	}

	[Fact]
	public void TouchedMarksFinishTheLevelAndLeadToTheNext()
	{
		// The level counter is static and survives loads, and the checks below expect it to step
		// from 1 to 2.
		GlobalUtility.currentLevel = 1;
		Play.Load("Level1Test");
		PlayerControls drop = Play.Get<PlayerControls>("Player");
		Image completion = Play.Get<Image>("LevelCompletion");
		Assert.Equal("Completion0", completion.sprite.name);
		Input.mousePosition = East;
		Input.leftButton = true;
		// Each touched mark advances the completion sprite, so three touches give Completion3.
		Play.Run(600, () => drop.touchedTriggerCount == 3);
		Assert.Equal("Completion3", completion.sprite.name);
		Assert.Equal(7, GameObject.FindGameObjectsWithTag("LevelTrigger").Length);
		// Each touched mark leaves one BloodStain clone.
		Assert.Equal(3, Engine.objects.Count(g => g.name == "BloodStain(Clone)"));

		// At nine touched marks the level ends: the follow camera stops, the blood lake shows and
		// the level counter moves on.
		Play.Run(600, () => drop.touchedTriggerCount == 9);
		Camera camera = Camera.main;
		Assert.Equal("Completion9", completion.sprite.name);
		Assert.False(camera.GetComponent<SmoothFollow>().enabled);
		Assert.True(camera.GetComponent<EndLevelAnimation>().bloodLake.activeSelf);
		Assert.Equal(2, GlobalUtility.currentLevel);
		Play.Run(300);
		// After 300 frames the camera rests at (3, 15, 0) and looks straight down.
		Assert.Equal(0f, Vector3.Distance(new Vector3(3, 15, 0), camera.transform.position), 3);
		Assert.Equal(-1f, (camera.transform.rotation * Vector3.forward).y, 3);
		// The level stays for 410 frames and then gives way to LevelCompleteScene, which gives way
		// to Serpente after about 125 more frames.
		Play.Run(110);
		Assert.Equal("Level1Test", Application.loadedLevelName);
		Play.Run(12);
		Assert.Equal("LevelCompleteScene", Application.loadedLevelName);
		Play.Run(125);
		Assert.Equal("Serpente", Application.loadedLevelName);

		// The button and the East mouse from above are still set, since Play.Load is not called
		// again.
		Play.Run(1000, () => Application.loadedLevelName != "Serpente");
		Assert.Equal("LevelCompleteScene", Application.loadedLevelName);
		Play.Run(125);
		Assert.Equal("ThanksScene", Application.loadedLevelName);
		Play.Run(310);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	// Sliding south on and on; west into the altar and staying; north to the mosquito and waiting.
	[Theory]
	[InlineData(400, 100, 100f)]
	[InlineData(192, 300, 3.05f)]
	[InlineData(400, 500, 2.5f)]
	public void LifeRunOutEndsInGameOver(int mouseX, int mouseY, float stopAfter)
	{
		Play.Load("Level1Test");
		PlayerControls drop = Play.Get<PlayerControls>("Player");
		Input.mousePosition = new Vector3(mouseX, mouseY, 0);
		Input.leftButton = true;
		// In the first row, 100 units is out of reach, so only death or the frame limit ends the
		// loop: at 0.2 life a frame, 100 life lasts 500 frames.
		Play.Run(600, () => drop.transform.position.magnitude > stopAfter || drop.life <= 0);
		Input.leftButton = false;
		// With the button released, life keeps falling until it runs out, for up to 25 seconds.
		Play.Run(1500, () => drop.life <= 0);
		Assert.True(drop.life <= 0);
		float died = Time.time;
		Play.Run(300, () => Application.loadedLevelName == "GameOverScene");
		// GameOverScene loads about 2.5 seconds after life reaches zero.
		Assert.Equal(2.5f, Time.time - died, 1);
		// The scene's first frame prints its three cues with their volumes.
		string cues = Play.Run(1);
		Assert.All(new[] { "EDIFICIOCROLLA at 0.8", "FOLLASPAVENTATA at 0.8", "RUGGITO at 1" }, cue => Assert.Contains("sound: once " + cue, cues));
		float shown = Time.time;
		Play.Run(300, () => Application.loadedLevelName == "MainMenu");
		Assert.Equal(2f, Time.time - shown, 1);
	}

	[Fact]
	public void MosquitoPatrolsChasesBitesAndGivesUp()
	{
		Play.Load("Level1Test");
		MosquitoAI mosquito = Play.Get<MosquitoAI>("Mosquito");
		Animator animator = mosquito.GetComponent<Animator>();
		Vector3 pointB = GameObject.Find("PatrolB").transform.position;
		// Runs until the mosquito stands exactly on PatrolB; it stays there still for at least 60
		// frames and is moving again, heading toward negative x, by 125.
		Play.Run(600, () => mosquito.transform.position.Equals(pointB));
		Assert.False(animator.GetBool("isMoving"));
		Play.Run(60);
		Assert.Equal(pointB, mosquito.transform.position);
		Play.Run(65);
		Assert.True(animator.GetBool("isMoving"));
		Assert.True((mosquito.transform.rotation * Vector3.forward).x < -0.99f);
		Assert.True(mosquito.transform.position.x < pointB.x);

		PlayerControls drop = Play.Get<PlayerControls>("Player");
		Input.mousePosition = North;
		Input.leftButton = true;
		// Moving north brings the drop into view: VISTO is printed and the ZANZARA loop starts.
		string seen = Play.Run(600, () => mosquito.isFollowingPlayer);
		Assert.Contains("VISTO", seen);
		Assert.Contains("sound: play ZANZARA", seen);
		Input.leftButton = false;
		float life = drop.life;
		// Runs until the bite, which lowers life and plays its cue.
		Assert.Contains("sound: once BERECANNUCCIA", Play.Run(600, () => drop.life < life));
		Play.Run(600, () => animator.GetBool("isAttacking"));
		Play.Run(30);
		Assert.True(animator.GetBool("isAttacking"));

		// Ten units away the chase ends within one frame: ZANZARA stops and the mosquito heads
		// back toward PatrolA.
		drop.transform.position = new Vector3(0, 0, -10);
		Assert.Contains("sound: stop ZANZARA", Play.Run(1));
		Assert.False(mosquito.isFollowingPlayer);
		float left = Vector3.Distance(mosquito.transform.position, GameObject.Find("PatrolA").transform.position);
		Play.Run(30);
		Assert.True(Vector3.Distance(mosquito.transform.position, GameObject.Find("PatrolA").transform.position) < left);

		// A mark between the two hides the drop: seen, but not chased.
		Vector3 at = mosquito.transform.position;
		// The mark at +2 on x lies between the mosquito at +0 and the drop at +3.3.
		GameObject.Find("LevelTrigger0").transform.position = at + new Vector3(2, 0, 0);
		drop.transform.position = new Vector3(at.x + 3.3f, 0, at.z);
		Assert.Contains("VISTO", Play.Run(1));
		Assert.False(mosquito.isFollowingPlayer);
	}

	[Fact]
	public void PausePanelsFreezeTheLevel()
	{
		Play.Load("Level1Test");
		UIManager ui = UIManager.uiManager;
		Transform drop = GameObject.Find("Player").transform, mosquito = GameObject.Find("Mosquito").transform;
		Input.mousePosition = East;
		Input.leftButton = true;
		// While the exit panel is open, the held button moves nothing for 60 frames, and the
		// mosquito stays put as well.
		ui.ManageExitToMainMenu();
		Vector3 dropAt = drop.position, mosquitoAt = mosquito.position;
		Play.Run(60);
		Assert.True(ui.exitPanel.activeSelf);
		Assert.Equal(dropAt, drop.position);
		Assert.Equal(mosquitoAt, mosquito.position);
		ui.CancelExit();
		Play.Run(30);
		Assert.False(ui.exitPanel.activeSelf);
		Assert.True(drop.position.x > dropAt.x && !mosquito.position.Equals(mosquitoAt));
		ui.ManageExitToMainMenu();
		// No scene load follows, so a time scale of 1 here comes from the game's own exit path.
		ui.Exit();
		Play.Run(1);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);

		Play.Load("Level1Test");
		ui = UIManager.uiManager;
		drop = GameObject.Find("Player").transform;
		Input.mousePosition = East;
		Input.leftButton = true;
		ui.ManageRestartLevel();
		Play.Run(30);
		Assert.True(ui.restartPanel.activeSelf);
		Assert.Equal(Vector3.zero, drop.position);
		ui.CancelRestart();
		Play.Run(30);
		Assert.True(drop.position.x > 0);
		// The button is released so the reloaded drop stays at the origin for the checks below.
		Input.leftButton = false;
		ui.ManageRestartLevel();
		ui.RestartLevel();
		Play.Run(2);
		// After the restart, the old drop reads as destroyed and a new UIManager has replaced the
		// old one.
		Assert.True(drop == null && UIManager.uiManager != null && UIManager.uiManager != ui);
		Assert.Equal(Vector3.zero, GameObject.Find("Player").transform.position);
		Assert.Equal(100f, Play.Get<PlayerControls>("Player").life);
	}

	[Fact]
	public void FreeCameraPansAndZoomsNoFurtherThanMaxZoom()
	{
		Play.Load("Graph");
		Transform camera = Camera.main.transform;
		Input.axes["Horizontal"] = 1;
		Input.axes["Vertical"] = -1;
		Play.Run(60);
		// One second of full horizontal and negative vertical input brings the camera to (10, 20,
		// -3).
		Assert.Equal(0f, Vector3.Distance(new Vector3(10, 20, -3), camera.position), 3);
		Input.axes.Clear();
		// Scrolling in at 0.5 lowers the camera to y 15 in 10 frames and stops it at y 10 by 70
		// frames, the zoom limit.
		Input.axes["Mouse ScrollWheel"] = 0.5f;
		Play.Run(10);
		Assert.Equal(15f, camera.position.y, 3);
		Play.Run(60);
		Assert.Equal(10f, camera.position.y, 3);
		// Out and back in at the limit leaves the camera where it was.
		Input.axes["Mouse ScrollWheel"] = -0.3f;
		Play.Run(1);
		Input.axes["Mouse ScrollWheel"] = 0.5f;
		Play.Run(1);
		Assert.Equal(10f, camera.position.y, 3);
	}

	// After one move away from the origin, the mouse picks the neighbour in its direction.
	[Fact]
	public void GraphPlayerPicksTheNeighbourTowardTheMouseAndMovesThere()
	{
		Play.Load("Graph");
		GameObject[] nodes = Enumerable.Range(0, 4).Select(i => GameObject.Find("Node" + i)).ToArray();
		Transform player = GameObject.Find("Player").transform;
		Assert.Equal(nodes[0].transform.position, player.position);
		Input.keysDown.Add(KeyCode.W);
		// The move to the neighbour takes one second, plus one frame.
		Play.Run(61);
		Assert.Equal(0f, Vector3.Distance(nodes[1].transform.position, player.position), 3);

		// A point above the centre picks Node2 and turns its material green.
		Input.mousePosition = new Vector3(400, 430, 0);
		Play.Run(1);
		Material picked = nodes[2].GetComponent<MeshRenderer>().material;
		Assert.Equal(Color.green, picked.color);
		Input.mousePosition = new Vector3(270, 300, 0);
		Play.Run(1);
		// Picking another node destroys the old green material instance and gives Node2 a white
		// one.
		Assert.True(picked == null);
		Assert.Equal(Color.green, nodes[0].GetComponent<MeshRenderer>().material.color);
		Assert.Equal(new Color(1, 1, 1, 1), nodes[2].GetComponent<MeshRenderer>().material.color);
		Input.mousePosition = new Vector3(530, 300, 0);
		Play.Run(1);
		Assert.Equal(Color.green, nodes[3].GetComponent<MeshRenderer>().material.color);

		Input.mousePosition = new Vector3(270, 300, 0);
		Play.Run(1);
		// A second W partway through the move still ends on Node0 within 70 frames of the first.
		Input.keysDown.Add(KeyCode.W);
		Play.Run(30);
		Input.keysDown.Add(KeyCode.W);
		Play.Run(40);
		Assert.Equal(0f, Vector3.Distance(nodes[0].transform.position, player.position), 3);
	}
}
