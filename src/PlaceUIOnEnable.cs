/*
 * Places this object in front of parent, forwardOffset.z along the parent's forward axis plus
 * world x and y offsets, on Start and each time it is enabled. It always faces the parent at those
 * times, but Update keeps turning it to face the parent only while lookAtParent is set.
 */
using UnityEngine;

public class PlaceUIOnEnable : MonoBehaviour {

	public Transform parent;
	public Vector3 forwardOffset;
	public bool lookAtParent;
	public bool flipLookAt;

	// Use this for initialization
	void Start () {
		PlaceUI();
	}

	void OnEnable()
	{
		PlaceUI();
	}

	void PlaceUI()
	{
		Vector3 position = parent.forward * forwardOffset.z + parent.transform.position + new Vector3(forwardOffset.x, forwardOffset.y, 0);
		transform.position = position;

		// This facing happens on every placement, whatever lookAtParent is set to.
		transform.LookAt(parent);

		if (flipLookAt)
		{
			transform.Rotate(new Vector3(0, 180, 0));
		}
	}

	// Update is called once per frame
	void Update () {
		if (lookAtParent)
		{
			transform.LookAt(parent);

			if (flipLookAt)
			{
				transform.Rotate(new Vector3(0, 180, 0));
			}
		}
	}
}
