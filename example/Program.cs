/*
 * Runs the game headless from standard input. It registers the scenes, loads the scene named by
 * the first argument, then echoes each line that is not blank or a # comment after "> " and runs
 * it as a command. Commands set Input state, call a UIManager method, print an object or step
 * frames, and only stepped frames make the input act.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The start: does the engine's part. Loads the first scene (MainMenu unless one is named) and runs
/// the commands read from standard input, one a line.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		Scenes.Register();
		Engine.Load(args.Length > 0 ? args[0] : "MainMenu");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#"))
				continue;
			Console.WriteLine("> " + line.Trim());
			try
			{
				if (!Run(words))
					Console.WriteLine("unknown command, skipped: " + words[0]);
			}
			catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
			{
				// A missing word, a bad number or an unknown key name lands here, so one bad line
				// is reported and the run goes on.
				Console.WriteLine("cannot read, skipped: " + line.Trim());
			}
		}
	}

	static bool Run(string[] words)
	{
		switch (words[0])
		{
			case "mouse":
				Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
				return true;
			case "hold":
			case "release":
				Input.leftButton = words[0] == "hold";
				return true;
			case "key":
				Input.keysDown.Add(Enum.Parse<KeyCode>(words[1]));
				return true;
			case "axis":
				// Every word between the command and the last forms the axis name, so "axis Mouse
				// X 0.5" sets "Mouse X" to 0.5.
				Input.axes[string.Join(" ", words[1..^1])] = float.Parse(words[^1]);
				return true;
			case "press":
				// Only a public method that takes no arguments is found, matched by its exact
				// name.
				MethodInfo button = typeof(UIManager).GetMethod(words[1], Type.EmptyTypes);
				if (UIManager.uiManager == null || button == null)
					Console.WriteLine("no such button here: " + words[1]);
				else
					button.Invoke(UIManager.uiManager, null);
				return true;
			case "run":
				for (int i = int.Parse(words[1]); i > 0; i--)
					Engine.Frame();
				return true;
			case "show":
				Show(string.Join(" ", words[1..]));
				return true;
		}
		return false;
	}

	static void Show(string name)
	{
		// Searches all objects, hidden ones too.
		GameObject shown = Engine.objects.FirstOrDefault(g => g.name == name);
		if (shown == null)
		{
			Console.WriteLine("no object " + name);
			return;
		}
		Transform t = shown.transform;
		Console.WriteLine($"{name}: active {shown.activeInHierarchy}, position {t.position}, euler {t.eulerAngles}, scale {t.localScale}");
		foreach (Component component in shown.GetComponents<Component>().Where(c => !(c is Transform)))
		{
			var fields = component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance);
			Console.WriteLine($"  {component.GetType().Name}: " + string.Join(", ", fields.Select(f => f.Name + " " + Format(f.GetValue(component)))));
		}
	}

	/// <summary>
	/// Engine objects print by name and collections other than strings item by item, so the
	/// mosquito's patrol points print as [PatrolA, PatrolB].
	/// </summary>
	static string Format(object value) => value switch
	{
		null => "null",
		UnityEngine.Object named => named.name,
		IEnumerable list when !(value is string) => "[" + string.Join(", ", list.Cast<object>().Select(Format)) + "]",
		_ => value.ToString()
	};
}
