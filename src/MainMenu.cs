/*
 * Sets up the menu scene: it logs the screen size, resumes time, shows the cursor and allows both
 * landscape orientations. Start then makes the main screen both the first and the current screen.
 */
using UnityEngine;
using System.Collections;

public class MainMenu : MonoBehaviour
{
	
	public static MainMenu.JumpToScreen jumpToScreen;
	public static string choiceScreenText = string.Empty;
	
	public enum JumpToScreen
	{
		None,
		LevelSelect,
		ChoiceScreen
	}
	
	public static MainMenu instance;
	
	void Awake ()
	{
			
		Debug.Log("SCREEN DIMENSIONS: " + Screen.width + " x " + Screen.height);
		Debug.Log("SCREEN ASPECT VALUE: " + (decimal)Screen.width / (decimal)Screen.height + " - SCREEN ASPECT RATIO: " + AspectRatios.GetAspectRatio());
		
		instance = this;
		TimeScaler.Resume();
		Cursor.Singleton.Show();
		
		Screen.autorotateToLandscapeRight = true;
		Screen.autorotateToLandscapeLeft = true;
	}
	
	void OnLevelWasLoaded()
	{
		StartCoroutine (DisregardInput (.2f));
	}
	
	/// <summary>
	/// The flag is set false every frame during the window, so anything that turns it on early is
	/// overridden until the final enable.
	/// </summary>
	IEnumerator DisregardInput (float length)
	{
		float startTime = Time.time;
		
		while (Time.time - startTime < length)
		{
			
			if (GUIController.Instance != null)
				GUIController.Instance.InputEnabled = false;
			
			yield return null;
		}
		
		GUIController.Instance.InputEnabled = true;
	}
	
	
	
	void Start ()
	{
		GUIController.Instance.firstScreen = MainScreen.instance;
		GUIController.Instance.SetScreenImmediate(MainScreen.instance);
	}
}
