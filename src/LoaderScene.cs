/*
 * Runs the startup splash sequence. Awake sets the frame rate, screen sleep, material render state
 * and launch counters in PlayerPrefs. The Start coroutine then plays a random voice-over, fades
 * the two jelly materials in and out, starts the particle emitter and, after timed waits, fades
 * the screen and loads the menu through the loading scene. The fades run as parallel coroutines
 * that write the materials' alpha, and the loading flag keeps the load from starting twice.
 */
using UnityEngine;
using System;
using System.Collections;

public class LoaderScene : MonoBehaviour 
{
	public ParticleEmitter emitter;

		//MATERIALS
	public Material flaskMat;
	public Material jellyMat;
	public Material jellyMatSmall;
	
	//VOs
	public AudioClip[] splashVOs;
	public AudioClip backgroundAudio;
	
	//to prevent double loading levels
	private bool loading;

	void OnDestroy()
	{
		// Both jelly materials are left fully transparent, matching the state Awake sets them to.
		jellyMat.color = new Color(1, 1, 1, 0);
		jellyMatSmall.color = new Color(1, 1, 1, 0);
	}

	void Awake()
	{
		Application.targetFrameRate=60;
		// -1 is SleepTimeout.NeverSleep, which keeps the screen on.
		Screen.sleepTimeout = -1;

		flaskMat.renderQueue = 2000;
		jellyMat.color = new Color(1, 1, 1, 0);
		jellyMatSmall.color = new Color(1, 1, 1, 0);
		
		int versionOhNineNumTimesLaunched = PlayerPrefs.GetInt("versionOhNineNumTimesLaunched", 0);
		// On the first launch under this key, all stored prefs are wiped, including
		// numTimesLaunched, so the counter below restarts at zero.
		if(versionOhNineNumTimesLaunched == 0)
		{
			PlayerPrefs.DeleteAll();
		}
		PlayerPrefs.SetInt("versionOhNineNumTimesLaunched", versionOhNineNumTimesLaunched + 1);
	
		int numTimesLaunched = PlayerPrefs.GetInt("numTimesLaunched", 0);
		if(numTimesLaunched == 0)
		{		
			PlayerPrefs.SetInt("numTimesUntilShowRating", 20);
		}
		PlayerPrefs.SetInt("numTimesLaunched", numTimesLaunched + 1);
		
		// The control scheme is reset to 1 on every launch.
		PlayerPrefs.SetInt("controlSchemeIndex", 1);
	}

	// Use this for initialization
	IEnumerator Start () 
	{
		yield return null;

		// The integer Random.Range excludes its max, so the index runs from 0 to Length-1.
		AudioManager.Singleton.Play(splashVOs[UnityEngine.Random.Range(0, splashVOs.Length)]);
		StartCoroutine(FadeJellyMat(0, 1, 1, jellyMat));
		StartCoroutine(LatePopSound());
		
		// Timeline from here: the background audio starts at 0.35 s, the small fade and emitter at
		// 1.5 s, the pop sound at 1.7 s, the fade-out at 2.5 s and the load at 6 s.
		yield return new WaitForSeconds(.35f);
	
		AudioManager.Singleton.Play(backgroundAudio);		
		
		yield return new WaitForSeconds(1.15f);
		
		StartCoroutine(FadeJellyMat(0, 1, 1, jellyMatSmall));
		emitter.emit = true;
		yield return new WaitForSeconds(1);
		StartCoroutine(FadeJellyMat(1, 0, 1, jellyMat));
		StartCoroutine(FadeJellyMat(1, 0, 1, jellyMatSmall));

		yield return new WaitForSeconds(3.5f);
		StartCoroutine(WaitAndLoadScene());
	}
	
	IEnumerator LatePopSound()
	{
		yield return new WaitForSeconds(1.7f);
		audio.Play();
	}	
	
	IEnumerator WaitAndLoadScene()
	{
		if(loading)
			yield break;
		loading = true;
		// Waiting on the fade means the level loads only once the screen is opaque.
		yield return StartCoroutine(FadeToLoadingScreen());
		Utilities.LoadLevelViaLoadingScene("MenuScene");
	}
	
	//FADES THE SCREEN UP TO THE LOADING SCENE
	IEnumerator FadeToLoadingScreen()
	{
		LoadingIndicator.instance.ShowIndicator();
		
		float startTime = Time.time;
		float fadeSpeed = .6f;
		FadePlane.instance.guiTexture.enabled = true;
		while ( Time.time - startTime < fadeSpeed) 
		{
			// Alpha rises linearly, so 0.3 s in it is 0.5. The line after the loop pins it to 1
			// because the last frame can stop short.
			FadePlane.instance.Alpha = (Time.time - startTime) / fadeSpeed;
			yield return null;
		}		
		FadePlane.instance.Alpha = 1;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(loading)
			return;
	}
	
	//Fades the jelly mat...
	IEnumerator FadeJellyMat(float startVal, float endVal, float speed, Material m)
	{
		float startTime = Time.time;
		Color newColor = m.color; 
		newColor.a = startVal;
		m.color = newColor;
		
		while (true)
		{
			// Alpha moves at speed per second, so 0 to 1 at speed 1 ends near 0.95 s. Once it
			// reaches endVal the fade ends; if it hasn't within 2 s the material is left alone.
			if(Time.time - startTime < 2)
			{
				newColor = m.color; 
				// Only an endVal of 0 fades down. Any other value fades up.
				if(endVal == 0)
					newColor.a -= speed * Time.deltaTime;
				else
					newColor.a += speed * Time.deltaTime;
				m.color = newColor;
				bool complete;
				if(endVal == 0)
					complete = m.color.a < endVal + .05f;
				else
					complete = m.color.a > endVal - .05f;
				if(complete)
				{
					newColor.a = endVal; 
					m.color = newColor;
					yield break;
				}
			}
			yield return null;
		}
	}
}
