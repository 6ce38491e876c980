/*
 * Fades two looping tracks toward their target volumes. The switch methods set one target to 1 and
 * the other to 0. Update then moves each volume toward its target by fadeSpeed per unscaled
 * second, so fades go on while time is paused. Passing immediate jumps both volumes straight to
 * their targets.
 */
using UnityEngine;

//the menu's two music tracks, faded between main menu and level select
public class MenuAudio : MonoBehaviour
{
	//a looping track whose volume follows TargetVolume
	[System.Serializable]
	public class Music
	{
		public AudioSource source;
		public float TargetVolume;
		
		public void Follow (float maxStep)
		{
			source.volume = Mathf.MoveTowards (source.volume, TargetVolume, maxStep);
			// A track starts as soon as its target rises above zero, even while its volume is
			// still near zero.
			if (TargetVolume > 0f && !source.isPlaying)
				source.Play ();
		}
	}
	
	public static MenuAudio instance;
	
	public AudioClip setupClip;
	public Music mainMenuMusic = new Music ();
	public Music levelSelectMusic = new Music ();
	public float fadeSpeed = 1f;
	
	void Awake ()
	{
		instance = this;
	}
	
	void Update ()
	{
		mainMenuMusic.Follow (Time.unscaledDeltaTime * fadeSpeed);
		levelSelectMusic.Follow (Time.unscaledDeltaTime * fadeSpeed);
	}
	
	public void FadeMusic ()
	{
		mainMenuMusic.TargetVolume = 0f;
		levelSelectMusic.TargetVolume = 0f;
	}
	
	public void SwitchToMainMenuAudio (bool immediate)
	{
		SwitchTo (mainMenuMusic, levelSelectMusic, immediate);
	}
	
	public void SwitchToLevelSelectMusic (bool immediate)
	{
		SwitchTo (levelSelectMusic, mainMenuMusic, immediate);
	}
	
	private void SwitchTo (Music on, Music off, bool immediate)
	{
		on.TargetVolume = 1f;
		off.TargetVolume = 0f;
		if (immediate) {
			on.Follow (1f);
			off.Follow (1f);
		}
	}
}
