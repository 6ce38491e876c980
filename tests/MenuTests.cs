/*
 * Checks the menu scene: its state after loading, the main screen buttons, the gaze-driven start,
 * the loading screen and the aspect ratio log. Each case loads MenuScene through World.Load,
 * usually waits past the short window in which buttons are ignored, then clicks objects or turns
 * the head before reading screen, audio, prefs and loaded level state.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void MenuOpensOnTheMainScreenWithTimeResumedAndTheCursorShown ()
	{
		// Time is left stopped and the cursor hidden, so the asserts show that loading the menu
		// restores both.
		Time.timeScale = 0f;
		Screen.showCursor = false;
		World.Load ("MenuScene");
		Assert.Equal (1f, Time.timeScale);
		Assert.True (Screen.showCursor);
		Assert.Same (MainScreen.instance, GUIController.Instance.currentScreen);
		Assert.True (MainScreen.instance.replayCamera.enabled);
	}

	[Fact]
	public void MainScreenButtonsLeadToTheirScreensAndEscapeQuits ()
	{
		World.Load ("MenuScene");
		// 0.3 s passes the window after loading in which clicks are ignored.
		World.Run (.3f);
		World.Click (GameObject.Find ("Setup"));
		World.Run (.5f);
		Assert.Same (MainScreen.instance.setupScreen, GUIController.Instance.currentScreen);

		// Each check reloads the scene, which resets the current screen and prefs.
		World.Load ("MenuScene");
		World.Run (.3f);
		// These paths are relative to the working directory; one empty tower.txt makes the listed
		// text exactly that file name.
		Directory.CreateDirectory ("CalnevexCAD");
		File.WriteAllText ("CalnevexCAD/tower.txt", "");
		World.Click (GameObject.Find ("CalnevexCAD"));
		Assert.Equal ("tower.txt", GameObject.Find ("LevelList").GetComponent<TextMesh> ().text);
		World.Click (GameObject.Find ("Quit"));
		Assert.True (Host.HasQuit);

		World.Load ("MenuScene");
		World.Run (.3f);
		// An Escape press and release over two frames quits from the main screen.
		Input.SetKey (KeyCode.Escape, true);
		Host.Step (World.Frame);
		Input.SetKey (KeyCode.Escape, false);
		Host.Step (World.Frame);
		Assert.True (Host.HasQuit);

		World.Load ("MenuScene");
		World.Run (.3f);
		World.Click (GameObject.Find ("LevelSelect"));
		World.Run (.5f);
		Assert.Same (LevelSelectScreen.instance, GUIController.Instance.currentScreen);
		// From level select, the gameplay scene loads after a further 1.5 s with no more input.
		World.Run (1.5f);
		Assert.Equal ("GameplayScene", Application.loadedLevelName);
	}

	[Fact]
	public void MenuIgnoresButtonsJustAfterItLoads ()
	{
		World.Load ("MenuScene");
		// A click in the first frames after loading is ignored, so the main screen stays current.
		World.Click (GameObject.Find ("Setup"));
		World.Run (.5f);
		Assert.Same (MainScreen.instance, GUIController.Instance.currentScreen);
	}

	[Fact]
	public void GazeOnCardboardPlayAfterTheGazeDelayLoadsLevelOne ()
	{
		World.Load ("MenuScene");
		// Facing CardboardPlay starts a gaze timer: at 3.3 s no level is stored, and by 3.7 s the
		// first cardboard level is. About 1.1 s later, normal level 8 is unlocked, the loading
		// indicator shows and the menu music target is 0; gameplay loads within another second.
		GameObject.Find ("Head").transform.LookAt (GameObject.Find ("CardboardPlay").transform);
		World.Run (3.3f);
		Assert.Equal ("", PlayerPrefs.GetString (PrefKeys.nextCardboardLevelName));
		World.Run (.4f);
		Assert.Equal (CardboardLevelList.levelList [0], PlayerPrefs.GetString (PrefKeys.nextCardboardLevelName));
		World.Run (1.1f);
		Assert.False (LevelSelectScreen.instance.normalLevelGallery.levelButtons [7].Data.Locked);
		Assert.True (LoadingIndicator.instance.indicatorTexture.enabled);
		Assert.Equal (0f, MenuAudio.instance.mainMenuMusic.TargetVolume);
		World.Run (1f);
		Assert.Equal ("GameplayScene", Application.loadedLevelName);
	}

	[Fact]
	public void LoadingScreenFadesTheIndicatorInAndLoadsItsLevel ()
	{
		World.Load ("MenuScene");
		LoadingIndicator.instance.ShowIndicator ();
		LoadingScreen.levelToLoad = "GameplayScene";
		GUIController.Instance.SetScreen (LevelSelectScreen.instance.loadingScreen);
		World.Run (.3f);
		// The indicator's alpha is about 0.3 after 0.3 s and holds at 0.5 by 0.7 s, while the menu
		// is still loaded; the level loads within the next 0.3 s.
		Assert.InRange (LoadingIndicator.instance.indicatorTexture.color.a, .25f, .35f);
		World.Run (.4f);
		Assert.Equal (.5f, LoadingIndicator.instance.indicatorTexture.color.a);
		Assert.Equal ("MenuScene", Application.loadedLevelName);
		World.Run (.3f);
		Assert.Equal ("GameplayScene", Application.loadedLevelName);
	}

	[Theory]
	[InlineData (1024, 768, "Aspect4by3")]
	[InlineData (1000, 300, "AspectOthers")]
	public void MainMenuLogsTheNearestAspectRatio (int width, int height, string expected)
	{
		// Screen size is static, so it is put back to 1280×720 before asserting. 1024×768 is 4:3,
		// while 1000×300 (about 3.33:1) logs AspectOthers.
		Screen.width = width;
		Screen.height = height;
		string log = World.Log (() => World.Load ("MenuScene"));
		Screen.width = 1280;
		Screen.height = 720;
		Assert.Contains ("SCREEN ASPECT RATIO: " + expected, log);
	}
}
