/*
 * Turns gaze into clicks. Each frame it casts a ray from the center camera's forward axis against
 * uiLayer and sends OnHover true or false when the gazed object changes. It fills the cursor ring
 * through the material's _Cutoff, and after triggerTime seconds of steady gaze it sends OnClick
 * once. Input is ignored for gazeDelay seconds after Start. The static singleton keeps the first
 * instance to wake.
 */
using UnityEngine;

public class CardboardClickManager : MonoBehaviour {

	public LayerMask uiLayer;
	GameObject selected;
	float pressTime;
	bool pressed;
	public GameObject cursor;
	public float triggerTime = 1;
	bool started;

	public static CardboardClickManager singleton;
	public GameObject centerCamera;
	public Renderer cursorTimerRenderer;
	float timerVal;
	float lastCursorHoverPercentage = -1f;
	float gazeDelay = 2.5f;
	float gazeNextTime;

	public void UpdateTimerPercent(float percent)
	{
		// The material write is skipped when the value has not changed; the comparison uses the
		// unclamped value.
		if (percent != lastCursorHoverPercentage)
		{
			float clamped = Mathf.Clamp(percent, 0f, 1f);
			// The cutoff is inverted, so a fill of 0.25 writes 0.75.
			cursorTimerRenderer.material.SetFloat("_Cutoff", 1f - clamped);
			lastCursorHoverPercentage = percent;
		}
	}

	public void HideCursor()
	{
		cursor.SetActive(false);
	}
	
	public void ShowCursor()
	{
		cursor.SetActive(true);
	}
	
	public void Awake()
	{
		if(singleton == null) {
			singleton = this;
		}
	}
	
	void Start()
	{
		gazeNextTime = Time.time + gazeDelay;
		UpdateTimerPercent(0f);
	}
	
	public void RaycastUI()
	{
		Ray ray = new Ray(centerCamera.transform.position, centerCamera.transform.forward);

		RaycastHit hit;
		if(Physics.Raycast(ray, out hit, 500, uiLayer)) {
			// The press timer resets only when the gazed object changes, so gazing at one object
			// keeps the countdown running.
			if(selected != hit.collider.gameObject) {
				selected = hit.collider.gameObject;
				pressTime = Time.unscaledTime + triggerTime;
				pressed = false;
				selected.SendMessage("OnHover", true, SendMessageOptions.DontRequireReceiver);
			}
		} else {
			if(selected != null) {
				selected.SendMessage("OnHover", false, SendMessageOptions.DontRequireReceiver);
			}
			selected = null;
			pressTime = -1f;
		}
	}

	void Update () 
	{
		if (Time.time < gazeNextTime)
		{
			return;
		}

		RaycastUI();
		
		if(selected) {
			// With triggerTime 1, the ring fills after about one second. Unscaled time keeps the
			// fill and the click timing moving while timeScale is 0.
			timerVal += Time.unscaledDeltaTime / triggerTime;
			UpdateTimerPercent(Mathf.Clamp(timerVal, 0f, 1f));
		} else {
			timerVal = 0f;
			UpdateTimerPercent(0f);
		}
		
		// pressed allows only one click per gaze; the gaze has to leave the object and return
		// before it can click again.
		if(selected && Time.unscaledTime > pressTime && !pressed) {
			
			selected.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			pressed = true;
			pressTime = -1;
		}
	}
	
}
