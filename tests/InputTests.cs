/*
 * Checks how GameInput turns axes, touches, on-screen button flags, tilt and head rotation into
 * actions. Most cases load the gameplay scene, wait past the post-load gate with World.Run, then
 * change Input or GamePlayScreen state. Results are read from GameInput directly, or through a
 * Probe that samples a value inside every Update, as the game's scripts see it.
 */
using UnityEngine;
using Xunit;

public class InputTests
{
	[Fact]
	public void ActionsFireOnlyOnTheFirstFrameTheyAreHeld ()
	{
		World.Load ("GameplayScene");
		// Waiting 0.2 s lets the window after loading, in which input is ignored, run out.
		World.Run (.2f);
		Probe probe = Probe.Watch (() => GameInput.Jump);
		// Hold runs 3 × Frame − Frame/2 = 2.5 frames of time, which is exactly 3 steps; Jump
		// reports true only on the first.
		World.Hold ("Jump", 1, 3);
		Assert.Equal (new object[] { true, false, false }, probe.seen);
	}

	[Fact]
	public void InputIsIgnoredJustAfterALevelLoads ()
	{
		Probe probe = null;
		// Jump is already held when the scene loads, so any true must come from the gate lifting,
		// not from a new press.
		Input.SetAxis ("Jump", 1);
		// Creating the probe in the before-Awake hook makes it record from the scene's first
		// frame.
		World.Load ("GameplayScene", () => probe = Probe.Watch (() => GameInput.Jump));
		World.Run (.3f);
		Input.SetAxis ("Jump", 0);
		// The single true lands between sample 5 and sample 12, about 0.08 to 0.2 s after loading
		// at 60 frames a second, even though Jump stays held the whole time.
		Assert.InRange (probe.seen.IndexOf (true), 5, 12);
		Assert.Single (probe.seen, true);
	}

	[Fact]
	public void OnScreenButtonsFireOnceAndWaitForTheirButtonToArrive ()
	{
		World.Load ("GameplayScene");
		World.Run (.2f);
		Probe probe = Probe.Watch (() => GameInput.ThumbsUp + " " + GameInput.Graffiti + " " + GameInput.Parachute);
		GamePlayScreen.ThumbUp = true;
		GamePlayScreen.Parachute = true;
		// Just under two frames gives exactly two steps, because the loop stops before a third.
		World.Run (2 * World.Frame - .001f);
		// ThumbsUp fires on one frame only. Parachute is not reported, and its flag stays set,
		// because its HUD texture has not arrived.
		Assert.Equal (new object[] { "True False False", "False False False" }, probe.seen);
		Assert.True (GamePlayScreen.Parachute);
		GamePlayScreen.Graffiti = true;
		// Graffiti likewise waits for graffitiGUITextureArrived; once that is set, it fires and
		// the HUD graffiti object scales to (1, 30, 30).
		GameController.singleton.graffitiGUITextureArrived = true;
		World.Run (.5f);
		Assert.Contains ("False True False", probe.seen);
		World.Near (new Vector3 (1, 30, 30), HUD.singleton.GraffitiObject.transform.localScale);
		GameController.singleton.parachuteGUITextureArrived = true;
		// One frame after the parachute texture arrives, the pending Parachute flag fires, is
		// cleared, and the graffiti object is hidden.
		World.Run (World.Frame);
		Assert.Equal ("False False True", probe.seen [probe.seen.Count - 1]);
		Assert.False (GamePlayScreen.Parachute);
		Assert.False (HUD.singleton.GraffitiObject.activeSelf);
	}

	[Fact]
	public void ATouchOutsideTheBottomLeftTakesTheLookFingerUntilItLifts ()
	{
		World.Load ("GameplayScene");
		GameInput input = GameInput.singleton;
		// A touch at (100, 100) falls in the bottom-left area, so it never becomes the look
		// finger.
		Input.touches = new[] { new Touch { fingerId = 1, position = new Vector2 (100, 100) } };
		World.Run (.3f);
		Assert.False (input.lookControlFingerDown);
		// A touch at (1000, 500) lies outside that area, so finger 3 takes the look control on the
		// next frame.
		Input.touches = new[] { new Touch { fingerId = 3, position = new Vector2 (1000, 500) } };
		Host.Step (World.Frame);
		Assert.True (input.lookControlFingerDown);
		Assert.Equal (3, input.lookFingerID);
		// Ending the touch frees the look control and resets lookFingerID to −1.
		Input.touches [0].phase = TouchPhase.Ended;
		Host.Step (World.Frame);
		Input.touches = new Touch[0];
		Assert.False (input.lookControlFingerDown);
		Assert.Equal (-1, input.lookFingerID);
	}

	[Fact]
	public void TiltSteersFromThePoseCalibratedAtTheJump ()
	{
		World.Load ("GameplayScene", () => {
			PlayerPrefs.SetInt (PrefKeys.controlSchemeIndex, 0);
			PlayerPrefs.SetInt (PrefKeys.useAccelerometerMove, 1);
		});
		// This reading is taken as the neutral pose when CardboardClick jumps, so it maps to zero
		// horizontal and vertical.
		Input.acceleration = new Vector3 (.1f, .3f, -1f);
		TapToJumpScreen.singleton.CardboardClick ();
		World.Run (.3f);
		Assert.Equal (0f, GameInput.Horizontal, 3);
		Assert.Equal (0f, GameInput.Vertical, 3);
		// Moving x by 0.2 from the calibrated pose steers about 0.196 to the side.
		Input.acceleration = new Vector3 (.3f, .3f, -1f);
		Host.Step (World.Frame);
		Assert.Equal (.196f, GameInput.Horizontal, 3);
		// Input.acceleration is static, so it is reset to keep later cases level.
		Input.acceleration = Vector3.zero;
	}

	[Fact]
	public void WithCardboardTheHeadsDirectionSteers ()
	{
		World.Load ("GameplayScene");
		// With control scheme 1 from World.Load, after 4.6 s a 30° yaw of the center camera steers
		// as (sin 30°, cos 30°) = (0.5, 0.87).
		World.Run (4.6f);
		CardboardManager.singleton.centerCamera.transform.localRotation = Quaternion.Euler (0, 30, 0);
		Assert.Equal (.5f, GameInput.Horizontal, 2);
		Assert.Equal (.87f, GameInput.Vertical, 2);
	}
}
