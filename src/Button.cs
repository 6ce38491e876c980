/*
 * Turns Unity's mouse callbacks into ButtonEvents for GUIController's current screen, which
 * decides whether to act; a static field tracks which button a press began on.
 */
using UnityEngine;

//a clickable 3D button; hands its mouse events to the current screen
public class Button : MonoBehaviour
{
	public string action;
	public bool actionOnDown;
	public string tooltip;
	
	private static Button pressedButton;
	
	void OnMouseEnter ()
	{
		HandOn (ButtonEvents.onEnter, false);
	}
	
	void OnMouseOver ()
	{
		HandOn (ButtonEvents.onHover, false);
	}
	
	void OnMouseExit ()
	{
		HandOn (ButtonEvents.onExit, false);
	}
	
	void OnMouseDown ()
	{
		pressedButton = this;
		HandOn (ButtonEvents.onDown, true);
	}
	
	void OnMouseUp ()
	{
		// True only when the press began on this same button, so releasing over another button
		// does not count.
		HandOn (ButtonEvents.onUp, pressedButton == this);
		pressedButton = null;
	}
	
	void HandOn (ButtonEvents buttonEvent, bool fromSameButton)
	{
		if (GUIController.Instance.InputEnabled && GUIController.Instance.currentScreen != null)
			GUIController.Instance.currentScreen.DoButton (this, buttonEvent, fromSameButton, null);
	}
}
