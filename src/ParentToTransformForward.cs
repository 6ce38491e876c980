/*
 * Each LateUpdate places this object forwardOffset.z along the parent's forward axis, plus world x
 * and y offsets. It can take its height from positionObject and can face the parent.
 */
using UnityEngine;

public class ParentToTransformForward : MonoBehaviour {
	public Transform parent;
	public Vector3 forwardOffset;
	public Transform positionObject;
	public bool lookAtParent;
	public bool flipLookAt;

	// Use this for initialization
	void Start () {
	
	}
	
	void LateUpdate () {
		Vector3 position = Vector3.zero;

		if (!positionObject)
		{
			position = parent.forward * forwardOffset.z + parent.transform.position + new Vector3(forwardOffset.x, forwardOffset.y, 0);
		}
		else
		{
			position = parent.forward * forwardOffset.z + parent.transform.position + new Vector3(forwardOffset.x, forwardOffset.y, 0);
			// With positionObject set, the height becomes that object's y plus the y offset,
			// replacing the parent-based height.
			position.y = positionObject.transform.position.y + forwardOffset.y;
		}

		transform.position = position;

		if (lookAtParent)
		{
			transform.LookAt(parent);

			if (flipLookAt)
			{
				// LookAt points the z axis at the parent; turning 180° about y leaves the back
				// facing the parent instead.
				transform.Rotate(new Vector3(0, 180, 0));
			}
		}
	}
}
