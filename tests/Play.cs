using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the start's scenes as the start does: loads one by name, sets input, runs frames.</summary>
static class Play
{
	static StringWriter log;
	static int mark;

	// Loads the scene with no input and runs its first frame (Awake, Start).
	public static void Load(string scene)
	{
		Scenes.Register();
		Time.timeScale = 1f;
		Input.leftButton = false;
		Input.axes.Clear();
		Input.mousePosition = new Vector3(400, 300, 0);
		Console.SetOut(log = new StringWriter());
		Engine.Load(scene);
		Engine.Frame();
		mark = log.GetStringBuilder().Length;
	}

	// Runs frames, at most the given number, until the condition holds; returns what was printed
	// since the last call.
	public static string Run(int frames, Func<bool> until = null)
	{
		for (int i = 0; i < frames && (until == null || !until()); i++)
			Engine.Frame();
		string printed = log.ToString().Substring(mark);
		mark = log.GetStringBuilder().Length;
		return printed;
	}

	public static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
	public static int Count(string text, string part) => text.Split(part).Length - 1;
}
