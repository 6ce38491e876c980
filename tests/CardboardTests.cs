/*
 * These tests check the gaze-driven Cardboard interface in the gameplay and menu scenes: the
 * opening tilt that leads into the jump, the cursor ring that fills while the head rests on a
 * target, the restart, next-level and quit panels, and the UI that follows the head. Each test
 * loads a scene with World.Load and moves time forward with World.Run or Host.Step. It turns the
 * head by setting the center camera's transform. It then asserts on objects found by name, on
 * PlayerPrefs and on the loaded level name.
 */
using UnityEngine;
using Xunit;

public class CardboardTests
{
	[Fact]
	public void TheViewTiltsOntoTheJumpPanelWhoseGazeClickStartsTheJump ()
	{
		World.Load ("GameplayScene");
		CardboardManager manager = CardboardManager.singleton;
		Assert.True (manager.clickToStartUI.activeSelf);
		Assert.True (manager.showLevelNameUI.activeSelf);
		World.Run (1f);
		// One second in, the camera is pitched down to about 15 degrees, and the range leaves room
		// for frame timing.
		Assert.InRange (manager.centerCamera.transform.localEulerAngles.x, 14f, 16f);
		World.Run (2.5f);
		Assert.False (manager.clickToStartUI.activeSelf);
		Assert.False (manager.cursor.activeSelf);
		Assert.Equal (1, PlayerPrefs.GetInt (PrefKeys.tapToJumpSeenBefore));
		World.Run (1.1f);
		// At 4.6 seconds the view is level again, so forward has no vertical part to three decimal
		// places.
		Assert.Equal (0f, manager.centerCamera.transform.forward.y, 3);
	}

	[Fact]
	public void AHeldGazeFillsTheRingAndClicksOnceAndLookingAwayResetsIt ()
	{
		World.Load ("GameplayScene");
		World.Run (4.6f);
		CardboardManager manager = CardboardManager.singleton;
		Transform head = manager.centerCamera.transform;
		head.LookAt (GameObject.Find ("LevelNameButton").transform);
		string log = World.Log (() => World.Run (.5f));
		Assert.InRange (manager.cursorTimerRenderer.material.GetFloat ("_Cutoff"), .45f, .55f);
		// The log covers the whole 2.5 seconds of held gaze, so a count of exactly one click shows
		// that the ring does not fire again while the gaze stays put.
		log += World.Log (() => World.Run (2f));
		Assert.Equal (1, log.Split ("click").Length - 1);
		head.LookAt (head.position + Vector3.up);
		World.Run (World.Frame);
		// A single frame of looking away empties the ring back to a cutoff of 1.
		Assert.Equal (1f, manager.cursorTimerRenderer.material.GetFloat ("_Cutoff"));
		PlayerPrefs.SetString (PrefKeys.nextCardboardLevelName, "i239");
		Application.Quit ();
		Assert.Equal ("", PlayerPrefs.GetString (PrefKeys.nextCardboardLevelName));
	}

	[Fact]
	public void TheMenuCursorRingFillsWhileTheHeadLooksAtAnything ()
	{
		World.Load ("MenuScene");
		var ring = GameObject.Find ("CursorTimer").GetComponent<CursorController> ();
		ring.cam.transform.LookAt (GameObject.Find ("CardboardPlay").transform);
		World.Run (1f);
		Assert.InRange (ring.cursorTimerRenderer.material.GetFloat ("_Cutoff"), .45f, .55f);
		// The head turns away from every target here, so the ring must reset even in the menu
		// scene.
		ring.cam.transform.LookAt (Vector3.down);
		World.Run (World.Frame);
		Assert.Equal (1f, ring.cursorTimerRenderer.material.GetFloat ("_Cutoff"));
	}

	[Fact]
	public void RestartNextLevelAndQuitPanelsDoWhatTheySay ()
	{
		World.Load ("GameplayScene");
		int loads = Scenes.Loaded.Count;
		Gaze ("ClickToRestartButton");
		Assert.Equal (loads + 1, Scenes.Loaded.Count);
		Assert.Equal ("GameplayScene", Application.loadedLevelName);

		// The next-level cases end the game as a success and send OnClick straight to the button
		// instead of gazing. One frame is then stepped before the prefs and the scene count are
		// read.
		PlayerPrefs.SetString (PrefKeys.nextCardboardLevelName, "i392");
		GameController.singleton.EndGame (true);
		GameObject.Find ("ClickToNextLevelButton").SendMessage ("OnClick");
		Host.Step (World.Frame);
		Assert.Equal ("i239", PlayerPrefs.GetString (PrefKeys.nextCardboardLevelName));
		Assert.Equal (loads + 2, Scenes.Loaded.Count);

		PlayerPrefs.SetString (PrefKeys.nextCardboardLevelName, "i372");
		GameController.singleton.EndGame (true);
		GameObject.Find ("ClickToNextLevelButton").SendMessage ("OnClick");
		Host.Step (World.Frame);
		Assert.Equal ("MenuScene", Application.loadedLevelName);

		World.Load ("GameplayScene");
		Gaze ("ClickToQuitButton");
		Assert.Equal ("MenuScene", Application.loadedLevelName);

		World.Load ("GameplayScene");
		GameController.singleton.EndGame (false);
		// With fullAppQuit set, the quit button exits the application instead of loading MenuScene
		// as in the case above.
		GameObject.Find ("ClickToQuitButton").GetComponent<CardboardClickToQuit> ().fullAppQuit = true;
		GameObject.Find ("ClickToQuitButton").SendMessage ("OnClick");
		Assert.True (Host.HasQuit);
	}

	// After a failed jump, the head turns at the button and holds still for the trigger time.
	static void Gaze (string button)
	{
		// Running 4.6 seconds first lets the opening tilt and the jump start finish, as timed in
		// the first test, before the jump is ended.
		World.Run (4.6f);
		GameController.singleton.EndGame (false);
		CardboardManager.singleton.centerCamera.transform.LookAt (GameObject.Find (button).transform);
		World.Run (CardboardManager.singleton.triggerTime + .5f);
	}

	[Fact]
	public void TheUIFollowsTheHeadsPositionAndYaw ()
	{
		World.Load ("GameplayScene");
		World.Run (4.6f);
		Transform head = CardboardManager.singleton.centerCamera.transform;
		Transform root = GameObject.Find ("UIRoot").transform;
		head.localRotation = Quaternion.Euler (30, 90, 0);
		World.Run (World.Frame);
		// The head's 30-degree pitch is dropped, so the root turns only by the 90-degree yaw.
		World.Near (new Vector3 (0, 90, 0), root.eulerAngles);
		World.Near (head.position, root.position);
		World.Near (root.position + new Vector3 (6, 2, 0), HUD.singleton.transform.position);
		World.Near ((HUD.singleton.transform.position - root.position).normalized, HUD.singleton.transform.forward);
		Assert.Equal (90f, GameObject.Find ("Body").transform.localEulerAngles.y, 2);
		Transform text = GameObject.Find ("LevelNameText").transform;
		World.Near ((head.position - text.position).normalized, text.forward);
		GameObject panel = CardboardManager.singleton.clickToNextLevel;
		panel.SetActive (true);
		World.Near (root.position + new Vector3 (5, 0, 0), panel.transform.position);
		World.Near (new Vector3 (1, 0, 0), panel.transform.forward);
	}
}
