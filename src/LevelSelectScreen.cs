/*
 * Runs the level-select menu. It keeps one current LevelGallery out of three and sends mouse
 * buttons and keyboard input either to that gallery's selection or to string-named actions. It
 * hands control to the choice, main or loading screen. Show and InitLevelGalleries pick the
 * gallery (from PlayerPrefs unless one is already set), enter it and reset the camera;
 * TransitionOut pulls the camera back before it disables the cameras and lights. An inputEnabled
 * flag gates all handling; it is cleared by Hide, by TransitionOut and for a short time after each
 * gallery switch. HandleNebin plays at most one radio voice clip per Show, chosen from how many
 * levels are unlocked.
 */
using UnityEngine;
using System.Collections;

public class LevelSelectScreen : GameScreen
{
	
	/// <summary>
	/// Pairs a clip with a count of unlocked levels. HandleNebin plays the clip once more than that
	/// many levels are unlocked and the saved index is still below the count.
	/// </summary>
	[System.Serializable]
	public class NebinClip
	{
		public int number;
		public AudioClip clip;
	}
	
	private const float transitionTime = 0.1f;
	
	private bool inputEnabled = false;
	public LevelSelectCamera levelSelectCamera;
	public LevelSelectHUD levelSelectHUD;
	public Camera hudCam;
	
	public DLCLevelGallery dlcLevelGallery;
	public LevelGallery normalLevelGallery;
	public AwesomeLevelGallery awesomeLevelGallery;
	
	/// <summary>
	/// Public so it can be set before the screen opens; InitLevelGalleries only fills it when it is
	/// null. Most handlers below use it without a null check, so it must be set before input
	/// arrives.
	/// </summary>
	[System.NonSerialized]
	public LevelGallery currentLevelGallery;
	
	public GameScreen mainScreen;
	public GameScreen choiceScreen;
	public GameScreen loadingScreen;
	
	public AudioClip enterClip;
	public AudioClip levelButtonSelectedClip;
	
	public NebinClip[] nebinClips;
	public NebinClip[] awesomeNebinClips;
	
	public AudioClip radioCrackleClip;
	public AudioClip radioNoiseClip;
	public AudioClip radioOffClip;
	
	public BoxCollider upArrowCollider;
	public BoxCollider downArrowCollider;
	
	[System.NonSerialized]
	public float timeOfGallerySwitch = 0f;
	
	/// <summary>
	/// Camera pose captured in Start, so that Show can undo the pull-back and roll that
	/// TransitionOut applies.
	/// </summary>
	private float camStartingLocalZPosition;
	private Quaternion camStartingLocalRotation;
	
	public Material skyboxMat;
	public float skyboxFadeSpeed;
	
	public static LevelSelectScreen instance;
	
	/// <summary>
	/// Tracks how still the mouse is, for DoButton. The timer counts up each Update and restarts
	/// when the cursor is more than 40 units from the anchor point, which then becomes the new
	/// anchor.
	/// </summary>
	private Vector2 lastStableMousePosition = Vector2.zero;
	private float stableMousePositionTimer = 0f;
	private const float stableMousePositionTimeThreshold = 1f;
	private const float stableMousePositionDeltaThreshold = 40f;
	
	 public bool IsCurrentGallery_Normal{
	 	get{
	 		return currentLevelGallery == normalLevelGallery;
	 	}
	 }
	 
	 public bool IsCurrentGallery_Awesome{
	 	get{
	 		return currentLevelGallery == awesomeLevelGallery;
	 	}
	 }
	 
	 public bool IsCurrentGallery_DLC{
	 	get{
	 		return currentLevelGallery == dlcLevelGallery;
	 	}
	 }
	
	
	protected override void Awake ()
	{
		base.Awake ();
		
		instance = this;
		
		// The camera at index 1 of the base class's cameras is the one that TransitionOut moves
		// and Show restores.
		camT = cameras[1].transform;

		// Copies the material so that the alpha fades in Update and InitLevelGalleries change only
		// this copy and not the shared asset.
		skyboxMat = Instantiate(skyboxMat) as Material;
		
		levelSelectCamera.GetComponent<Skybox>().material = skyboxMat;
		
	}
	
