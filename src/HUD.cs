using UnityEngine;

//shows the in-game events (stunts, plates, gestures) on the heads-up display
public class HUD : MonoBehaviour
{
	public static HUD singleton;
	
	public GameObject GraffitiObject;
	public TextMesh eventText;
	
	void Awake ()
	{
		singleton = this;
	}
	
	public void ShowHUDEvent (HUDEventType type)
	{
		eventText.text = type.ToString ();
	}
	
	public void HideHUDEvents ()
	{
		eventText.text = string.Empty;
	}
}
