using UnityEngine;
using Xunit;

public class PlateTests
{
	[Fact]
	public void AcceleratorPlateOverridesDragUntilItsTimeRunsOut ()
	{
		World.Load ("GameplayScene");
		var plate = GameObject.Find ("AcceleratorPlate").GetComponent<AcceleratorPlate> ();
		Player.singleton.transform.position = plate.transform.position;
		World.Run (.1f);
		Assert.Equal (.2f, Player.singleton.dragYInAirOverride);
		Assert.Equal (1, GameController.singleton.levelScore.plateCount);
		Assert.True (PostEffectsQualityManager.Singleton.motionBlur.enabled);
		Assert.False (plate.renderer.enabled);
		World.Run (2f);
		Assert.Equal (-1f, Player.singleton.dragYInAirOverride);
		Assert.False (Player.singleton.hasAcceleratorPlate);
		Assert.False (PostEffectsQualityManager.Singleton.motionBlur.enabled);
		World.Run (.5f);
		Assert.False (plate);
	}
}
