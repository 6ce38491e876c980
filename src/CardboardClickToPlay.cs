using UnityEngine;

public class CardboardClickToPlay : MonoBehaviour {
	
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Forwards the gaze click to the main screen instance.
	/// </summary>
	void OnClick()
	{
		MainScreen.instance.CardboardClick();
	}
}
