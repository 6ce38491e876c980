/*
 * Drives the title screen. Awake points LevelReplay at the title replay. Button actions open the
 * level select or setup screen, quit, or open the CalnevexCAD list. TransitionIn and TransitionOut
 * fade the shared fade plane over 0.3 s while switching the cameras on or off.
 */
using UnityEngine;
using System.Collections;

public class MainScreen : GameScreen
{
	
	private const float transitionTime = .3f;
	
	public GameScreen levelSelectScreen;
	public GameScreen setupScreen;
	
	private const string mainMenuReplayFilename = "title";
	public Camera replayCamera;
	
	public static MainScreen instance;
	
	protected override void Awake ()
	{
		base.Awake ();
		
		instance = this;

		LevelReplay.replayName = mainMenuReplayFilename;
	}
	
	void Update ()
	{
		if(GUIController.Instance.currentScreen != this)
			return;
		
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			Application.Quit();
		}
	}
	
	public override void DoButtonAction (string action)
	{
		if(action == "LevelSelect")
		{
			AudioManager.Singleton.Play(MenuAudio.instance.setupClip);
			GUIController.Instance.SetScreen(levelSelectScreen);
			// One second after the level select screen opens, LoadLevelOne skips the selection and
			// starts gameplay.
			Invoke("LoadLevelOne", 1f);
		}
		else if(action == "Setup")
		{
			GUIController.Instance.SetScreen(setupScreen);
		}		
		else if(action == "Quit")
		{
			// Quitting is skipped on the listed iPad and iPhone platforms.
			if(Utilities.platform != Platform.iPad && Utilities.platform != Platform.iPhone && Utilities.platform != Platform.iPhoneRetina && Utilities.platform != Platform.iPhone5)
			{
				Application.Quit();
			}
		}
		else if(action == "CalnevexCAD")
		{
			CalnevexCADLoader.singleton.ShowList();
		}
			
	}

	public void CardboardClick()
	{
		AudioManager.Singleton.Play(MenuAudio.instance.setupClip);
		GUIController.Instance.SetScreen(levelSelectScreen);
		
		// Stores the first entry of the level list under a PlayerPrefs key before the same delayed
		// LoadLevelOne runs.
		PlayerPrefs.SetString("nextCardboardLevelName", CardboardLevelList.levelList[0]);
		Invoke("LoadLevelOne", 1f);
	}
	
	public void LoadLevelOne ()
	{
		// Force-unlocks every normal-gallery button, then loads GameplayScene through the
		// level-select screen's loading screen.
		foreach (LevelButton lb in LevelSelectScreen.instance.normalLevelGallery.levelButtons)
		{
			LevelSelectScreen.instance.normalLevelGallery.ForceUnlockLevel(lb);
		}
		
		if(Options.MusicEnabled)
			MenuAudio.instance.FadeMusic();
		
		LoadingScreen.levelToLoad = "GameplayScene";
		
		LoadingIndicator.instance.ShowIndicator();
		
		GUIController.Instance.SetScreen(LevelSelectScreen.instance.loadingScreen);
	}
	
	public override IEnumerator TransitionIn ()
	{
		
		foreach (Camera cam in cameras)
			cam.enabled = true;
		
		replayCamera.enabled = true;
		
		if(Options.MusicEnabled)
			MenuAudio.instance.SwitchToMainMenuAudio(false);
		
		float startTime = Time.time;
		
		while (Time.time - startTime < transitionTime)
		{
			// Alpha falls linearly, so at 0.15 s it is 1 - 0.15/0.3 = 0.5. The final assignment
			// pins it to exactly 0.
			FadePlane.instance.Alpha = 1f - ((Time.time - startTime) / transitionTime);
			yield return null;
		}
		
		FadePlane.instance.Alpha = 0f;
	}
	
	public override IEnumerator TransitionOut ()
	{
		float startTime = Time.time;
		
		while (Time.time - startTime < transitionTime)
		{
			FadePlane.instance.Alpha = (Time.time - startTime) / transitionTime;
			yield return null;
		}
		
		FadePlane.instance.Alpha = 1f;
		
		foreach (Camera cam in cameras)
			cam.enabled = false;
		
		replayCamera.enabled = false;
	}
	
	public override void Show ()
	{
		foreach (Camera cam in cameras)
			cam.enabled = true;
		
		replayCamera.enabled = true;
		
		if(Options.MusicEnabled)
			MenuAudio.instance.SwitchToMainMenuAudio(true);
		
		FadePlane.instance.Alpha = 0f;
	}
	
	public override void Hide ()
	{
		foreach (Camera cam in cameras)
			cam.enabled = false;
		
		replayCamera.enabled = false;

		FadePlane.instance.Alpha = 1f;
	}
}
