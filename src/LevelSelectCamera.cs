/*
 * Snaps the camera's height to the current gallery's height, keeping its x and z.
 */
using UnityEngine;

public class LevelSelectCamera : MonoBehaviour
{
	public void ImmediatelyMoveToCurrentGalleryHeight ()
	{
		Vector3 position = transform.position;
		position.y = LevelSelectScreen.instance.currentLevelGallery.transform.position.y;
		transform.position = position;
	}
}
