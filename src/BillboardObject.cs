using UnityEngine;

/// <summary>
/// Turns this object every frame to face lookAt; does nothing while lookAt is unset.
/// </summary>
public class BillboardObject : MonoBehaviour {

	public Transform lookAt;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(lookAt)
		{
			transform.LookAt(lookAt.position);
		}
	}
}
