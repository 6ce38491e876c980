using UnityEngine;

public class CardboardUIObject : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Only logs the gaze click.
	/// </summary>
	public void OnClick()
	{
		print ("click");
	}
}
