/*
 * Collects player input once per frame from touch, device tilt, head orientation and named input
 * axes, and caches it for other scripts to read through static properties. Any property read
 * before this object's Update has run that frame calls Update itself, and the inputGathered flag
 * stops a second collection. LateUpdate clears that flag and stores each button's value, so the
 * button properties report true only on the frame a button goes from off to on. Input is cleared
 * and ignored briefly after a level loads.
 */
using UnityEngine;
using System.Collections;

//this script is responsible for handling all kinds of input
//platform-independent interface is exposed by this script
public class GameInput : MonoBehaviour
{

	public bool inputEnabled = true;

	public float adFactor = 1.0f;
	public float wsFactor = 1.0f;

	public bool mouseLookEnabled = true;

	/// <summary>
	/// Used as a multiplier on tilt and head input before the response curve, so 0 feeds the curve
	/// zero on both axes.
	/// </summary>
	public int blockAccelValue = 1; //0 no, 1 only iphone, 2iphone+cardboard

	public Texture2D myTexture;
	
	public GameObject CardboardHeadObject;

	//cached inputs
	private float horizontal;
	private float vertical;
	private float mousex;
	private float mousey;
	private bool thumbsUp;
	private bool flipOff;
	private bool escape;
	private bool parachute;
	private bool graffiti;
	private bool jump;
	private bool espresso;
	private bool joystickMouseClick;
	
	//cached last inputs
	private bool lastThumbsUp;
	private bool lastFlipOff;
	private bool lastEscape;
	private bool lastParachute;
	private bool lastJump;
	private bool lastGraffiti;
	private bool lastEspresso;
	private bool lastJoystickMouseClick;

	//iPhone buttons
	private Rect rightBottom;
	private Rect leftBottom;
	private Rect rightTop;
	private Rect leftTop;

	//control flags
	private bool doGatheriPhoneInput;

	//screenpoints
	private Vector2 touchDelta = Vector2.zero;
	/// <summary>
	/// Look finger tracking: lookFingerID is -1 while no touch owns look control.
	/// </summary>
	public bool lookControlFingerDown;
	private Vector2 lastLookTouchPos = Vector2.zero;
	public int lookFingerID = -1;
	public float dualJoystickMoveSensitivity = 1.0f;

	//experimental accelerometer input
	private float repeatTimer = 0;
	private Vector3 lowpassvalue = Vector3.zero;
	/// <summary>
	/// Resting tilt reading that Calibrate averages; it is subtracted from every tilt sample so the
	/// calibrated pose reads as zero.
	/// </summary>
	private Vector3 accelerometerCalibrationPoint = Vector3.zero;
	public AnimationCurve accelerometerCurve;
	public Transform accelerationFeedbackPlaneTransform;
	/// <summary>
	/// Either 1 or -1, chosen from the z reading at the end of Calibrate; it flips the sign of the
	/// y and z tilt components.
	/// </summary>
	private int bedModeMultiplier = 1;
	/// <summary>
	/// True from the first collection in a frame until LateUpdate, so repeated reads in one frame
	/// all see the same values.
	/// </summary>
	private bool inputGathered = false;

	//general flags
	private bool disabledInputAtStartOfLevel = false;

	//singleton
	public static GameInput singleton;

//======================================================================================================

	//public input cache properties
	public static float Horizontal {
		// A null singleton yields 0 with a log message; otherwise Update is forced if needed, so
		// scripts whose Update runs before this one still get current input.
		get {
			if (singleton == null) {
				Debug.Log ("No GameInput singleton found. Returning zero.");
				return 0.0f;
			}
			if (!singleton.inputGathered)
				singleton.Update ();

			return singleton.horizontal;
		}
	}
	public static float HorizontalSlowRepeat {
		get {
			if (singleton == null) {
				Debug.Log ("No GameInput singleton found. Returning zero.");
				return 0.0f;
			}
			if (!singleton.inputGathered)
				singleton.Update ();

			// With a key held at 60 fps the timer passes 0.18 after about 11 frames and resets, so
			// the axis comes through roughly once every 11 frames.
			return singleton.repeatTimer == 0 || Input.anyKeyDown ? singleton.horizontal : 0;
		}
	}
	public static float Vertical {
		get {
			if (singleton == null) {
				Debug.Log ("No GameInput singleton found. Returning zero.");
				return 0.0f;
			}
			if (!singleton.inputGathered)
				singleton.Update ();

			return singleton.vertical;
		}
	}
	public static float VerticalSlowRepeat {
		get {
			if (singleton == null) {
				Debug.Log ("No GameInput singleton found. Returning zero.");
				return 0.0f;
			}
			if (!singleton.inputGathered)
				singleton.Update ();

			return singleton.repeatTimer == 0 || Input.anyKeyDown ? singleton.vertical : 0;
		}
	}
	public static float MouseX {
		get {
			if (singleton == null) {
				Debug.Log ("No GameInput singleton found. Returning zero.");
				return 0.0f;
			}
			if (!singleton.inputGathered)
				singleton.Update ();

			return singleton.mousex;
		}
	}
	public static float MouseY {
		get {
			if (singleton == null) {
				Debug.Log ("No GameInput singleton found. Returning zero.");
				return 0.0f;
			}
			if (!singleton.inputGathered)
				singleton.Update ();

			return singleton.mousey;
		}
	}