	void OnDestroy()
	{
		// Clears the static only if it still points here, so a newer instance is not wiped.
		if(instance == this)
			instance = null;
	}
	
	void Start()
	{
		camStartingLocalZPosition = camT.localPosition.z;
		camStartingLocalRotation = camT.localRotation;
	}
	
	public override void DoButton (Button button, ButtonEvents buttonEvent, bool fromSameButton, Camera fromCamera)
	{
		if(button == null)
			return;
		
		
		if(!inputEnabled)
			return;
		
		//Bit of hackery here for the level buttons. Sometimes the mouse moves over them, fading in the selected level
		//screen, and then is stationary when it's clicked. This causes it to think that the click on the same button
		//that just faded in the selected level screen is actually on a different button, which then leads to a button
		//selection sound, which is pretty annoying. This checks if the object is a level button, and also checks if the
		//mouse has been stable for 1 second, in which case the sound will play even if the original button was different.
		fromSameButton = fromSameButton || (button is LevelButton && stableMousePositionTimer > stableMousePositionTimeThreshold);
		
		// Buttons flagged actionOnDown fire when pressed. All other buttons fire on release, and
		// only when released over the same button they were pressed on.
		if((button.actionOnDown && buttonEvent == ButtonEvents.onDown) 
		|| (!button.actionOnDown && buttonEvent == ButtonEvents.onUp && fromSameButton))
		{	
			// Level buttons and DLC pack cards change the gallery selection instead of running an
			// action. The selection clip plays only when the select call returns true.
			if(button is LevelButton)
			{
				bool buttonWasLocked = currentLevelGallery.SelectLevelButton(button as LevelButton);
				if(buttonWasLocked)
					AudioManager.Singleton.Play(levelButtonSelectedClip);
			}
			else if(button is DLCLevelPackCard && currentLevelGallery is DLCLevelGallery)
			{
				bool buttonWasLocked = dlcLevelGallery.SelectDLCLevelPackCard(button as DLCLevelPackCard);
				if(buttonWasLocked)
					AudioManager.Singleton.Play(levelButtonSelectedClip);
			}
			else 
			{
				DoButtonAction(button.action);
			}
		}
		
		// Tooltip handling runs on hover and exit whether or not an action fired above.
		if(buttonEvent == ButtonEvents.onHover)
			levelSelectHUD.ShowTooltip(button.tooltip);
		
		else if(buttonEvent == ButtonEvents.onExit)
			levelSelectHUD.ShowTooltip(string.Empty);
		
	}
	
