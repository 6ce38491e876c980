/*
 * Checks the loader scene: launch counting, first-launch pref defaults, the logo fades and the
 * hand-off to the menu. The second case reloads with freshPrefs false so stored values carry over
 * between launches, then clears the version launch count to force a reset.
 */
using UnityEngine;
using Xunit;

public class SplashTests
{
	[Fact]
	public void SplashCountsTheLaunchFadesInAndLoadsTheMenuAtSixSeconds ()
	{
		World.Load ("LoaderScene");
		// A fresh launch counts 1 and seeds a rating countdown of 20 and control scheme 1.
		Assert.Equal (1, PlayerPrefs.GetInt (PrefKeys.numTimesLaunched));
		Assert.Equal (20, PlayerPrefs.GetInt (PrefKeys.numTimesUntilShowRating));
		Assert.Equal (1, PlayerPrefs.GetInt (PrefKeys.controlSchemeIndex));
		var loader = GameObject.Find ("Loader").GetComponent<LoaderScene> ();
		World.Run (1.4f);
		// At about 1.4 s jellyMat is fully opaque, while jellyMatSmall has not started fading in.
		Assert.Equal (1f, loader.jellyMat.color.a);
		Assert.Equal (0f, loader.jellyMatSmall.color.a);
		World.Run (1.2f);
		Assert.True (loader.emitter.emit);
		Assert.InRange (loader.jellyMat.color.a, .8f, .95f);
		World.Run (3.3f);
		// The indicator and fade plane appear at about 6 s, and the menu loads within 0.6 s after
		// that.
		Assert.False (LoadingIndicator.instance.indicatorTexture.enabled);
		World.Run (.2f);
		Assert.Equal ("LoaderScene", Application.loadedLevelName);
		Assert.True (LoadingIndicator.instance.indicatorTexture.enabled);
		Assert.True (FadePlane.instance.guiTexture.enabled);
		World.Run (.6f);
		Assert.Equal ("MenuScene", Application.loadedLevelName);
	}

	[Fact]
	public void OnlyTheFirstLaunchOfThisVersionWipesThePrefs ()
	{
		World.Load ("LoaderScene");
		PlayerPrefs.SetInt (PrefKeys.totalJumps, 7);
		PlayerPrefs.SetInt (PrefKeys.numTimesUntilShowRating, 3);
		// Relaunching without a wipe keeps earlier prefs and only raises the launch count to 2.
		World.Load ("LoaderScene", null, false);
		Assert.Equal (7, PlayerPrefs.GetInt (PrefKeys.totalJumps));
		Assert.Equal (3, PlayerPrefs.GetInt (PrefKeys.numTimesUntilShowRating));
		Assert.Equal (2, PlayerPrefs.GetInt (PrefKeys.numTimesLaunched));
		// A zero version launch count makes the next load act as this version's first launch, so
		// prefs are wiped and the count restarts at 1.
		PlayerPrefs.SetInt (PrefKeys.versionOhNineNumTimesLaunched, 0);
		World.Load ("LoaderScene", null, false);
		Assert.Equal (0, PlayerPrefs.GetInt (PrefKeys.totalJumps));
		Assert.Equal (1, PlayerPrefs.GetInt (PrefKeys.numTimesLaunched));
	}
}
