/*
 * Fills the cursor ring over two seconds while the camera's forward ray hits any collider within
 * 500 units, and empties it at once on a miss. No messages or clicks are sent.
 */
using UnityEngine;

public class CursorController : MonoBehaviour {
	
	public Camera cam;
	public Renderer cursorTimerRenderer;
	float timerVal;
	float lastCursorHoverPercentage = -1f;

	void Start () {
		UpdateTimerPercent(0f);
	}
	
	// Update is called once per frame
	void Update () {

		Ray ray = new Ray(cam.transform.position, cam.transform.forward);

		RaycastHit hit;
		if(Physics.Raycast(ray, out hit, 500)) {
			// Dividing by 2 means the ring is full after two seconds of continuous hits; the timer
			// keeps growing past 1 but is clamped for display.
			timerVal += Time.deltaTime / 2f;
			UpdateTimerPercent(Mathf.Clamp(timerVal, 0f, 1f));
		} else {
			timerVal = 0f;
			UpdateTimerPercent(0f);
		}
	
	}

	public void UpdateTimerPercent(float percent)
	{
		if (percent != lastCursorHoverPercentage)
		{
			float clamped = Mathf.Clamp(percent, 0f, 1f);
			cursorTimerRenderer.material.SetFloat("_Cutoff", 1f - clamped);
			lastCursorHoverPercentage = percent;
		}
	}

	
}