	public static bool ThumbsUp {
		get {
			if (singleton == null) {
				Debug.Log ("No GameInput singleton found. Returning zero.");
				return false;
			}
			if (!singleton.inputGathered)
				singleton.Update ();

			// Example: held for three frames, this returns true, false, false, because
			// lastThumbsUp takes the value of thumbsUp in each LateUpdate.
			return singleton.thumbsUp && singleton.thumbsUp != singleton.lastThumbsUp;
		}
	}
	
	public static bool FlipOff {
		get {
			if (singleton == null) {
				Debug.Log ("No GameInput singleton found. Returning zero.");
				return false;
			}
			if (!singleton.inputGathered)
				singleton.Update ();

			return singleton.flipOff && singleton.flipOff != singleton.lastFlipOff;
		}
	}
	
	public static bool Escape {
		get {
			if (singleton == null) {
				Debug.Log ("No GameInput singleton found. Returning zero.");
				return false;
			}
			if (!singleton.inputGathered)
				singleton.Update ();

			return singleton.escape && singleton.escape != singleton.lastEscape;
		}
	}

	public static bool Parachute {
		get {
			if (singleton == null) {
				Debug.Log ("No GameInput singleton found. Returning zero.");
				return false;
			}
			if (!singleton.inputGathered)
				singleton.Update ();

			return singleton.parachute && singleton.parachute != singleton.lastParachute;
		}
	}

	public static bool Graffiti {
		get {
			if (singleton == null) {
				Debug.Log ("No GameInput singleton found. Returning zero.");
				return false;
			}
			if (!singleton.inputGathered)
				singleton.Update ();

			return singleton.graffiti && singleton.graffiti != singleton.lastGraffiti;
		}
	}

	public static bool Jump {
		get {
			if (singleton == null) {
				Debug.Log ("No GameInput singleton found. Returning zero.");
				return false;
			}
			if (!singleton.inputGathered)
				singleton.Update ();
			
			return singleton.jump && singleton.jump != singleton.lastJump;
		}
	}

	public static bool Espresso {
		get {
			if (singleton == null) {
				Debug.Log ("No GameInput singleton found. Returning zero.");
				return false;
			}
			if (!singleton.inputGathered)
				singleton.Update ();
			
			return singleton.espresso && singleton.espresso != singleton.lastEspresso;
		}
	}

	public static bool JoystickMouseClick {
		get {
			if (singleton == null) {
				Debug.Log ("No GameInput singleton found. Returning zero.");
				return false;
			}
			if (!singleton.inputGathered)
				singleton.Update ();
			
			return singleton.joystickMouseClick && singleton.joystickMouseClick != singleton.lastJoystickMouseClick;
		}
	}

//======================================================================================================

	void Awake ()
	{
		// The most recent instance to wake becomes the singleton.
		singleton = this;
		if (Utilities.IsGameLevel) {
			// In game levels the feedback plane is dereferenced here, so it must be assigned
			// there; it is shown only on mobile with tilt movement on.
			accelerationFeedbackPlaneTransform.renderer.enabled = (Utilities.IsiOS || Utilities.IsAndroid) && Options.UseAccelerometerMove;
		}
		doGatheriPhoneInput = Utilities.IsiOS || Utilities.IsAndroid;
		// The rectangles use the screen size at this moment and are not recalculated later.
		CalculateLeftRightRects ();
	}
	
