// The engine's part, as the scene files would be: builds each scene's objects and sets their fields.
// Art is blank: plain materials, silent clips with a length, empty colliders of a size.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// A layer index, not a mask: objects get gameObject.layer = 5, while the click managers get
	/// the mask 1 &lt;&lt; 5 = 32.
	/// </summary>
	public const int uiLayer = 5;

	/// <summary>The scenes built so far, in order.</summary>
	public static readonly List<string> Loaded = new List<string> ();

	/// <summary>
	/// Records the name before building, so a name other than the three known scenes still appears
	/// in Loaded but gets no objects.
	/// </summary>
	public static void Build (string scene)
	{
		Loaded.Add (scene);
		if (scene == "LoaderScene")
			Loader ();
		else if (scene == "MenuScene")
			Menu ();
		else if (scene == "GameplayScene")
			Gameplay ();
	}

	/// <summary>
	/// Parenting comes before the position, so the position is a world point; a child lands exactly
	/// where asked, not offset by its parent.
	/// </summary>
	static GameObject Make (string name, Vector3 position, Transform parent = null)
	{
		var go = new GameObject (name);
		go.transform.parent = parent;
		go.transform.position = position;
		return go;
	}

	static T Add<T> (string name, Vector3 position = default(Vector3), Transform parent = null) where T : Component, new()
	{
		return Make (name, position, parent).AddComponent<T> ();
	}

	/// <summary>
	/// Each call adds another BoxCollider, so calling it on an object that already has one leaves
	/// both in place.
	/// </summary>
	static BoxCollider Box (Component c, Vector3 size, bool trigger = false)
	{
		var box = c.gameObject.AddComponent<BoxCollider> ();
		box.size = size;
		box.isTrigger = trigger;
		return box;
	}

	static Camera Cam (string name, Vector3 position, bool enabled = false)
	{
		var cam = Add<Camera> (name, position);
		cam.enabled = enabled;
		return cam;
	}

	/// <summary>
	/// The object's name, its action and its tooltip are the same string, and every such button
	/// gets a 1.5 by 1.5 by 0.2 box.
	/// </summary>
	static T MenuButton<T> (string action, Vector3 position, Transform parent) where T : Button, new()
	{
		var button = Add<T> (action, position, parent);
		button.action = button.tooltip = action;
		Box (button, new Vector3 (1.5f, 1.5f, .2f));
		return button;
	}

	static AudioClip Clip (string name, float length = 1f)
	{
		return new AudioClip (name, length);
	}

	/// <summary>
	/// Names run from name0 to name(count-1), each one second long; Clips("splashVO", 3) gives
	/// splashVO0, splashVO1 and splashVO2.
	/// </summary>
	static AudioClip[] Clips (string name, int count)
	{
		var clips = new AudioClip[count];
		for (int i = 0; i < count; i++)
			clips [i] = Clip (name + i);
		return clips;
	}

	static Material Mat (string name)
	{
		return new Material { name = name };
	}

	// Each TextMesh field left empty gets a text object of its own under the parent.
	static void Texts (Component c, Transform parent)
	{
		// GetFields() returns only public fields; a field already set keeps its object, and each
		// new text object takes the field's name.
		foreach (FieldInfo f in c.GetType ().GetFields ())
			if (f.FieldType == typeof(TextMesh) && f.GetValue (c) == null)
				f.SetValue (c, Add<TextMesh> (f.Name, parent.position, parent));
	}

	/// <summary>
	/// Shared by the loader and menu scenes; the gameplay scene adds its own AudioManager but no
	/// fade plane or loading indicator.
	/// </summary>
	static void Common ()
	{
		Add<AudioManager> ("AudioManager");
		var fade = Add<GUITexture> ("FadePlane");
		// The fade plane starts disabled and fully transparent, alpha 0 on black.
		fade.enabled = false;
		fade.color = new Color (0, 0, 0, 0);
		fade.gameObject.AddComponent<FadePlane> ();
		var indicator = Add<LoadingIndicator> ("LoadingIndicator");
		indicator.indicatorTexture = indicator.gameObject.AddComponent<GUITexture> ();
		indicator.indicatorTexture.enabled = false;
		indicator.fadeInSpeed = 1f;
	}

	static void Loader ()
	{
		Add<Camera> ("Main Camera");
		Common ();
		var loader = Add<LoaderScene> ("Loader");
		loader.emitter = loader.gameObject.AddComponent<ParticleEmitter> ();
		loader.gameObject.AddComponent<AudioSource> ().clip = Clip ("pop", .3f);
		loader.flaskMat = Mat ("flask");
		loader.jellyMat = Mat ("jelly");
		loader.jellyMatSmall = Mat ("jellySmall");
		loader.splashVOs = Clips ("splashVO", 3);
		loader.backgroundAudio = Clip ("splashBackground", 5f);
	}

	static void Menu ()
	{
		Common ();
		Add<Cursor> ("Cursor");
		Add<GUIController> ("GUIController");
		Add<GameInput> ("GameInput");
		var menuAudio = Add<MenuAudio> ("MenuAudio");
		menuAudio.setupClip = Clip ("setup");
		// Both music sources are children of MenuAudio and get looping 60 s clips named after
		// their objects.
		menuAudio.mainMenuMusic.source = Add<AudioSource> ("MainMenuMusic", Vector3.zero, menuAudio.transform);
		menuAudio.levelSelectMusic.source = Add<AudioSource> ("LevelSelectMusic", Vector3.zero, menuAudio.transform);
		foreach (AudioSource source in new[] { menuAudio.mainMenuMusic.source, menuAudio.levelSelectMusic.source }) {
			source.clip = Clip (source.name, 60f);
			source.loop = true;
		}
		var cad = Add<CalnevexCADLoader> ("CalnevexCADLoader");
		cad.levelFolder = "CalnevexCAD";
		cad.listText = Add<TextMesh> ("LevelList", Vector3.zero, cad.transform);
		cad.listText.gameObject.SetActive (false);

		// The Cardboard head gazes through CardboardClickManager; the ring under it fills.
		var head = Add<Camera> ("Head", Vector3.zero).transform;
		var gaze = Add<CardboardClickManager> ("CardboardClickManager");
		gaze.centerCamera = head.gameObject;
		// The mask built from the layer index matches the layer set on CardboardPlay below.
		gaze.uiLayer = 1 << uiLayer;
		// The ring is a child of the head one unit ahead of it; the head sits at the origin, so
		// world and local places agree.
		gaze.cursor = Make ("CursorRing", Vector3.forward, head);
		gaze.cursorTimerRenderer = gaze.cursor.AddComponent<Renderer> ();
		var ring = Add<CursorController> ("CursorTimer", Vector3.forward, head);
		ring.cam = head.GetComponent<Camera> ();
		ring.cursorTimerRenderer = ring.gameObject.AddComponent<Renderer> ();
		// Placed at (6, 0, 8) with a 3-unit box on the UI layer; the head at the origin has to
		// turn toward it to gaze at it.
		var cardboardPlay = Add<CardboardClickToPlay> ("CardboardPlay", new Vector3 (6, 0, 8));
		cardboardPlay.gameObject.layer = uiLayer;
		Box (cardboardPlay, new Vector3 (3, 3, 3));

		var main = Add<MainScreen> ("MainScreen");
		// Cam leaves each camera it makes disabled, so no screen's view renders until that screen
		// is shown.
		main.cameras = new[] { Cam ("MenuCamera", new Vector3 (0, 50, 0)) };
		main.replayCamera = Cam ("ReplayCamera", new Vector3 (0, 60, 0));
		string[] actions = { "LevelSelect", "Setup", "Quit", "CalnevexCAD" };
		// Four buttons two units apart at x = 2i - 3, that is -3, -1, 1 and 3, all at y 50 and z
		// 10.
		for (int i = 0; i < actions.Length; i++)
			MenuButton<Button> (actions [i], new Vector3 (2 * i - 3, 50, 10), main.transform);
		main.setupScreen = Add<GameScreen> ("SetupScreen");
		main.setupScreen.cameras = new[] { Cam ("SetupCamera", new Vector3 (0, 70, 0)) };

		var choice = Add<ChoiceScreen> ("ChoiceScreen");
		choice.cameras = new[] { Cam ("ChoiceCamera", new Vector3 (0, 90, 0)) };
		choice.messageText = Add<TextMesh> ("Message", new Vector3 (0, 91, 10), choice.transform);
		choice.tipTexts = new[] { "Kiss the buildings on your way down.", "Hug the towers for points.", "Land in the red for the biggest bonus." };
		MenuButton<Button> ("yes", new Vector3 (-1, 90, 10), choice.transform);
		MenuButton<Button> ("back", new Vector3 (1, 90, 10), choice.transform);
		var loading = Add<LoadingScreen> ("LoadingScreen");
		loading.cameras = new[] { Cam ("LoadingCamera", new Vector3 (0, 110, 0)) };

		var levelSelect = Add<LevelSelectScreen> ("LevelSelectScreen");
		// The level select view sits near x 100, away from the other screens' cameras, and its
		// buttons are children of this camera.
		var levelSelectCam = Cam ("LevelSelectCamera", new Vector3 (100, 0, 0));
		levelSelect.levelSelectCamera = levelSelectCam.gameObject.AddComponent<LevelSelectCamera> ();
		levelSelectCam.gameObject.AddComponent<Skybox> ();
		levelSelect.hudCam = Cam ("LevelSelectHUDCamera", new Vector3 (100, 0, -1));
		levelSelect.cameras = new[] { levelSelect.hudCam, levelSelectCam };
		levelSelect.lights = new[] { Add<Light> ("LevelSelectLight", new Vector3 (100, 10, 0)) };
		levelSelect.levelSelectHUD = Add<LevelSelectHUD> ("LevelSelectHUD");
		levelSelect.levelSelectHUD.tooltipText = Add<TextMesh> ("Tooltip", Vector3.zero, levelSelect.levelSelectHUD.transform);
		var play = MenuButton<Button> ("play", new Vector3 (100, -4, 10), levelSelectCam.transform);
		// MenuButton already gave each arrow a 1.5-unit box; Box adds a second, unit-sized one,
		// and that second collider is what the screen keeps.
		levelSelect.upArrowCollider = Box (MenuButton<Button> ("switchGalleryUp", new Vector3 (100, 4, 10), levelSelectCam.transform), Vector3.one);
		levelSelect.downArrowCollider = Box (MenuButton<Button> ("switchGalleryDown", new Vector3 (102, -4, 10), levelSelectCam.transform), Vector3.one);
		MenuButton<Button> ("leave", new Vector3 (98, -4, 10), levelSelectCam.transform);
		// Eight normal levels at cost 5; the first is then renamed and made free, while its
		// tooltip keeps the name "normal 1" set inside Gallery.
		var normal = levelSelect.normalLevelGallery = Gallery<LevelGallery> ("normal", 0, 8, 5, LevelButtonData.LevelType.Normal, play);
		normal.levelButtons [0].Data.name = "Excuse Me";
		normal.levelButtons [0].Data.cost = 0;
		// Four pack levels at cost 3, typed Normal like the main gallery.
		var dlc = levelSelect.dlcLevelGallery = Gallery<DLCLevelGallery> ("dlc", -20, 4, 3, LevelButtonData.LevelType.Normal, play);
		var card = MenuButton<DLCLevelPackCard> ("pack", new Vector3 (100, -17, 10), dlc.transform);
		card.packData = new DLCLevelPackCard.PackData { appID = "400001", iOSProductIdentifier = "levelpack1" };
		// The card shares the gallery's own array, so it covers exactly the four DLC level
		// buttons.
		card.levelButtons = dlc.levelButtons;
		levelSelect.awesomeLevelGallery = Gallery<AwesomeLevelGallery> ("awesome", 20, 4, 10, LevelButtonData.LevelType.Awesome, play);
		// Only the normal and DLC galleries are linked above and below each other; the awesome
		// gallery gets no neighbours.
		normal.galleryBelow = dlc;
		dlc.galleryAbove = normal;
		levelSelect.mainScreen = main;
		main.levelSelectScreen = levelSelect;
		levelSelect.choiceScreen = choice;
		levelSelect.loadingScreen = loading;
		levelSelect.enterClip = Clip ("enter");
		levelSelect.levelButtonSelectedClip = Clip ("levelButtonSelected");
		levelSelect.radioCrackleClip = Clip ("radioCrackle");
		levelSelect.radioNoiseClip = Clip ("radioNoise");
		levelSelect.radioOffClip = Clip ("radioOff");
		// One narration clip keyed by the number 4; the awesome list is empty, not null.
		levelSelect.nebinClips = new[] { new LevelSelectScreen.NebinClip { number = 4, clip = Clip ("nebin4", 4f) } };
		levelSelect.awesomeNebinClips = new LevelSelectScreen.NebinClip[0];
		levelSelect.skyboxMat = Mat ("skybox");
		levelSelect.skyboxFadeSpeed = 1f;

		Add<MainMenu> ("MainMenu");
	}

	/// <summary>
	/// Buttons go four to a row: x = 97 + 2(i % 4) gives 97, 99, 101 and 103, and each row is 2
	/// units lower, starting at y + 1. For y = 0 the sixth button (i = 5) sits at (99, -1, 10).
	/// </summary>
	static T Gallery<T> (string galleryName, float y, int count, int cost, LevelButtonData.LevelType type, Button play) where T : LevelGallery, new()
	{
		var gallery = Add<T> (galleryName + "Gallery", new Vector3 (100, y, 0));
		gallery.galleryName = galleryName;
		gallery.playButton = play;
		gallery.levelButtons = new LevelButton[count];
		for (int i = 0; i < count; i++) {
			// Each level button is named and actioned "level"; only its tooltip changes, to the
			// level's name such as "dlc 2".
			var button = gallery.levelButtons [i] = MenuButton<LevelButton> ("level", new Vector3 (97 + 2 * (i % 4), y + 1 - 2 * (i / 4), 10), gallery.transform);
			button.Data = new LevelButtonData { name = galleryName + " " + (i + 1), cost = cost, levelType = type };
			button.tooltip = button.Data.name;
		}
		// Every gallery is built inactive.
		gallery.gameObject.SetActive (false);
		return gallery;
	}

	// A gaze panel placed in front of the UI root when shown, holding one button of type T.
	static GameObject Panel<T> (string name, Transform root, Vector3 offset) where T : Component, new()
	{
		// Built as an inactive child at the root's position; the offset goes to PlaceUIOnEnable
		// rather than being applied here.
		var panel = Make (name, root.position, root);
		var place = panel.AddComponent<PlaceUIOnEnable> ();
		place.parent = root;
		place.forwardOffset = offset;
		place.flipLookAt = true;
		var button = Add<T> (name + "Button", root.position, panel.transform);
		// Only the button, not the panel, is on the UI layer and carries the 3 by 2 by 0.2 box the
		// gaze mask can hit.
		button.gameObject.layer = uiLayer;
		Box (button, new Vector3 (3, 2, .2f));
		panel.SetActive (false);
		return panel;
	}

	static void Gameplay ()
	{
		var level = Make ("Level", Vector3.zero);
		var controller = Add<GameController> ("GameController");
		controller.levelTransform = level.transform;
		// Five ascending thresholds: 2000, 5000, 8000, 11000 and 14000 points.
		controller.level = new Level { points_for_stars = new[] { 2000, 5000, 8000, 11000, 14000 } };
		Add<AudioManager> ("AudioManager");
		Add<GUIController> ("GUIController");
		Add<Achievement> ("Achievement");
		Add<TapToJumpScreen> ("TapToJumpScreen");
		Add<QualityAdaption> ("QualityAdaption");
		var music = Add<GameMusic> ("GameMusic");
		music.gameObject.AddComponent<AudioSource> ();
		music.gameMusics = Clips ("gameMusic", 2);

		// The player falls with its camera; the Cardboard head turns inside the camera.
		var player = Add<Player> ("Player", new Vector3 (0, 200, 0));
		// The player starts at (0, 200, 0), above the plate at y 150 and the bird at y 100.
		player.gameObject.layer = Layers.playerLayer;
		player.gameObject.AddComponent<Rigidbody> ();
		Box (player, Vector3.one);
		var playerCamera = Add<PlayerCamera> ("PlayerCamera", player.transform.position, player.transform);
		playerCamera.gameObject.AddComponent<Camera> ();
		// A bare, disabled Behaviour is what PostEffectsQualityManager receives as its motion
		// blur.
		var motionBlur = playerCamera.gameObject.AddComponent<Behaviour> ();
		motionBlur.enabled = false;
		Add<PostEffectsQualityManager> ("PostEffects").motionBlur = motionBlur;
		// Head is a child of the player camera, itself a child of the player, so the head falls
		// with the player.
		var head = Make ("Head", player.transform.position, playerCamera.transform);
		Add<MatchYRotation> ("Body", player.transform.position, player.transform).toMatch = head.transform;
		var input = Add<GameInput> ("GameInput");
		input.CardboardHeadObject = head;
		// A straight line from (0, 0) to (1, 1).
		input.accelerometerCurve = new AnimationCurve (new Keyframe (0, 0), new Keyframe (1, 1));
		input.accelerationFeedbackPlaneTransform = Add<Renderer> ("TiltFeedback", head.transform.position, head.transform).transform;

		// The Cardboard panels and the HUD hang from a root that follows the head's position and yaw.
		var root = Add<ParentUIRoot> ("UIRoot");
		root.headCamera = head.transform;
		var hud = Add<HUD> ("HUD");
		hud.eventText = Add<TextMesh> ("HUDEvent", Vector3.zero, hud.transform);
		hud.GraffitiObject = Make ("Graffiti", Vector3.zero, hud.transform);
		var follow = hud.gameObject.AddComponent<ParentToTransformForward> ();
		follow.parent = root.transform;
		// The HUD follows the root at 2 up and 6 ahead, facing it with the look flipped.
		follow.forwardOffset = new Vector3 (0, 2, 6);
		follow.lookAtParent = follow.flipLookAt = true;
		var manager = Add<CardboardManager> ("CardboardManager");
		manager.centerCamera = head;
		manager.uiLayer = 1 << uiLayer;
		manager.cursor = Make ("CursorRing", Vector3.zero, head.transform);
		manager.cursorTimerRenderer = manager.cursor.AddComponent<Renderer> ();
		// The jump panel sits 5 below and 5 ahead of the root, so the view must tilt down to reach
		// it; the level name sits 6 up and 8 ahead.
		manager.clickToStartUI = Panel<CardboardClickToJump> ("ClickToJump", root.transform, new Vector3 (0, -5, 5));
		manager.showLevelNameUI = Panel<CardboardUIObject> ("LevelName", root.transform, new Vector3 (0, 6, 8));
		Add<BillboardObject> ("LevelNameText", Vector3.zero, manager.showLevelNameUI.transform).lookAt = head.transform;
		// The root turns with the head's yaw, so each panel is reached by pitch alone: restart ahead, quit below it.
		manager.clickToRestartUI = Panel<CardboardClickToRestart> ("ClickToRestart", root.transform, new Vector3 (0, 0, 5));
		// Make sets the world position after parenting, so this is the world point (0, -3, 0),
		// three below the restart panel while that panel is still at the origin with the root.
		var quit = Add<CardboardClickToQuit> ("ClickToQuitButton", new Vector3 (0, -3, 0), manager.clickToRestartUI.transform);
		quit.gameObject.layer = uiLayer;
		Box (quit, new Vector3 (3, 2, .2f));
		// Same offset as the restart panel, so both take the spot straight ahead.
		manager.clickToNextLevel = Panel<CardboardClickToNextLevel> ("ClickToNextLevel", root.transform, new Vector3 (0, 0, 5));

		var over = Add<GameOverScreen> ("GameOverScreen");
		// The game over panel hangs from the UI root at world (0, 0, 10).
		var overPanel = over.gameOverScreenParent = Make ("GameOverPanel", new Vector3 (0, 0, 10), root.transform);
		// Must run before the stat lines and score reads below, which look up these TextMesh
		// fields by name and need them filled.
		Texts (over, overPanel.transform);
		var continueButton = MenuButton<Button> ("Continue", overPanel.transform.position, overPanel.transform);
		// Continue's action is replaced, so it does what SelectAnother does while its name and
		// tooltip stay Continue.
		continueButton.action = "SelectAnother";
		over.continueButton = continueButton.gameObject;
		over.playAgainButton = MenuButton<Button> ("PlayAgain", overPanel.transform.position, overPanel.transform).gameObject;
		over.selectAnotherButton = MenuButton<Button> ("SelectAnother", overPanel.transform.position, overPanel.transform).gameObject;
		over.starRatingAudioClips = Clips ("stars", 6);
		over.lineClickClip = Clip ("lineClick", .1f);
		over.scoreLineRenderer = Add<Renderer> ("ScoreLine", overPanel.transform.position, overPanel.transform);
		var lines = new List<GameOverScreen.StatLine> ();
		// Each stat pairs the field named for it with name + "Points", such as kisses and
		// kissesPoints; score pairs with scoreDetails. GameOverScreen needs a public TextMesh
		// field for every one of these names.
		foreach (string line in new[] { "kisses", "hugs", "plates", "stunts", "graffitis", "landing", "spectators", "bones", "score" })
			lines.Add (new GameOverScreen.StatLine { name = line, renderers = new[] { Text (over, line), Text (over, line == "score" ? "scoreDetails" : line + "Points") } });
		over.statLines = lines.ToArray ();
		// Hidden at build; CardboardManager gets the panel object, GameController the screen
		// component.
		overPanel.SetActive (false);
		controller.gameOverScreen = over;
		manager.gameOverScreen = overPanel;

		var plate = Add<AcceleratorPlate> ("AcceleratorPlate", new Vector3 (0, 150, 0), level.transform);
		plate.gameObject.AddComponent<Renderer> ();
		// A trigger 20 by 20 and 1 thick at y 150, on the player's way down.
		Box (plate, new Vector3 (20, 1, 20), true);
		plate.timeToAccelerate = 2f;
		plate.yDragWithAccelerator = .2f;
		plate.yDragWithDecelerator = 3f;
		plate.accelPlateHitClip = Clip ("accelPlateHit");
		plate.decelPlateHitClip = Clip ("decelPlateHit");
		plate.plateHitClips = Clips ("plateHit", 2);

		var bearhug = Add<BearhugPlate> ("BearhugPlate", new Vector3 (50, 150, 0), level.transform);
		bearhug.gameObject.AddComponent<Renderer> ();
		Box (bearhug, new Vector3 (20, 1, 20), true);
		bearhug.duration = 3f;
		bearhug.bearStartClip = Clip ("bearStart");
		bearhug.bearEndClip = Clip ("bearEnd");
		// The bearhug plate reuses the plate's array of two hit clips.
		bearhug.plateHitClips = plate.plateHitClips;

		var piece = Add<Renderer> ("ConfettiPiece");
		// The confetti piece is an inactive template, and so is the confetti object, which the
		// bird gets as its strike prefab.
		piece.gameObject.SetActive (false);
		var confetti = Add<BirdstrikeConfetti> ("BirdstrikeConfetti");
		confetti.confettiPrefab = piece.gameObject;
		confetti.orangeMat = Mat ("orange");
		confetti.redMat = Mat ("red");
		confetti.gameObject.SetActive (false);
		var bird = Add<Bird> ("Bird", new Vector3 (0, 100, 0), level.transform);
		bird.gameObject.AddComponent<Rigidbody> ();
		// A 4-unit trigger centred at (0, 100, 0), so a straight fall passes through it only
		// within 2 units in x and z; the host moves the player to the bird's x and z.
		Box (bird, new Vector3 (4, 4, 4), true);
		bird.gameObject.AddComponent<Animation> ().clip = new AnimationClip { name = "fly" };
		bird.birdDeathClip = Clip ("birdDeath");
		bird.birdAwardClip = Clip ("birdAward");
		bird.birdStrikeConfettiPrefab = confetti.gameObject;
	}

	/// <summary>
	/// Fetches the named public field by reflection and adds a Renderer to its text object; the
	/// field must already hold a TextMesh, as Texts ensures.
	/// </summary>
	static Renderer Text (Component screen, string field)
	{
		return ((TextMesh)screen.GetType ().GetField (field).GetValue (screen)).gameObject.AddComponent<Renderer> ();
	}
}
