/*
 * Shakes the camera by jittering its local position around the position recorded in Awake, with
 * offsets up to amount times 0.02. Setting extraCamShake starts one 0.4 second shake on the next
 * Update and then clears the value. The shake is timed with Time.time, so it stalls while time is
 * paused.
 */
using UnityEngine;
using System.Collections;

public class PlayerCamera : MonoBehaviour
{
	public static PlayerCamera singleton;
	
	//a shake waiting to be played, e.g. when an accelerator plate runs out
	public float extraCamShake;
	
	private const float shakeScale = .02f;
	private const float extraShakeDuration = .4f;
	private Vector3 restPosition;
	
	void Awake ()
	{
		singleton = this;
		restPosition = transform.localPosition;
	}
	
	void Update ()
	{
		if (extraCamShake > 0f) {
			StartCoroutine (ShakeCam (extraCamShake, extraShakeDuration));
			extraCamShake = 0f;
		}
	}
	
	public IEnumerator ShakeCam (float amount, float duration)
	{
		float startTime = Time.time;
		while (Time.time - startTime < duration) {
			transform.localPosition = restPosition + Random.insideUnitSphere * amount * shakeScale;
			yield return null;
		}
		transform.localPosition = restPosition;
	}
}
