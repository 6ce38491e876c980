using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Runs the example's scenes on the engine stand-in, with prefs in a file of the tests' own.
static class World
{
	public const float Frame = 1f / 60f;

	static World ()
	{
		Environment.SetEnvironmentVariable ("PLAYERPREFS_FILE", Path.Combine (Path.GetTempPath (), "game-tests-playerprefs.txt"));
	}

	/// <summary>Fresh prefs (Cardboard controls, as the splash sets), the scene built, then its first frame
	/// (Start).
	/// beforeAwake runs once the scene's objects exist, before their Awake.</summary>
	public static void Load (string scene, Action beforeAwake = null, bool freshPrefs = true)
	{
		if (freshPrefs) {
			PlayerPrefs.DeleteAll ();
			PlayerPrefs.SetInt (PrefKeys.controlSchemeIndex, 1);
		}
		GameController.LevelData = null;
		Host.SceneBuilder = name => {
			Scenes.Build (name);
			if (beforeAwake != null)
				beforeAwake ();
		};
		Application.LoadLevel (scene);
		Host.Step (Frame);
		Host.SceneBuilder = Scenes.Build;
		Host.Step (Frame);
	}

	public static void Run (float seconds, float frame = Frame)
	{
		for (float t = 0; t < seconds; t += frame)
			Host.Step (frame);
	}

	public static string Log (Action action)
	{
		TextWriter console = Console.Out;
		var log = new StringWriter ();
		Console.SetOut (log);
		try {
			action ();
		} finally {
			Console.SetOut (console);
		}
		return log.ToString ();
	}

	/// <summary>A mouse press and release on the object, as the engine sends them.</summary>
	public static void Click (GameObject button)
	{
		button.SendMessage ("OnMouseDown");
		button.SendMessage ("OnMouseUp");
	}

	/// <summary>Holds an input axis for a number of frames, then releases it.</summary>
	public static void Hold (string axis, float value, int frames)
	{
		Input.SetAxis (axis, value);
		Run (frames * Frame - Frame / 2);
		Input.SetAxis (axis, 0);
	}

	public static bool Playing (string clipName)
	{
		return Array.Exists (AudioManager.Singleton.GetComponents<AudioSource> (), s => s.isPlaying && s.clip.name == clipName);
	}

	public static void Near (Vector3 expected, Vector3 actual)
	{
		Assert.True (Vector3.Distance (expected, actual) < .01f, "expected " + expected + ", got " + actual);
	}
}

/// <summary>Reads a value in every Update, inside the frame as the game's scripts do.</summary>
public class Probe : MonoBehaviour
{
	public Func<object> read;
	public List<object> seen = new List<object> ();

	public static Probe Watch (Func<object> read)
	{
		var probe = new GameObject ("Probe").AddComponent<Probe> ();
		probe.read = read;
		return probe;
	}

	void Update ()
	{
		seen.Add (read ());
	}
}
