using UnityEngine;
using Xunit;

/// <summary>The rules of the sound manager and of the spline that the scenes rest on.</summary>
public class RuleTests
{
	[Fact]
	public void EachLoopStartsOnceAndStopsAlone()
	{
		Play.Load("MainMenu");
		SoundManager sounds = Play.Get<SoundManager>("SoundManager");
		string played = "";
		for (int i = 0; i < 5; i++)
		{
			sounds.StartBGM(SoundManager.ESoundTypes.LIQUIDOSTRISCIANTE, 1f);
			sounds.StartBGM(SoundManager.ESoundTypes.ZANZARA, 0.6f);
			played += Play.Run(1);
		}
		for (int i = 0; i < 5; i++)
		{
			sounds.StopBGM(SoundManager.ESoundTypes.ZANZARA);
			sounds.StartBGM(SoundManager.ESoundTypes.LIQUIDOSTRISCIANTE, 1f);
		}
		sounds.StopBGM(SoundManager.ESoundTypes.LIQUIDOSTRISCIANTE);
		played += Play.Run(1);
		Assert.Equal(1, Play.Count(played, "sound: play LIQUIDOSTRISCIANTE at 1, looping"));
		Assert.Equal(1, Play.Count(played, "sound: play ZANZARA at 0.6, looping"));
		Assert.Equal(1, Play.Count(played, "sound: stop ZANZARA"));
		Assert.Equal(1, Play.Count(played, "sound: stop LIQUIDOSTRISCIANTE"));
		Assert.True(played.IndexOf("stop ZANZARA") < played.IndexOf("stop LIQUIDOSTRISCIANTE"));
	}

	// Two points, from the starting node to its one neighbour, over the scene's Duration of 1 s.
	[Fact]
	public void SplineRunsThroughItsPointsOnceOrOverAndOver()
	{
		Play.Load("Graph");
		Transform player = GameObject.Find("Player").transform;
		Input.keysDown.Add(KeyCode.W);
		Play.Run(30);
		Assert.Equal(2.5f, player.position.x, 1);
		Play.Run(31);
		Assert.Equal(new Vector3(5, 0, 0), player.position);
		Play.Run(30);
		Assert.Equal(new Vector3(5, 0, 0), player.position);
		// W again, the mouse unmoved: a path of the one node that the player stands on.
		Input.keysDown.Add(KeyCode.W);
		Play.Run(70);
		Assert.Equal(new Vector3(5, 0, 0), player.position);

		Play.Load("Graph");
		player = GameObject.Find("Player").transform;
		player.GetComponent<SplineController>().WrapMode = eWrapMode.LOOP;
		Input.keysDown.Add(KeyCode.W);
		Play.Run(75);
		Assert.True(player.position.x > 0 && player.position.x < 2.5f);
	}
}
