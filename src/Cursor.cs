/*
 * Wraps the mouse position and shows the system cursor; Awake publishes Singleton.
 */
using UnityEngine;

public class Cursor : MonoBehaviour
{
	public static Cursor Singleton;
	
	public Vector3 MousePosition {
		get { return Input.mousePosition; }
	}
	
	void Awake ()
	{
		Singleton = this;
	}
	
	public void Show ()
	{
		Screen.showCursor = true;
	}
}