	void OnDestroy ()
	{
		// Only clears the reference if it still points here, so a newer instance stays registered.
		if (singleton == this)
			singleton = null;
	}

	void OnLevelWasLoaded (int level)
	{
		StartCoroutine (DisableInputAtStartOfLevel ());
	}
	
	/// <summary>
	/// Keeps input off for one frame, then 0.1 seconds, then one more frame.
	/// </summary>
	IEnumerator DisableInputAtStartOfLevel ()
	{
		disabledInputAtStartOfLevel = true;
		yield return null;
		yield return new WaitForSeconds (0.1f);
		yield return null;
		disabledInputAtStartOfLevel = false;
	}

	//=========================================================================================================

	void Update ()
	{
		// Properties may already have called Update this frame; collecting a second time would add
		// to values that are already set.
		if (inputGathered)
			return;

		// Clearing first means a frame without input reports zero rather than last frame's values.
		ResetInputs ();
		
		//ignore input for a little while after the level has loaded
		//(trying to avoid clicking on objects directly after a level has loaded)
		if (disabledInputAtStartOfLevel) {
			// Marked as gathered so that properties return the cleared values instead of calling
			// Update again.
			inputGathered = true;
			return;
		}
		
		// Touch and tilt go first; GatherPCInput fills movement only where this left zero, so tilt
		// takes precedence over keys and sticks, while button flags from both sources combine.
		GatheriPhoneInput ();
		GatherPCInput ();
		
		inputGathered = true;

		//input repeat timer (used in level selection and in-game menus)
		repeatTimer += Time.deltaTime;
		// 0.18 seconds is the repeat interval for held keys; a fresh key press restarts it.
		if (repeatTimer > 0.18f || Input.anyKeyDown)
			repeatTimer = 0.0f;
	}

	public IEnumerator Calibrate ()
	{
		//accelerometer calibration routine (calibrates the starting point of the device)
		if (Options.UseAccelerometerMove) {
			int count = 0;
			Vector3 total = Vector3.zero;
			//wait for the accelarometer readings to converge (usually within first 10 frames)
			while (count < 10) {
				// Over ten frames the calibration point becomes the running average of the
				// remapped x and y readings; its z stays zero.
				total.x += Input.acceleration.y * Options.IsOriginalScreenOrientation;
				total.y += -Input.acceleration.x * Options.IsOriginalScreenOrientation;
				count++;
				accelerometerCalibrationPoint = total / count;
				yield return null;
			}
			bedModeMultiplier = Input.acceleration.z < 0.1f ? 1 : -1;
		} else if (Options.UseCardboardMove) {
			accelerometerCalibrationPoint = Cardboard.SDK.HeadRotation * Vector3.forward;
		}
	}

	void LateUpdate ()
	{
		//reset cached values on next frame
		inputGathered = false;
		
		// Runs after every Update this frame, so the stored values are the ones each reader saw,
		// ready for rising-edge checks next frame.
		lastEscape = escape;
		lastParachute = parachute;
		lastEspresso = espresso;
		lastFlipOff = flipOff;
		lastThumbsUp = thumbsUp;
		lastGraffiti = graffiti;
		lastJump = jump;
		lastJoystickMouseClick = joystickMouseClick;
	}

	void OnLevelWasLoaded ()
	{
		StartCoroutine (DisregardInput (0.05f));
	}

	IEnumerator DisregardInput (float length)
	{
		// Sets inputEnabled to false on each frame until length seconds have passed, so anything
		// that re-enables it in between is overwritten, then sets it to true once.
		float startTime = Time.time;
		while (true) {
			if (Time.time - startTime < length) {
				inputEnabled = false;
				yield return null;
			} else {
				inputEnabled = true;
				break;
			}
		}
	}

	private void GatherPCInput ()
	{
		if (!inputEnabled)
			return;

		// Only taken when touch or tilt produced nothing this frame.
		if (horizontal == 0)
			horizontal = Input.GetAxisRaw ("MoveHorizontal");

		if (vertical == 0)
			vertical = Input.GetAxisRaw ("MoveVertical");

		if (mouseLookEnabled == true) {
			mousex = Input.GetAxisRaw ("Mouse X");
			mousey = Input.GetAxisRaw ("Mouse Y");
		}

		if (Input.GetAxisRaw ("Parachute") > 0)
			parachute = true;

		// The bipolar Thumb axis maps positive values to thumbs up and negative values to flip
		// off.
		if (Input.GetAxisRaw ("ThumbUp") > 0 || Input.GetAxisRaw ("Thumb") > 0)
			thumbsUp = true;

		if (Input.GetAxisRaw ("FlipOff") > 0 || Input.GetAxisRaw ("Thumb") < 0)
			flipOff = true;

		if (Input.GetAxisRaw ("Escape") > 0)
			escape = true;

		if (Input.GetAxisRaw ("Graffiti") > 0)
			graffiti = true;

		if (Input.GetAxisRaw ("Jump") > 0)
			jump = true;
			
		if (Input.GetAxisRaw ("Espresso") > 0)
			espresso = true;

		if (Input.GetAxisRaw ("JoystickMouseClick") > 0)
			joystickMouseClick = true;
	}

