/*
 * Runs gaze input and the start flow for the cardboard view. Start tilts the center camera down
 * with iTween, and the first LateUpdate shows the start and level-name UI. Each Update casts a ray
 * from the camera against uiLayer and sends OnHover when the target changes. It fills the cursor
 * ring via _Cutoff and sends OnClick once after triggerTime seconds of steady gaze. RotateBack and
 * RotateDown tween the camera's local x angle to 0 or rotateAngle. Quitting clears the
 * nextCardboardLevelName preference.
 */
using UnityEngine;
using System.Collections;

public class CardboardManager : MonoBehaviour {

	public LayerMask uiLayer;
	GameObject selected;
	float pressTime;
	bool pressed;
	public GameObject cursor;
	public float triggerTime = 1;
	bool started;
	public float rotateAngle = 45f;

	public static CardboardManager singleton;
	public GameObject centerCamera;
	public GameObject clickToStartUI;
	public GameObject showLevelNameUI;
	public GameObject clickToRestartUI;
	public GameObject clickToNextLevel;
	public GameObject gameOverScreen;

	public Renderer cursorTimerRenderer;
	float timerVal;
	float rotateTimeUp = 1f;
	float rotateTimeDown = 3f;
	float lastCursorHoverPercentage = -1f;
	public void UpdateTimerPercent(float percent)
	{
		if (percent != lastCursorHoverPercentage)
		{
			float clamped = Mathf.Clamp(percent, 0f, 1f);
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

	public void ShowRestartScreen()
	{

		clickToRestartUI.SetActive(true);
	}

	public void ShowStartScreen()
	{
		clickToStartUI.SetActive(true);
		showLevelNameUI.SetActive(true);
	}
	
	public void Awake()
	{
		// The first instance to wake keeps the singleton; later instances run but never replace
		// it.
		if(singleton == null) {
			singleton = this;
		}
	}

	public void RotateBack()
	{
		Hashtable ht = new Hashtable();
		ht.Add("x", 0);
		ht.Add("time", rotateTimeUp);
		ht.Add("islocal", true);
		// iTween reads its options from the Hashtable keys; islocal makes the x angle apply to the
		// camera's local rotation.
		iTween.RotateTo(centerCamera, ht);
	}

	public void RotateDown()
	{
		Hashtable ht = new Hashtable();
		ht.Add("x", rotateAngle);
		// The downward tilt takes 3 seconds and the return takes 1.
		ht.Add("time", rotateTimeDown);
		ht.Add("islocal", true);
		iTween.RotateTo(centerCamera, ht);
	}

	void OnApplicationQuit ()
	{
		print ("App quit.");
		// The preference is overwritten with an empty string on quit, not deleted.
		PlayerPrefs.SetString ("nextCardboardLevelName", string.Empty);
	}

	void Start()
	{
		RotateDown();
	}
	
	public void RaycastUI()
	{
		Ray ray = new Ray(centerCamera.transform.position, centerCamera.transform.forward);
		Debug.DrawRay(centerCamera.transform.position, centerCamera.transform.forward * 100);

		RaycastHit hit;
		if(Physics.Raycast(ray, out hit, 500, uiLayer)) {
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

	void LateUpdate()
	{
		// The started flag makes this run once. Because it runs in the first LateUpdate, it comes
		// after every object's Start and first Update.
		if(!started) {
			ShowStartScreen();
			started = true;
		}
	}
	
	void Update () 
	{
		RaycastUI();
		
		if(selected) {
			timerVal += Time.unscaledDeltaTime / triggerTime;
			UpdateTimerPercent(Mathf.Clamp(timerVal, 0f, 1f));
		} else {
			timerVal = 0f;
			UpdateTimerPercent(0f);
		}
		
		// The press time is set one triggerTime after the target changes, and pressed blocks
		// repeats until the gaze moves to another target.
		if(selected && Time.unscaledTime > pressTime && !pressed) {
			
			selected.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			pressed = true;
			pressTime = -1;
		}
	}
	
}
