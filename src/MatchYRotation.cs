using UnityEngine;

public class MatchYRotation : MonoBehaviour {

	public Transform toMatch;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// Copies only the yaw of toMatch, so the pitch and roll of that transform are dropped.
		transform.localRotation = Quaternion.Euler(0f, toMatch.localEulerAngles.y, 0f);
	}
}
