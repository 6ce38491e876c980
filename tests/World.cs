using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior (DisableTestParallelization = true)]

// Runs the example's scenes on the engine stand-in, with prefs in a file of the tests' own.
static class World
{
	public const float Frame = 1f / 60f;

	static World ()
	{
		Environment.SetEnvironmentVariable ("PLAYERPREFS_FILE", Path.Combine (Path.GetTempPath (), "game-tests-playerprefs.txt"));
		Host.SceneBuilder = Scenes.Build;
	}

	/// <summary>Fresh prefs and input, then the scene loaded and one frame run.</summary>
	public static void Load (string scene)
	{
		PlayerPrefs.DeleteAll ();
		PlayerPrefs.SetInt (PrefKeys.controlSchemeIndex, 1);
		Time.timeScale = 1f;
		GameController.LevelData = null;
		Application.LoadLevel (scene);
		Host.Step (Frame);
	}

	public static void Run (float seconds)
	{
		for (float t = 0; t < seconds; t += Frame)
			Host.Step (Frame);
	}
}
