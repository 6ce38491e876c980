using UnityEngine;

public class CardboardClickToNextLevel : MonoBehaviour {

	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Advances the level, then hides the parent panel holding this button.
	/// </summary>
	public void OnClick()
	{
		GameController.singleton.NextLevel();
		transform.parent.gameObject.SetActive(false);
	}
}
