/*
 * Checks the gameplay scene's music and its adaptive quality. Each case loads the scene through
 * World.Load, sometimes changing level data or prefs in the hook that runs before Awake, then
 * drives frames with World.Run and reads Time.timeScale, the music AudioSource, QualitySettings
 * and PlayerPrefs.
 */
using UnityEngine;
using Xunit;

public class GameTests
{
	[Fact]
	public void GameMusicPlaysTheLevelsTrackQuietensWhilePausedAndStopsAtTheEnd ()
	{
		// The lambda runs once the scene's objects exist but before any Awake, so the level's
		// music index is already 1 when the scene starts up.
		World.Load ("GameplayScene", () => GameObject.Find ("GameController").GetComponent<GameController> ().level.level_music_index = 1);
		AudioSource music = GameMusic.singleton.audio;
		Assert.Equal ("gameMusic1", music.clip.name);
		Assert.True (music.isPlaying);
		GameController.singleton.PauseGame (true);
		Assert.Equal (0f, Time.timeScale);
		// Pausing stops time and lowers the music to 0.33 volume; unpausing restores both to 1.
		Assert.Equal (.33f, music.volume);
		GameController.singleton.PauseGame (false);
		Assert.Equal (1f, Time.timeScale);
		Assert.Equal (1f, music.volume);
		GameController.singleton.EndGame (false);
		Assert.False (music.isPlaying);
	}

	[Fact]
	public void GameMusicFallsBackToTheFirstTrackAndStaysOffWhenMusicIsOff ()
	{
		// Index 2 has no track, so a warning is logged and gameMusic0 plays instead; World.Log
		// captures console output during the load.
		string log = World.Log (() => World.Load ("GameplayScene", () => GameObject.Find ("GameController").GetComponent<GameController> ().level.level_music_index = 2));
		Assert.Contains ("Game music 2 is out of range!", log);
		Assert.Equal ("gameMusic0", GameMusic.singleton.audio.clip.name);
		// The musicIndex pref is written after World.Load's fresh-prefs reset and before Awake, so
		// the scene starts with music off and the source never plays.
		World.Load ("GameplayScene", () => PlayerPrefs.SetInt (PrefKeys.musicIndex, 1));
		Assert.False (GameMusic.singleton.audio.isPlaying);
	}

	[Fact]
	public void QualityDropsOnlyOnTheLastCheckOfASlowGameThenAdaptionEnds ()
	{
		World.Load ("GameplayScene");
		QualitySettings.SetQualityLevel (5);
		// Steps of 0.05 s simulate a slow game at 20 frames a second; after about 158 of them the
		// quality is still 5, and it drops to 2 only within the next 0.4 s.
		World.Run (7.9f, .05f);
		Assert.Equal (5, QualitySettings.GetQualityLevel ());
		World.Run (.4f, .05f);
		Assert.Equal (2, QualitySettings.GetQualityLevel ());
		Assert.Equal (2, PlayerPrefs.GetInt (PrefKeys.qualityLevel));
		// Once it has acted, the QualityAdaption component removes itself, so no further changes
		// happen.
		Assert.Null (GameObject.Find ("QualityAdaption").GetComponent<QualityAdaption> ());
	}
}
