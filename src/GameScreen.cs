using UnityEngine;
using System.Collections;

//base of the screens that GUIController switches between
public class GameScreen : MonoBehaviour
{
	public Camera[] cameras = new Camera[0];
	public Light[] lights = new Light[0];
	
	[System.NonSerialized]
	public Transform camT;
	
	protected virtual void Awake ()
	{
		if (cameras.Length > 0)
			camT = cameras [0].transform;
	}
	
	public virtual void Show ()
	{
		foreach (Camera cam in cameras)
			cam.enabled = true;
	}
	
	public virtual void Hide ()
	{
		foreach (Camera cam in cameras)
			cam.enabled = false;
	}
	
	public virtual IEnumerator TransitionIn ()
	{
		yield return null;
	}
	
	public virtual IEnumerator TransitionOut ()
	{
		yield return null;
	}
	
	//a button acts on down when it asks for it, else on up over the button it was pressed on
	public virtual void DoButton (Button button, ButtonEvents buttonEvent, bool fromSameButton, Camera fromCamera)
	{
		if ((button.actionOnDown && buttonEvent == ButtonEvents.onDown)
		|| (!button.actionOnDown && buttonEvent == ButtonEvents.onUp && fromSameButton))
			DoButtonAction (button.action);
	}
	
	public virtual void DoButtonAction (string action)
	{
	}
}