	private void GatheriPhoneInput ()
	{
		if (!inputEnabled)
			return;

		if (!Utilities.IsGameLevel)
			return;
		
		// The on-screen button flags are set to false once read, so each tap registers once; the
		// else-if chain accepts at most one of them per frame, and parachute and graffiti wait
		// until their HUD textures have arrived.
		if (GamePlayScreen.Parachute && GameController.singleton.parachuteGUITextureArrived) {

			parachute = true;	
			GamePlayScreen.Parachute = false;
			//HideGraffiti
			HUD.singleton.GraffitiObject.SetActive (false);
		} else if (GamePlayScreen.Graffiti && GameController.singleton.graffitiGUITextureArrived) {
			
			graffiti = true;
			GamePlayScreen.Graffiti = false;
			// Two scale tweens on the graffiti HUD object, the second beginning 0.1 seconds after
			// the first.
			iTween.ScaleTo (HUD.singleton.GraffitiObject, iTween.Hash ("scale", new Vector3 (1, 40, 40), 
			                                                           "time", 0.3f, 
			                                                           "transition", "easeOutCubic"));
			iTween.ScaleTo (HUD.singleton.GraffitiObject, iTween.Hash ("scale", new Vector3 (1, 30, 30), 
			                                                           "time", 0.3f, "transition", "easeInCubic", "delay", 0.1f));
			
		} else if (GamePlayScreen.ThumbUp) {			
			thumbsUp = true;
			GamePlayScreen.ThumbUp = false;			
		} else if (GamePlayScreen.ThumbDn) {
			flipOff = true;
			GamePlayScreen.ThumbDn = false;			
		} 

		if (Options.UseCardboardMove || Options.UseAccelerometerMove) {
			for (int i = 0; i < Input.touches.Length; i++) {
				Touch touch = Input.touches [i];
				// Touch y is flipped so the point uses a top-left origin, the same as the Rect
				// quadrants.
				Vector2 touchPoint = new Vector2 (touch.position.x, Screen.height - touch.position.y);
				//middlebottom -> enable lookcontrol
				if (!leftBottom.Contains (touchPoint) && mouseLookEnabled &&
					!Mathf.Approximately (Options.MouseSensitivity.Value, 0) &&
					touch.phase == TouchPhase.Began) {
					lastLookTouchPos = touchPoint;
					lookFingerID = touch.fingerId;
					lookControlFingerDown = true;				
				}
				//lookfinger is moving
				if (touch.fingerId == lookFingerID) {
					// Example: at sensitivity 1 the modifier is 30; a 100 px drag across a 1000 px
					// wide screen gives 0.1 * 2 * 30 = 6, and 100 px down a 500 px tall screen
					// gives 0.2 * 0.75 * 30 = 4.5, stored as mousey = -4.5.
					float sensitivityModifier = 30.0f * Options.MouseSensitivity.Value;
					touchDelta.x = ((touchPoint.x - lastLookTouchPos.x) / Screen.width) * 2.0f * sensitivityModifier;
					touchDelta.y = ((touchPoint.y - lastLookTouchPos.y) / Screen.height) * 0.75f * sensitivityModifier;

					mousex = touchDelta.x;
					mousey = -touchDelta.y;
					lastLookTouchPos = new Vector2 (touchPoint.x, touchPoint.y); //the coordinates are always from topleft corner
				}
				//finger is leaving
				if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
					//either the look control finger
					
					if (touch.fingerId == lookFingerID) {
						// Releasing the look finger frees look control for the next new touch.
						lookFingerID = -1;
						lookControlFingerDown = false;
					}				
				}
			}
	
	
			//================================
			//MOUSE EDITOR OVERRIDE			
			if (!Input.GetMouseButton (0)) {
				// Unity reports a touch as mouse button 0 by default, so look deltas only last
				// while a finger or the mouse button is held.
				mousex = 0;
				mousey = 0;
			}
		}
		// Uses the larger horizontal speed component divided by 20, clamped to 1–1.5: speed 10
		// gives 1.0, 25 gives 1.25, 40 gives 1.5.
		float playerSpeed = Mathf.Max (Mathf.Abs (Player.singleton.playerSpeed.x), Mathf.Abs (Player.singleton.playerSpeed.z)) / 20;
		float speedOffset = Mathf.Clamp (playerSpeed, 1.0f, 1.5f);
		
		
		if (Options.UseAccelerometerMove) {
			//normal acceleration:
			Vector3 acc = new Vector3 (Input.acceleration.y * Options.IsOriginalScreenOrientation, -Input.acceleration.x * Options.IsOriginalScreenOrientation * bedModeMultiplier, Input.acceleration.z * bedModeMultiplier)
				- accelerometerCalibrationPoint;
			// Equals 1 + acceleration.y; when z is not negative, twice this amount is taken off x
			// (y = -0.8 takes 0.4 off).
			float acc1 = (-1f - Input.acceleration.y) * -1;
			if (Input.acceleration.z >= 0) {
				acc.x -= acc1 * 2;
			}


			// The sign is kept while the magnitude is scaled by sensitivity, blockAccelValue and
			// speed and then passed through the curve.
			acc.x = Mathf.Sign (acc.x) * accelerometerCurve.Evaluate (Mathf.Abs (acc.x) * Options.TiltSensitivity.Value * blockAccelValue * speedOffset);
			acc.y = Mathf.Sign (acc.y) * accelerometerCurve.Evaluate (Mathf.Abs (acc.y) * Options.TiltSensitivity.Value * blockAccelValue * speedOffset);

			// Caps the length of the full vector, z included, at 1.
			if (acc.sqrMagnitude > 1.0f)
				acc.Normalize ();

			// Tilt x drives forward movement and negated tilt y drives sideways movement.
			vertical = acc.x;
			horizontal = -acc.y; //invert this for beter ergonomy
			
			//visual feedback
			if (accelerationFeedbackPlaneTransform != null) {
				Vector3 newPos = accelerationFeedbackPlaneTransform.localPosition;
				newPos.x = horizontal * 3f;
				newPos.y = vertical * 3f;
				accelerationFeedbackPlaneTransform.localPosition = (newPos - Vector3.Lerp (newPos, lowpassvalue, 0.01f)) * 61f;
			}
		}
		if (Options.UseCardboardMove) {
			// The head's forward direction projected onto the ground (x, z), shaped by the same
			// curve; as this runs after the tilt block, it replaces tilt values when both options
			// are on.
			Vector3 dir = CardboardHeadObject.transform.forward;
			Vector2 cardboardDirection = new Vector2 (dir.x, dir.z);

			cardboardDirection.x = Mathf.Sign (cardboardDirection.x) * accelerometerCurve.Evaluate (Mathf.Abs (cardboardDirection.x) * Options.TiltSensitivity.Value * blockAccelValue * speedOffset);
			cardboardDirection.y = Mathf.Sign (cardboardDirection.y) * accelerometerCurve.Evaluate (Mathf.Abs (cardboardDirection.y) * Options.TiltSensitivity.Value * blockAccelValue * speedOffset);

			horizontal = cardboardDirection.x;
			vertical = cardboardDirection.y;
		}
	}

	private void CalculateLeftRightRects ()
	{
		float w = Screen.width;
		float h = Screen.height;
		// The four screen quadrants in top-left-origin pixels.
		leftBottom = new Rect (0, h / 2, w / 2, h / 2);
		leftTop = new Rect (0, 0, w / 2, h / 2);
		rightBottom = new Rect (w / 2, h / 2, w / 2, h / 2);
		rightTop = new Rect (w / 2, 0, w / 2, h / 2);
	}

	// reset cached inputs to zero
	private void ResetInputs ()
	{
		horizontal = 0.0f;
		vertical = 0.0f;
		mousex = 0.0f;
		mousey = 0.0f;
		flipOff = false;
		thumbsUp = false;
		escape = false;
		parachute = false;
		graffiti = false;
		jump = false;
		espresso = false;
		joystickMouseClick = false;
	}
}
