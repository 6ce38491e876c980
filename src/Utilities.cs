/*
 * Static helpers that report the running platform and scene, and load a scene by name.
 */
using UnityEngine;

public class Utilities
{
	public static bool IsGameLevel {
		// True only when the loaded scene's name is exactly GameplayScene.
		get { return Application.loadedLevelName == "GameplayScene"; }
	}
	
	public static bool IsiOS {
		get { return Application.platform == RuntimePlatform.IPhonePlayer; }
	}
	
	public static bool IsAndroid {
		get { return Application.platform == RuntimePlatform.Android; }
	}
	
	public static Platform platform {
		get {
			if (IsiOS)
				return Platform.iPhone;
			if (IsAndroid)
				return Platform.Android;
			// Both web players map to WebPlayer; every other platform, desktop included, falls
			// through to Standalone.
			if (Application.platform == RuntimePlatform.WindowsWebPlayer || Application.platform == RuntimePlatform.OSXWebPlayer)
				return Platform.WebPlayer;
			return Platform.Standalone;
		}
	}
	
	//the callers show the loading screen themselves, so the level loads directly
	public static void LoadLevelViaLoadingScene (string levelName)
	{
		Application.LoadLevel (levelName);
	}
}
