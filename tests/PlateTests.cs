/*
 * Checks plates and birds in the gameplay scene. Each case moves the player onto an object, steps
 * frames and reads the Player, HUD, camera, post-effects and audio. Accelerator, decelerator and
 * bearhug plates change player state for a timed span and then remove themselves. A bird hit
 * scores a stunt and throws confetti, and an untouched bird patrols back and forth.
 */
using UnityEngine;
using Xunit;

public class PlateTests
{
	[Fact]
	public void AcceleratorPlateOverridesDragUntilItsTimeRunsOut ()
	{
		World.Load ("GameplayScene");
		var plate = GameObject.Find ("AcceleratorPlate").GetComponent<AcceleratorPlate> ();
		// Placing the player on the plate triggers it within 0.1 s.
		Player.singleton.transform.position = plate.transform.position;
		World.Run (.1f);
		// The accelerator overrides air drag with 0.2, counts a plate, turns on motion blur, plays
		// its sound and hides the plate.
		Assert.Equal (.2f, Player.singleton.dragYInAirOverride);
		Assert.Equal (1, GameController.singleton.levelScore.plateCount);
		Assert.True (PostEffectsQualityManager.Singleton.motionBlur.enabled);
		Assert.True (World.Playing ("accelPlateHit"));
		Assert.False (plate.renderer.enabled);
		World.Run (2f);
		// About 2 s later the override is back to −1 and the blur is off, while the camera is
		// still shaking.
		Assert.Equal (-1f, Player.singleton.dragYInAirOverride);
		Assert.False (Player.singleton.hasAcceleratorPlate);
		Assert.False (PostEffectsQualityManager.Singleton.motionBlur.enabled);
		Assert.NotEqual (Vector3.zero, PlayerCamera.singleton.transform.localPosition);
		World.Run (.5f);
		// Unity's bool conversion of a destroyed object is false, so this shows the plate was
		// destroyed once its effects ended.
		Assert.False (plate);
		Assert.Equal (Vector3.zero, PlayerCamera.singleton.transform.localPosition);
	}

	[Fact]
	public void DeceleratorPlateUsesItsOwnDragAndTheBlurEndsWithTheGame ()
	{
		World.Load ("GameplayScene");
		var plate = GameObject.Find ("AcceleratorPlate").GetComponent<AcceleratorPlate> ();
		// Flagged as a decelerator, the same plate uses drag 3 and its own hit sound.
		plate.isDecelleratorPlate = true;
		Player.singleton.transform.position = plate.transform.position;
		World.Run (.1f);
		Assert.Equal (3f, Player.singleton.dragYInAirOverride);
		Assert.True (World.Playing ("decelPlateHit"));
		// EndGame switches the blur off at once, before the plate's time runs out.
		GameController.singleton.EndGame (true);
		Assert.False (PostEffectsQualityManager.Singleton.motionBlur.enabled);
	}

	[Fact]
	public void BearhugPlateHoldsTheHugForItsDuration ()
	{
		World.Load ("GameplayScene");
		Player.singleton.transform.position = GameObject.Find ("BearhugPlate").transform.position;
		World.Run (.1f);
		Assert.True (Player.singleton.hasBearhugPlate);
		Assert.Equal ("BearhugBegin", HUD.singleton.eventText.text);
		Assert.True (World.Playing ("bearStart"));
		// The hug ends within about 3.1 s, and the plate object is gone 0.5 s after that.
		World.Run (3f);
		Assert.False (Player.singleton.hasBearhugPlate);
		Assert.Equal ("BearhugEnd", HUD.singleton.eventText.text);
		World.Run (.5f);
		Assert.Null (GameObject.Find ("BearhugPlate"));
	}

	[Fact]
	public void HittingABirdScoresAStuntThrowsConfettiAndShakesTheCamera ()
	{
		World.Load ("GameplayScene");
		GameObject bird = GameObject.Find ("Bird");
		// The player is given downward velocity and then placed on the bird.
		Player.singleton.rigidbody.velocity = new Vector3 (0, -10, 0);
		Player.singleton.transform.position = bird.transform.position;
		World.Run (.05f);
		// The bird hit adds 5000 stunt points, destroys the bird and starts a camera shake.
		Assert.Equal (5000, GameController.singleton.levelScore.stunts);
		Assert.Equal ("StuntBird", HUD.singleton.eventText.text);
		Assert.True (World.Playing ("birdDeath") && World.Playing ("birdAward"));
		Assert.False (bird);
		Assert.NotEqual (Vector3.zero, PlayerCamera.singleton.transform.localPosition);
		Transform confetti = GameObject.Find ("BirdstrikeConfetti(Clone)").transform;
		// The burst holds 20 pieces and is parented to levelTransform, so it moves with the level.
		Assert.Equal (20, confetti.childCount);
		Assert.Same (GameController.singleton.levelTransform, confetti.parent);
		Transform piece = GameObject.Find ("ConfettiPiece(Clone)").transform;
		float height = piece.localPosition.y;
		World.Run (.5f);
		// Pieces fall more than 5 units in 0.5 s, the shake has settled by then, and the confetti
		// is destroyed within 2 s of the hit.
		Assert.True (piece.localPosition.y < height - 5f);
		Assert.Equal (Vector3.zero, PlayerCamera.singleton.transform.localPosition);
		World.Run (1.5f);
		Assert.False (confetti);
	}

	[Fact]
	public void TheBirdTurnsAroundEveryHundredUnits ()
	{
		World.Load ("GameplayScene");
		Transform bird = GameObject.Find ("Bird").transform;
		// At 17.8 s the bird is near x = 100; 2 s later it is back near x = 89 to 91 and faces −x.
		World.Run (17.8f);
		Assert.InRange (bird.position.x, 98f, 100.5f);
		World.Run (2f);
		Assert.InRange (bird.position.x, 88f, 91f);
		World.Near (new Vector3 (-1, 0, 0), bird.right);
	}
}
