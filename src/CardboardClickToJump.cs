using UnityEngine;

public class CardboardClickToJump : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Hides the parent panel after the click so it cannot be gazed at again.
	/// </summary>
	public void OnClick()
	{
		TapToJumpScreen.singleton.CardboardClick();
		transform.parent.gameObject.SetActive(false);
	}
}
