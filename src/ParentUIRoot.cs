using UnityEngine;

public class ParentUIRoot : MonoBehaviour
{

	public Transform headCamera;

	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
		transform.position = headCamera.transform.position;
		// Only yaw is kept, so the UI root follows head turns without tilting.
		Quaternion rotation = headCamera.transform.localRotation;
		rotation = Quaternion.Euler(0, rotation.eulerAngles.y, 0);
		transform.rotation = rotation;
	}
}
