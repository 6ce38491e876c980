// The start: does the engine's part for the game. It registers the scene builder, loads the first
// scene and steps frames at 1/60 s, moving the head and the falling player as a player and the
// missing player physics would, along the Cardboard path; then prints a summary read from the objects.
using System;
using System.Collections.Generic;
using UnityEngine;

static class Program
{
	/// <summary>
	/// Each HUD event text that RunUntil sees, in order; a text is added only when it differs from
	/// the last one added, so an event seen again later appears twice.
	/// </summary>
	static readonly List<string> hudEvents = new List<string> ();

	static void Main ()
	{
		Host.SceneBuilder = Scenes.Build;
		Application.LoadLevel ("LoaderScene");
		// Waits up to 10 s, about 600 steps of 1/60 s, for the loader to move on by itself;
		// otherwise a TimeoutException stops the run.
		RunUntil (() => Application.loadedLevelName == "MenuScene", 10f);
		Run (3f);
		Console.WriteLine ("[host] the head turns onto the Cardboard play button");
		// Turning the head toward the play object is the only input given; from here the scenes
		// must reach GameplayScene on their own.
		GameObject.Find ("Head").transform.LookAt (GameObject.Find ("CardboardPlay").transform);
		RunUntil (() => Application.loadedLevelName == "GameplayScene", 10f);
		Console.WriteLine ("[host] the gaze holds on the jump panel as the view tilts down");
		RunUntil (() => !CardboardManager.singleton.clickToStartUI.activeSelf, 10f);
		Console.WriteLine ("[host] the jump: the player falls through a plate and a bird");
		// The host sets the fall speed itself; at 25 units/s from y 200 the player would pass y
		// 110 after 3.6 s if nothing slowed it.
		Player.singleton.rigidbody.velocity = new Vector3 (0, -25, 0);
		RunUntil (() => Player.singleton.transform.position.y < 110f, 20f);
		Console.WriteLine ("[host] the player steers into the bird's path");
		Vector3 bird = GameObject.Find ("Bird").transform.position;
		// Keeping y at 110 but taking the bird's x and z puts the rest of the fall straight
		// through the bird at y 100.
		Player.singleton.transform.position = new Vector3 (bird.x, 110f, bird.z);
		RunUntil (() => Player.singleton.transform.position.y < 60f, 20f);
		Console.WriteLine ("[host] the landing: GameController.EndGame(true)");
		Player.singleton.rigidbody.velocity = Vector3.zero;
		GameController.singleton.EndGame (true);
		Run (1f);
		var over = (GameOverScreen)GameController.singleton.gameOverScreen;
		string score = over.score.text, details = over.scoreDetails.text, header = over.header.text;
		Console.WriteLine ("[host] the gaze holds on the next-level panel");
		int scenes = Scenes.Loaded.Count;
		// Done as soon as any scene beyond the count taken just before has been built.
		RunUntil (() => Scenes.Loaded.Count > scenes, 10f);
		string nextLevel = PlayerPrefs.GetString (PrefKeys.nextCardboardLevelName);
		Run (.5f);
		Application.Quit ();

		Console.WriteLine ();
		Console.WriteLine ("Summary");
		Console.WriteLine ("  scenes loaded:      " + string.Join (" -> ", Scenes.Loaded));
		Console.WriteLine ("  next Cardboard level: " + nextLevel);
		Console.WriteLine ("  game over:          " + header + " | " + score + " | " + details);
		Console.WriteLine ("  HUD events shown:   " + string.Join (", ", hudEvents));
		Console.WriteLine ("  TotalJumps " + PlayerData.TotalJumps + ", TotalPoints " + PlayerData.TotalPoints + ", numTimesLaunched " + PlayerPrefs.GetInt (PrefKeys.numTimesLaunched));
	}

	static void Run (float seconds)
	{
		RunUntil (() => false, seconds, false);
	}

	static void RunUntil (Func<bool> done, float seconds, bool mustHappen = true)
	{
		// Float steps make the count about seconds times 60; 10 s gives roughly 600 steps.
		for (float t = 0; t < seconds; t += 1f / 60f) {
			Host.Step (1f / 60f);
			if (HUD.singleton && HUD.singleton.eventText.text != "" && (hudEvents.Count == 0 || hudEvents [hudEvents.Count - 1] != HUD.singleton.eventText.text))
				hudEvents.Add (HUD.singleton.eventText.text);
			// Checked after each step, so even a condition that is already true costs one frame.
			if (done ())
				return;
		}
		if (mustHappen)
			throw new TimeoutException ("The game did not get there in " + seconds + " s.");
	}
}
