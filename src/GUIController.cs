using UnityEngine;
using System.Collections;

//switches between the screens of a scene
public class GUIController : MonoBehaviour
{
	public static GUIController Instance;
	
	[System.NonSerialized]
	public GameScreen currentScreen;
	[System.NonSerialized]
	public GameScreen lastScreen;
	public GameScreen firstScreen;
	
	[System.NonSerialized]
	public bool InputEnabled = true;
	
	void Awake ()
	{
		Instance = this;
	}
	
	//the old screen transitions out and hides, then the new one transitions in and shows
	public void SetScreen (GameScreen screen)
	{
		lastScreen = currentScreen;
		currentScreen = screen;
		StartCoroutine (SwitchScreens (lastScreen, screen));
	}
	
	IEnumerator SwitchScreens (GameScreen oldScreen, GameScreen newScreen)
	{
		if (oldScreen != null) {
			yield return StartCoroutine (oldScreen.TransitionOut ());
			oldScreen.Hide ();
		}
		yield return StartCoroutine (newScreen.TransitionIn ());
		newScreen.Show ();
	}
	
	public void SetScreenImmediate (GameScreen screen)
	{
		lastScreen = currentScreen;
		currentScreen = screen;
		if (lastScreen != null)
			lastScreen.Hide ();
		screen.Show ();
	}
}
