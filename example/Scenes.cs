/*
 * Registers a builder for each scene name the game loads, and Engine.Load runs that builder after
 * clearing the old objects. Each builder creates GameObjects and fills the fields that the game's
 * scripts read. Both level names share one builder, and Graph builds a four-node graph for a
 * spline-driven player. No script runs here: Awake and Start come on the next Engine.Frame, after
 * every field below is set.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

/// <summary>
/// The scenes, built by the names that the scripts load them with, holding the components and the
/// inspector values that the engine's scenes would hold.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Engine.scenes["MainMenu"] = () => { Add<UIManager>("UIManager"); Sounds(); };
		Engine.scenes["CreditsScene"] = Engine.scenes["ThanksScene"] = () => Add<MainMenuCaller>("MainMenuCaller");
		Engine.scenes["GameOverScene"] = () => { Add<MainMenuCaller>("MainMenuCaller"); Sounds(); };
		Engine.scenes["IntroScene"] = () => Add<Level1Loader>("Level1Loader");
		Engine.scenes["LevelCompleteScene"] = () => { Add<NextLevelCaller>("NextLevelCaller"); Sounds(); };
		Engine.scenes["Level1Test"] = Engine.scenes["Serpente"] = Level;
		Engine.scenes["Graph"] = GraphScene;
	}

	static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

	static GameObject Point(string name, float x, float y, float z)
	{
		GameObject point = new GameObject(name);
		point.transform.position = new Vector3(x, y, z);
		return point;
	}

	static GameObject Box(string name, float x, float y, float z, Vector3 size, bool isTrigger)
	{
		GameObject box = Point(name, x, y, z);
		BoxCollider collider = box.AddComponent<BoxCollider>();
		collider.size = size;
		collider.isTrigger = isTrigger;
		return box;
	}

	static void Sounds()
	{
		// One clip per cue, named after it and in enum order, since SoundManager indexes
		// soundClips by (int)sound. SoundManager's Awake sizes its loop array from soundClips,
		// which works only because Awake comes at the next frame, after this assignment.
		Add<SoundManager>("SoundManager").soundClips = Enum.GetNames(typeof(SoundManager.ESoundTypes)).Select(n => new AudioClip(n)).ToArray();
	}

	static Camera MainCamera(float x, float y, float z)
	{
		Camera camera = Add<Camera>("Main Camera");
		camera.gameObject.tag = "MainCamera";
		camera.transform.position = new Vector3(x, y, z);
		// LookRotation of (0, -1, 0) gives pitch asin(1) = 90 and yaw atan2(0, 0) = 0, so the
		// camera looks straight down.
		camera.transform.rotation = Quaternion.LookRotation(Vector3.down);
		return camera;
	}

	// The drop starts at the origin; the ten marks lie in a row to its east, the altar to its west and
	// the mosquito's patrol, with its view range, to its north.
	static void Level()
	{
		// The top face is at y = 0, and in this scene only the ground is on the MouseDetection
		// layer.
		Box("Ground", 0, -0.5f, 0, new Vector3(40, 1, 40), false).layer = LayerMask.NameToLayer("MouseDetection");

		GameObject player = new GameObject("Player") { tag = "Player" };
		// The default height of 2 around a centre at y 1 makes the player's box span y 0 to 2, and
		// x and z -0.5 to 0.5.
		player.AddComponent<CharacterController>().center = new Vector3(0, 1, 0);
		player.AddComponent<Animator>();
		PlayerControls controls = player.AddComponent<PlayerControls>();
		controls.bloodParticlesGO = Engine.Prefab("BloodParticles");
		controls.bloodParticlesGeneric = Engine.Prefab("BloodParticlesGeneric");
		controls.bloodStainPrefab = Engine.Prefab("BloodStain");
		controls.completionLevelSprites = Enumerable.Range(0, 10).Select(i => new Sprite("Completion" + i)).ToArray();

		for (int i = 0; i < 10; i++)
		{
			// Marks are centred at x = 1, 1.5 … 5.5, each 0.5 wide, so neighbours meet edge to
			// edge; the first starts at x 0.75, clear of the player.
			Box("LevelTrigger" + i, 1 + 0.5f * i, 0.5f, 0, new Vector3(0.5f, 1, 0.5f), true).tag = "LevelTrigger";
		}
		Box("Altar", -4, 0.5f, 0, new Vector3(2, 1, 2), true).tag = "Altar";

		GameObject mosquito = Box("Mosquito", -3, 0.5f, 4, new Vector3(0.6f, 0.6f, 0.6f), true);
		mosquito.tag = "Mosquito";
		mosquito.AddComponent<Animator>();
		// Parenting keeps the world position, so the range stays centred on the mosquito and spans
		// x -7 to 1 and z 2 to 6, away from the player's start.
		Box("ViewRange", -3, 0.5f, 4, new Vector3(8, 2, 4), true).AddComponent<Detector>().transform.parent = mosquito.transform;
		mosquito.AddComponent<MosquitoAI>().patrollingPoints = new[] { Point("PatrolA", -3, 0.5f, 4).transform, Point("PatrolB", 3, 0.5f, 4).transform };

		Sounds();
		new GameObject("LifeIndicatorInt").transform.localScale = new Vector3(2, 0.2f, 1);
		Add<Image>("LevelCompletion");
		UIManager ui = Add<UIManager>("UIManager");
		ui.restartPanel = new GameObject("RestartPanel");
		// Inactive panels are skipped by Find and tag searches until they are shown.
		ui.restartPanel.SetActive(false);
		ui.exitPanel = new GameObject("ExitPanel");
		ui.exitPanel.SetActive(false);

		Camera camera = MainCamera(0, 10, 0);
		camera.gameObject.AddComponent<SmoothFollow>().target = player.transform;
		EndLevelAnimation end = camera.gameObject.AddComponent<EndLevelAnimation>();
		end.path = new[] { Point("CameraPath0", 0, 12, 0), Point("CameraPath1", 3, 15, 0) };
		end.bloodLake = Point("BloodLake", 3, 0, 0);
		end.bloodLake.SetActive(false);
	}

	// Four nodes: the starting one at the origin, joined to (5, 0, 0), which is joined to (5, 0, 5)
	// and (10, 0, 0).
	static void GraphScene()
	{
		// All nodes get this one material; reading a renderer's material gives that renderer its
		// own copy and leaves the others unchanged.
		Material nodeMaterial = new Material(new Color(1, 1, 1, 1)) { name = "NodeMaterial" };
		GameObject[] nodes = new[] { Point("Node0", 0, 0, 0), Point("Node1", 5, 0, 0), Point("Node2", 5, 0, 5), Point("Node3", 10, 0, 0) };
		// links[i] lists the nodes joined to node i, and each link is given from both ends.
		int[][] links = { new[] { 1 }, new[] { 0, 2, 3 }, new[] { 1 }, new[] { 1 } };
		for (int i = 0; i < nodes.Length; i++)
		{
			nodes[i].tag = "Node";
			nodes[i].AddComponent<MeshRenderer>().material = nodeMaterial;
			GraphNode node = nodes[i].AddComponent<GraphNode>();
			node.isStartingNode = i == 0;
			node.connectedNodes = links[i].Select(l => nodes[l]).ToArray();
		}
		Add<Graph>("Graph");

		GameObject player = new GameObject("Player") { tag = "Player" };
		player.AddComponent<PlayerManager>().nodeMaterial = nodeMaterial;
		SplineController spline = player.AddComponent<SplineController>();
		spline.SplineRoot = new GameObject("Spline01");
		spline.Duration = 1f;
		// SplineController's Awake looks this component up; Awake runs at the next frame, so
		// adding it after the controller still works.
		player.AddComponent<SplineInterpolator>();

		Box("Ground", 5, -0.5f, 2, new Vector3(40, 1, 40), false);
		Camera camera = MainCamera(5, 20, 2);
		camera.gameObject.AddComponent<CameraMovement>();
		camera.gameObject.AddComponent<Zoomer>().zoomSpeed = 1f;
	}
}
