using UnityEngine;

public class TapToJumpScreen : MonoBehaviour
{
	public static TapToJumpScreen singleton;
	
	void Awake ()
	{
		singleton = this;
	}
	
	//the gaze click on the jump panel starts the jump from where the head looks now
	public void CardboardClick ()
	{
		PlayerPrefs.SetInt (PrefKeys.tapToJumpSeenBefore, 1);
		CardboardManager.singleton.HideCursor ();
		CardboardManager.singleton.RotateBack ();
		GameInput.singleton.StartCoroutine (GameInput.singleton.Calibrate ());
	}
}
