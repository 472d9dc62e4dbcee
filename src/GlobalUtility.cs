/*
 * Keeps a level number in a static field that scene loads do not reset.
 */
using UnityEngine;

public static class GlobalUtility {

	/// <summary>
	/// Starts at 0 until set; UIManager.NewGame sets it to 1.
	/// </summary>
	public static int currentLevel;

}
