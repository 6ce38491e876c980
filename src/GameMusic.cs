/*
 * Plays one looping-independent background clip per level, picked by the level's music index,
 * stops it when the game ends and lowers it while paused. The handlers are subscribed to the
 * controller's events in Start and removed in OnDestroy.
 */
using UnityEngine;

//plays music for the game
public class GameMusic : MonoBehaviour
{

	public AudioClip[] gameMusics;

	public static GameMusic singleton;

	void Awake ()
	{
		// The first instance keeps the singleton.
		if (singleton == null) {
			singleton = this;
		}
		AudioListener.volume = Options.Volume.Value;
	}

	//plays the music when the level loads
	void Start ()
	{
		// Subscribed before the music check, so end and pause handling stays attached even with
		// music off.
		GameController.singleton.GameEndEvent += EndGameHandler;
		GameController.singleton.GamePauseEvent += PauseGameHandler;
		
		if (Options.MusicEnabled == false)
			return;
		int index = GameController.singleton.level.level_music_index;
		if (index >= gameMusics.Length) {
			Debug.LogError ("Game music " + GameController.singleton.level.level_music_index + " is out of range!");
		}
		
		// An index past the array logs an error above and falls back to the first clip.
		audio.clip = index >= gameMusics.Length ? gameMusics [0] : gameMusics [index];
		audio.Play ();
	}
	
	void EndGameHandler (bool success)
	{
		audio.Stop ();
	}
	
	void PauseGameHandler (bool gamePaused)
	{
		// Paused play drops the source to a third of full volume.
		audio.volume = gamePaused ? 0.33f : 1f;
	}

	void OnDestroy ()
	{
		if (GameController.singleton != null) {
			GameController.singleton.GameEndEvent -= EndGameHandler;
			GameController.singleton.GamePauseEvent -= PauseGameHandler;
		}
	}
}
