using UnityEngine;

public class CardboardClickToRestart : MonoBehaviour {

	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}


	/// <summary>
	/// Restarts the level, then hides the parent panel holding this button.
	/// </summary>
	public void OnClick()
	{
		GameController.singleton.RestartLevel();
		transform.parent.gameObject.SetActive(false);
	}
	
}