	public override void DoButtonAction (string action)
	{
		if(!inputEnabled)
			return;
		
		if(action == "leave")
		{
			GUIController.Instance.SetScreen(mainScreen);
		}
		else if(action == "play" || action == "view")
		{
			LoadSelectedLevel();
		}
		else if(action == "unlock")
		{
			// A level can be bought only if a neighbour is unlocked and the player has enough of
			// the gallery's currency: teeth for the normal gallery, kneecaps otherwise. A
			// zero-cost level gets the Tutorial refusal. For example, cost 5 with 3 teeth gives
			// TooPoor. Every branch ends on the choice screen.
			if(currentLevelGallery.IsAdjacentUnlocked)
			{
				LevelButton button = currentLevelGallery.SelectedLevelButton;
				
				bool goodCurrency = false;
				
				if(instance.IsCurrentGallery_Normal)
					goodCurrency = PlayerData.Teeth >= button.Data.cost;
				else if(instance.IsCurrentGallery_Awesome)
					goodCurrency = PlayerData.Kneecaps >= button.Data.cost;
				else if(instance.IsCurrentGallery_DLC)
					goodCurrency = PlayerData.Kneecaps >= button.Data.cost;
				
				if(goodCurrency)
				{					
					if(button.Data.cost > 0)
					{
						ChoiceScreen.instance.ShowUnlock();
						GUIController.Instance.SetScreen(choiceScreen);
					}
					else
					{
						ChoiceScreen.instance.ShowCantUnlock(ChoiceScreen.CantUnlockReasons.Tutorial);
						GUIController.Instance.SetScreen(choiceScreen);
					}
				}
				else
				{
					ChoiceScreen.instance.ShowCantUnlock(ChoiceScreen.CantUnlockReasons.TooPoor);
					GUIController.Instance.SetScreen(choiceScreen);
				}
			}
			else
			{
				ChoiceScreen.instance.ShowCantUnlock(ChoiceScreen.CantUnlockReasons.UnlockAdjacent);
				GUIController.Instance.SetScreen(choiceScreen);
			}
		}
		else if(action == "noo")
		{
			//Excuse me special-case tip text
			LevelButton lb = currentLevelGallery.SelectedLevelButton;
			
			if(lb.Data.name == "Excuse Me")
				ChoiceScreen.instance.ShowSpecialCaseTipText();
			else
				ChoiceScreen.instance.ShowRandomTipText();
			
			
			GUIController.Instance.SetScreen(choiceScreen);
		}
		else if(action == "switchGalleryUp" || action == "switchGalleryDown")
		{	
			if(currentLevelGallery == null)
			{
				Debug.LogError("Current level gallery is NULL when trying to switch galleries.");
				return;
			}
			
			// galleryAbove and galleryBelow link the galleries into a stack. A null neighbour
			// marks an end, so the switch is ignored.
			LevelGallery newGallery = action == "switchGalleryUp" ? currentLevelGallery.galleryAbove : currentLevelGallery.galleryBelow;
			
			if(newGallery == null)
				return;
			
			timeOfGallerySwitch = Time.time;
			
			// Exit runs on the old gallery before the reassignment and Enter runs on the new one
			// after it. The stored name is what InitLevelGalleries restores the next time.
			currentLevelGallery.Exit();
			
			currentLevelGallery = newGallery;
			
			currentLevelGallery.Enter();
			
			PlayerPrefs.SetString("previouslySelectedLevelGallery", currentLevelGallery.galleryName);
			
			//Enable/disable the collider(s). This is to stop the mouse from hovering over them.
			upArrowCollider.enabled = currentLevelGallery.galleryAbove != null;
			downArrowCollider.enabled = currentLevelGallery.galleryBelow != null;
			
			// Input stays off for 0.3 s after a switch. Together with Update's Shift+vertical
			// handling, this limits how fast galleries can change.
			StartCoroutine(DisableInput(0.3f));
						
		}
		else if(action == "buyDLCLevelPack")
		{
			if(currentLevelGallery != dlcLevelGallery)
			{
				Debug.LogError("Got button action buyDLCLevelPack in non DLC gallery. This shouldn't happen!");
				return;
			}
			
			if(dlcLevelGallery.selectedDLCLevelPackCard == null)
			{
				Debug.LogError("There's no selected DLC Level Pack Card in DLC gallery. How'd we get the buy action?");
				return;
			}
			
			// Standalone builds open the store overlay with the pack's appID. Convert.ToUInt32
			// throws if that value can't be converted to an unsigned 32-bit number.
			if(Utilities.platform == Platform.Standalone)
			{
				Debug.Log("Going to store page with appID: " + dlcLevelGallery.selectedDLCLevelPackCard.packData.appID);
				SteamLinkHook.Instance.BringUpStorePageWithOverlay(System.Convert.ToUInt32(dlcLevelGallery.selectedDLCLevelPackCard.packData.appID));
			}
			else if(Utilities.IsiOS)
			{
				Debug.Log("Trying to purchase DLC with product identifier: " + dlcLevelGallery.selectedDLCLevelPackCard.packData.iOSProductIdentifier);
				
			}
		}
		else if(action == "goToFirstLevelOfDLCLevelPack")
		{
			if(currentLevelGallery != dlcLevelGallery)
			{
				Debug.LogError("Got button action goToFirstLevelOfDLCLevelPack in non DLC gallery. This shouldn't happen!");
				return;
			}
			
			if(dlcLevelGallery.selectedDLCLevelPackCard == null)
			{
				Debug.LogError("There's no selected DLC Level Pack Card in DLC gallery. How'd we get the goToFirstLevel action?");
				return;
			}
			
			// Selects the pack's first level button. The pack needs at least one entry, or the
			// indexing throws.
			dlcLevelGallery.SelectLevelButton((LevelButton)dlcLevelGallery.selectedDLCLevelPackCard.levelButtons[0]);
		}
		else if(action == "leaderboardLevel")
		{
			
		}
		else if(action == "restoreTransactions")
		{
			dlcLevelGallery.UnlockSelectedDLCPackViaCheat();
			normalLevelGallery.UnlockAllLevelsViaCheat();
		}
	}
	
