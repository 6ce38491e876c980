/*
 * Plays a clip on the first idle AudioSource of its own object and returns that source for the
 * caller to adjust or stop.
 */
using UnityEngine;

//plays sound effects on a pool of audio sources
public class AudioManager : MonoBehaviour
{
	public static AudioManager Singleton;
	
	void Awake ()
	{
		Singleton = this;
	}
	
	public AudioSource Play (AudioClip clip)
	{
		return Play (clip, 1f, 1f, false);
	}
	
	public AudioSource Play (AudioClip clip, float volume, float pitch, bool loop)
	{
		AudioSource source = null;
		// The pool grows by one source only when every source already on the object is playing.
		foreach (AudioSource s in GetComponents<AudioSource>()) {
			if (!s.isPlaying) {
				source = s;
				break;
			}
		}
		if (source == null)
			source = gameObject.AddComponent<AudioSource> ();
		
		source.clip = clip;
		source.volume = volume;
		source.pitch = pitch;
		source.loop = loop;
		source.Play ();
		return source;
	}
}
