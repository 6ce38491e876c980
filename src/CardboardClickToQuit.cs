/*
 * On a gaze click, quits the application when fullAppQuit is set, and otherwise returns to the
 * menu.
 */
using UnityEngine;

public class CardboardClickToQuit : MonoBehaviour {
	
	public bool fullAppQuit;

	public void OnClick()
	{
		if (fullAppQuit)
		{
			Application.Quit();
		}
		else
		{
			GameController.singleton.BackToMenu();
		}
	}
}