	/// <summary>
	/// Input comes back after the delay only if this screen is still current. A screen change
	/// during the wait leaves input off until Show turns it on again.
	/// </summary>
	IEnumerator DisableInput (float duration)
	{
		inputEnabled = false;
		yield return new WaitForSeconds (duration);
		if (GUIController.Instance.currentScreen == this){
			inputEnabled = true;
		}
	}
	
	/// <summary>
	/// Stores the selected button's data in a static and names the scene: levels go to
	/// GameController.LevelData and GameplayScene, replays and items to LevelReplay.ReplayData and
	/// ReplayScene. Any other type leaves levelToLoad as it was. The loading screen then does the
	/// actual load.
	/// </summary>
	public void LoadSelectedLevel ()
	{
		if(Options.MusicEnabled)
			MenuAudio.instance.FadeMusic();
		
		LevelButtonData lbd = currentLevelGallery.SelectedLevelButton.Data;
		
		if(lbd.type == LevelButtonData.ButtonType.level)
		{
			GameController.LevelData = lbd;
			LoadingScreen.levelToLoad = "GameplayScene";
		}
		else if(lbd.type == LevelButtonData.ButtonType.replay || lbd.type == LevelButtonData.ButtonType.item)
		{
			LevelReplay.ReplayData = lbd;
			LoadingScreen.levelToLoad = "ReplayScene";
		}
		
		LoadingIndicator.instance.ShowIndicator();
		
		GUIController.Instance.SetScreen(loadingScreen);
		
	}
	
	void Update ()
	{
		if(GUIController.Instance.currentScreen != this)
			return;
		
		// Skybox alpha rises by skyboxFadeSpeed per second and is capped at 1. At a speed of 2 it
		// goes from 0 to 1 in half a second.
		Color curColor = skyboxMat.color;
		curColor.a = Mathf.Min(1f, curColor.a + Time.deltaTime * skyboxFadeSpeed);
		skyboxMat.color = curColor;
		
		// The anchor moves only on a reset, so slow drift still restarts the timer once its total
		// distance passes 40.
		stableMousePositionTimer += Time.deltaTime;
		
		//resetting the stableMousePositionTimer if the mouse has moved enough since the last "stable" screen position.
		if(Vector2.Distance((Vector2)Cursor.Singleton.MousePosition, lastStableMousePosition) > stableMousePositionDeltaThreshold)
		{
			lastStableMousePosition = (Vector2)Cursor.Singleton.MousePosition;
			stableMousePositionTimer = 0f;
		}
		
		if(inputEnabled)
		{
			if(currentLevelGallery != null)
			{
				// Shift plus vertical switches galleries. Without Shift, the directions are tried
				// in the order down, up, right, left. The || stops at the first move that
				// succeeds, so the clip plays at most once per frame.
				if(Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
				{
					if(GameInput.VerticalSlowRepeat > 0f)
						DoButtonAction("switchGalleryUp");
					else if(GameInput.VerticalSlowRepeat < 0f)
						DoButtonAction("switchGalleryDown");
				}
				else
				{
					if(
						(GameInput.VerticalSlowRepeat < 0f && currentLevelGallery.MoveSelectionDown()) ||
						(GameInput.VerticalSlowRepeat > 0f && currentLevelGallery.MoveSelectionUp()) ||
						(GameInput.HorizontalSlowRepeat > 0f && currentLevelGallery.MoveSelectionRight()) ||
						(GameInput.HorizontalSlowRepeat < 0f && currentLevelGallery.MoveSelectionLeft())
					)
					AudioManager.Singleton.Play(levelButtonSelectedClip);
				}
			}
			
			if(GameInput.Escape)
			{
				GUIController.Instance.SetScreen(mainScreen);
			}
			
			// Okay runs whatever action the gallery's play button carries, as if that button had
			// been clicked.
			if(Input.GetAxisRaw("Okay") > 0f && currentLevelGallery.SelectedLevelButton != null)
			{
				DoButtonAction(currentLevelGallery.playButton.action);
			}
			
			if(Input.GetKeyUp(KeyCode.Escape))
			{
				DoButtonAction("leave");
			}
		}
	}
	
	/// <summary>
	/// Each unlock helper refreshes a gallery's selection after unlocking.
	/// </summary>
	public void UnlockDemoLevels()
	{
		normalLevelGallery.UnlockAllLevelsViaCheat();
		currentLevelGallery.RefreshSelection();
	}
	
	public void UnlockAllLevels()
	{
		normalLevelGallery.UnlockAllLevelsViaCheat();
		currentLevelGallery.RefreshSelection();
	}
	
	public void UnlockDLCLevels()
	{
		print ("UNLOCKING DLC");
		dlcLevelGallery.UnlockAllLevelsViaCheat();
		currentLevelGallery.RefreshSelection();
	}
	
	public void UnlockSelectedLevel()
	{
		if(currentLevelGallery != null)
		{
			currentLevelGallery.UnlockSelectedLevelViaCheat();
			currentLevelGallery.RefreshSelection();			
		}
	}
	
	public void UnlockSelectedDLCPack()
	{
		if(currentLevelGallery != null && IsCurrentGallery_DLC)
		{
			dlcLevelGallery.UnlockSelectedDLCPackViaCheat();
			dlcLevelGallery.RefreshSelection();
		}
	}
	
	void HandleNebin ()
	{
		// Coming back from the choice screen skips the clip entirely.
		if(GUIController.Instance.lastScreen == ChoiceScreen.instance)
			return;
		
		int numberOfRegularLevelsPlayed = 0;
		int numberOfAwesomeLevelsPlayed = 0;
		
		//Count how many levels that are unlocked
		foreach (LevelButtonData lbd in LevelGallery.levelButtonDataDictionary.Values)
		{
			if(lbd.type == LevelButtonData.ButtonType.level && lbd.levelType == LevelButtonData.LevelType.Normal && !lbd.Locked)
				numberOfRegularLevelsPlayed++;
			
			if(lbd.type == LevelButtonData.ButtonType.level && lbd.levelType == LevelButtonData.LevelType.Awesome && !lbd.Locked)
				numberOfAwesomeLevelsPlayed++;
		}
		
		// Clips are checked in array order and only the first qualifying one plays; the saved
		// index then rises to its number. Example: numbers 3 and 6, eight unlocked, saved index 3.
		// The 3 clip fails the index check, and the 6 clip passes, plays and sets the index to 6.
		// Because the check uses strict >, exactly 6 unlocked would not play the 6 clip.
		if(instance.IsCurrentGallery_Awesome)
		{
			for(int i=0; i<awesomeNebinClips.Length; i++)
			{
				NebinClip nc = awesomeNebinClips[i];
				
				if (numberOfAwesomeLevelsPlayed > nc.number && PlayerData.AwesomeNebinIndex < nc.number)
				{
					StartCoroutine (PlayNebinClip(nc.clip));
					PlayerData.AwesomeNebinIndex = nc.number;
					break;
				}
			}
		}
		else
		{
			for (int i=0; i<nebinClips.Length; i++)
			{
				NebinClip nc = nebinClips[i];
				
				if (numberOfRegularLevelsPlayed > nc.number && PlayerData.NebinIndex < nc.number)
				{
					StartCoroutine (PlayNebinClip(nc.clip));
					PlayerData.NebinIndex = nc.number;
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Sequence: half a second of pause, music lowered to 0.05, crackle, 2.5 s, noise, 0.25 s, then
	/// the voice. Reaching the main screen while the voice plays stops both sources. Afterwards the
	/// music returns to full unless the main screen is showing, and the noise stops after another
	/// half second.
	/// </summary>
	IEnumerator PlayNebinClip (AudioClip nebinClip)
	{
		yield return new WaitForSeconds (.5f);
		
		if (Options.MusicEnabled)
			MenuAudio.instance.levelSelectMusic.TargetVolume = .05f;
		
		AudioManager.Singleton.Play (radioCrackleClip);
		yield return new WaitForSeconds (2.5f);
		
		AudioSource radioNoiseSource = AudioManager.Singleton.Play (radioNoiseClip, .5f, 1f, true);
		yield return new WaitForSeconds (.25f);
		
		AudioSource nebinSource = AudioManager.Singleton.Play (nebinClip);
		
		
		while (nebinSource.isPlaying){
			if (GUIController.Instance.currentScreen == MainScreen.instance){ 
				AudioManager.Singleton.Play (radioOffClip);
				radioNoiseSource.Stop();
				nebinSource.Stop();	
			}
			yield return null;
		}
		
		yield return new WaitForSeconds (.5f);
		
		if (Options.MusicEnabled && GUIController.Instance.currentScreen != MainScreen.instance)
			MenuAudio.instance.levelSelectMusic.TargetVolume = 1f;

		AudioManager.Singleton.Play (radioOffClip);
		radioNoiseSource.Stop();
	}
	
	public void InitLevelGalleries()
	{
		//Only determining the initial gallery if it hasn't been set by one of the selection doors.
		
		
		if(currentLevelGallery == null)
		{
			
			// The saved name defaults to "normal" on the first run. Only "normal" and "dlc" are
			// mapped here.
			string previouslySelectedLevelGallery = PlayerPrefs.GetString("previouslySelectedLevelGallery", "normal");
			
			if(previouslySelectedLevelGallery == "normal")
				currentLevelGallery = normalLevelGallery;
			else if(previouslySelectedLevelGallery == "dlc")
				currentLevelGallery = dlcLevelGallery;
		}
		
		normalLevelGallery.Init();
		dlcLevelGallery.Init();
		
		currentLevelGallery.Enter();

		// Alpha is forced to 1 here, and the camera snaps straight to the gallery's height.
		Color curColor = skyboxMat.color;
		curColor.a = 1f;
		skyboxMat.color = curColor;
		
		levelSelectCamera.ImmediatelyMoveToCurrentGalleryHeight();
		
		// Arrow colliders are enabled only where a neighbouring gallery exists.
		upArrowCollider.enabled = currentLevelGallery.galleryAbove != null;
		downArrowCollider.enabled = currentLevelGallery.galleryBelow != null;
	}
	
	public override IEnumerator TransitionIn ()
	{
		// Sets up the galleries, then unlocks the whole normal gallery every time the screen
		// transitions in.
		InitLevelGalleries();
		instance.UnlockAllLevels();
		yield return null;
		
	}
	
	public override IEnumerator TransitionOut ()
	{
		inputEnabled = false;
		float startTime = Time.time;
		
		// For 0.1 s the camera slides back 16 units per second and rolls 16 degrees per second,
		// about 1.6 units and 1.6 degrees in total.
		while (Time.time - startTime < transitionTime)
		{			
			camT.localPosition -= Vector3.forward * Time.deltaTime * 16f;
			camT.localRotation *= Quaternion.AngleAxis (Time.deltaTime*16f*-1f, Vector3.forward);
			yield return null;
		}
		
		foreach (Camera cam in cameras)
			cam.enabled = false;
		
		foreach (Light l in lights)
			l.enabled = false;

	}
	
	public override void Show ()
	{
		InitLevelGalleries();
		if (Options.MusicEnabled)
			MenuAudio.instance.SwitchToLevelSelectMusic(true);
		
		// Runs after InitLevelGalleries so that the Awesome check sees the final current gallery.
		// Input is enabled last, after the camera pose is restored.
		HandleNebin();
		
		foreach (Camera cam in cameras)
			cam.enabled = true;
		
		Vector3 newCamPos = camT.localPosition;
		newCamPos.z = camStartingLocalZPosition;
		
		camT.localPosition = newCamPos;
		camT.localRotation = camStartingLocalRotation;
		
		foreach (Light l in lights)
			l.enabled = true;
		
		FadePlane.instance.Alpha = 1f;
		
		inputEnabled = true;
	}
	
	public override void Hide ()
	{
		inputEnabled = false;
		
		foreach (Camera cam in cameras)
			cam.enabled = false;
		
		foreach (Light l in lights)
			l.enabled = false;
		
		FadePlane.instance.Alpha = 1f;
	}
}
