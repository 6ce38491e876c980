/*
 * Shows the end-of-level results screen. Show activates the screen, computes the score and fills
 * the labels, then a coroutine hides every stat line and reveals them one at a time before
 * blinking the score line without end. The same calculation updates lifetime totals, achievements
 * and, on the standalone platform, a leaderboard. While visible, Escape returns to the menu and R
 * restarts the level.
 */
using UnityEngine;
using System.Collections;

//shows the game over screen with score and details
public class GameOverScreen : GameScreen
{
	public GameObject gameOverScreenParent;
	
	public TextMesh header;
	
	public TextMesh kisses;
	public TextMesh kissesPoints;
	
	public TextMesh hugs;
	public TextMesh hugsPoints;

	public TextMesh plates;
	public TextMesh platesPoints;

	public TextMesh stunts;
	public TextMesh stuntsPoints;

	public TextMesh graffitis;
	public TextMesh graffitisPoints;

	public TextMesh landing;
	public TextMesh landingPoints;

	public TextMesh spectators;
	public TextMesh spectatorsPoints;
	
	public TextMesh bones;
	public TextMesh bonesPoints;

	public TextMesh score;
	public TextMesh scoreDetails;

	public GameObject continueButton;
	public GameObject playAgainButton;
	public GameObject selectAnotherButton;

	public AudioClip[] starRatingAudioClips;

	public StatLine[] statLines;
	
	[System.Serializable   ]
	public class StatLine
	{
		public string name;
		public Renderer[] renderers;
	}
	
	private bool visible = false;
	
	public Renderer scoreLineRenderer;
	
	public AudioClip lineClickClip;

	private const string matchedStarRecordString = "+250 {0} for matching your stars record.";
	private const string achieveMoreStarsString = "Achieve one or more stars to gain {0}.";
	private const string beatYourBestStarsString = "Beat your best ({0}-star) ranking to gain {1}.";
	private const string newStarsRecordString = "New stars record! You gain {0} {1}!";
	private const string teethString = "teeth";
	private const string kneecapsString = "kneecaps";

	/// <summary>
	/// Set in Awake and read during scoring to choose between the two scoring rules.
	/// </summary>
	private bool checkpointLevelFlavor = false;
	
	private bool inputEnabled = true;
	
	private const float showNextStatLineDelay = 0.08f;
	private const float blinkScoreLineShowDuration = 0.8f;
	private const float blinkScoreLineHideDuration = 0.4f;
	
	readonly string[] winTexts = new string[] {
		"What's your value as a human being?",
		"Congratulations on being awesome!",
		"You aren't dead! That's grand!",
		"You are an imaginary winner!",
		"Today you are beloved!",
		"You are the sexiest little thing.",
		"You winner is yourself!",
		"We receive you warmly with open arms.",
		"Drinks are on you!",
		"Mmm. Kiss your personal places." };
	readonly string[] loseTexts = new string[] {
		"You fractured your puny head!",
		"You fractured all two of your legs!",
		"You snapped your pelvis in twain!",
		"You broke ten of your fingers!",
		"Your femurs are now femur paste!",
		"Your bones are sticking out of you.",
		"You are a sack of broken calcium.",
		"Medical insurance ahoy!",
		"I'll save you! Come back!",
		"You're not quite dead."};

	protected override void Awake ()
	{
		// The checkpoint flavor switches to the scoring used below: lower kiss and hug values
		// and a rewind penalty in place of the bone bonus.
		if (GameController.singleton.level.level_flavor == (int)LevelFlavors.LEVEL_FLAVOR_CHECKPOINT)
			checkpointLevelFlavor = true;
	}

	void Update ()
	{
		if (!visible)
			return;

		// GameInput.Escape is true only on the frame the button goes down; the key check fires on
		// release.
		if (GameInput.Escape || Input.GetKeyUp (KeyCode.Escape)) {
			GameController.singleton.BackToMenu ();
		}

		if (Input.GetKeyDown (KeyCode.R))
			GameController.singleton.RestartLevel ();
	}
	
	public override void DoButtonAction (string action)
	{
		if (inputEnabled) {			
			// Action strings must match these names exactly; any other string is only logged.
			if (action == "PlayAgain") {
				Debug.Log ("Retry");
				GameController.singleton.RestartLevel ();
			} else if (action == "SelectAnother") {
				Debug.Log ("Selecting another level");
				GameController.singleton.BackToMenu ();
			} else {
				Debug.Log ("MAJOR ISSUE :P");
			}
		} else {
			Debug.Log ("input was not enabled");
		}
	}
	
	public override void Show ()
	{
		CardboardManager.singleton.ShowCursor ();
		gameOverScreenParent.SetActiveRecursively (true);

		// Score and labels are filled before the reveal coroutine hides the renderers.
		CalculateAndDisplayScore (GameController.singleton.endGameSuccess);
		StartCoroutine (ShowStatLines ());
		
		visible = true;
	}
	
	public override void Hide ()
	{
		gameOverScreenParent.SetActiveRecursively (false);
		visible = false;
	}

	//shows the score line by line,
	IEnumerator ShowStatLines ()
	{
		//first hide the lines
		foreach (StatLine line in statLines) {
			foreach (Renderer r in line.renderers) {
				if (r != null) {
					r.enabled = false;
				}
			}
		}
		//then show one at a time, slowly
		foreach (StatLine line in statLines) {
			foreach (Renderer r in line.renderers) {
				if (r != null) {
					r.enabled = true;
				}
			}
			
			AudioManager.Singleton.Play (lineClickClip);
			
			yield return new WaitForSeconds (showNextStatLineDelay);
		}
		
		//blink the line below toes and heels
		StartCoroutine (BlinkScoreLine ());
	}
	
	/// <summary>
	/// Visible for 0.8 s and hidden for 0.4 s in turn; it runs until the object is deactivated or
	/// destroyed.
	/// </summary>
	IEnumerator BlinkScoreLine ()
	{
		while (true) {
			scoreLineRenderer.enabled = !scoreLineRenderer.enabled;
			yield return new WaitForSeconds (scoreLineRenderer.enabled ? blinkScoreLineShowDuration : blinkScoreLineHideDuration);
		}
	}

	//calculates the players score from the level score data, updates the labels and saves the current
	//level stats in the player data persistancy class
	private void CalculateAndDisplayScore (bool success)
	{
		HUD.singleton.HideHUDEvents ();

		#region update the visuals

		header.text = success ? winTexts [UnityEngine.Random.Range (0, winTexts.Length)] : loseTexts [UnityEngine.Random.Range (0, loseTexts.Length)];
		// 1000 points per kiss, or 50 in the checkpoint flavor.
		int kissScore = GameController.singleton.levelScore.kisses * 1000;
		if (checkpointLevelFlavor)
			kissScore = GameController.singleton.levelScore.kisses * 50;
		
		kisses.text = GameController.singleton.levelScore.kisses + (Player.singleton.isPinball ? " Structures Smacked:" : " Structures Kissed:");
		kissesPoints.text = "+" + kissScore;
		
		// Hugs are stored as a float and rounded down, then score 100 each, or 5 in the checkpoint
		// flavor.
		int hugCount = Mathf.FloorToInt (GameController.singleton.levelScore.hugs);
		int hugScore = hugCount * 100;
		if (checkpointLevelFlavor)
			hugScore = hugCount * 5;
		
		hugs.text = hugCount + (hugCount == 1 ? " Hug:" : " Hugs:");
		hugsPoints.text = "+" + hugScore;
		
		int plateScore = GameController.singleton.levelScore.plateScore;
		int plateCount = GameController.singleton.levelScore.plateCount;
		plates.text = "Plates Hit:";
		platesPoints.text = "+" + plateScore;
		
		int landingScore = 0;
		landing.text = "Normal Landing:";
		// Red outranks orange: 8000, 4000, or 0 for a normal landing.
		if (GameController.singleton.levelScore.redLanding) {
			landingScore = 8000;
			landing.text = "Landed in Red";
		} else if (GameController.singleton.levelScore.orangeLanding) {
			landingScore = 4000;
			landing.text = "Landed in Orange";
		}
		landingPoints.text = "+" + landingScore + " Bonus";
		
		
		// 250 per rewind, taken off the total only in the checkpoint flavor.
		int boneScore = GameController.singleton.levelScore.numRewinds * 250;
		if (checkpointLevelFlavor) {
			bones.text = "Rewinds (-250 each):";
			bonesPoints.text = "-" + boneScore;					
		} else {
			bones.text = success ? "No Broken Bones:" : "All Bones Broken:";
			bonesPoints.text = success ? "+1000" : "100% PENALTY!";					
		}
		
		#endregion
		
		// Example: 3 kisses, 2.7 hugs, 500 plate points and an orange landing give 3000 + 200 +
		// 500 + 4000 = 7700, plus 1000 on success, so 8700; a failure scores 0. In the checkpoint
		// flavor the same run gives 150 + 10 + 500 + 4000 = 4660, and two rewinds leave 4160.
		int totalScore = kissScore + hugScore + plateScore + landingScore;
		if (checkpointLevelFlavor) {
			totalScore = success ? totalScore - boneScore : 0;
		} else {
			totalScore = success ? totalScore + 1000 : 0;
		}
		
		int stars = CalculateStarRating (GameController.singleton.level, totalScore);
		score.text = "Score: " + totalScore + " for a " + stars + "-Star Rating";
		
		if (stars <= 4) {
			// For 0–4 stars, points_for_stars[stars] is the threshold of the next star: with 2
			// stars, index 2 is the third star's threshold.
			scoreDetails.text = "Get " + GameController.singleton.level.points_for_stars [stars] + " points to reach " + (stars + 1) + (stars + 1 == 1 ? " star!" : " stars!");
		} else {
			scoreDetails.text = "5 Stars? You rock!";
		}
		// Indexed by stars 0–5, so the clip array needs six entries.
		StartCoroutine (PlayStarsAudio (stars));
		
		int personalRecordPointsGained = 0;
		
		if (success) {
			playAgainButton.SetActive (false);
			continueButton.SetActive (true);
			PlayerPrefs.SetInt ("readyToSeeLsTut", 1);
		} else {
			playAgainButton.SetActive (true);
			continueButton.SetActive (false);
		}
		
		// Lifetime totals and achievement checks happen only when level data exists; the
		// thresholds are checked after each game.
		if (GameController.LevelData != null) {
			PlayerData.TotalJumps++;
			PlayerData.TotalPoints += totalScore;
			PlayerData.TotalKisses += GameController.singleton.levelScore.kisses;
			PlayerData.TotalHugs += hugCount;
			PlayerData.TotalPlates += plateCount;

			if (PlayerData.TotalPoints >= 999999)
				Achievement.Singleton.EarnAchievement (AchievementTypes.achievement_points, 1);
			if (PlayerData.TotalJumps >= 128)
				Achievement.Singleton.EarnAchievement (AchievementTypes.achievement_128, 1);
			if (PlayerData.TotalJumps >= 4096)
				Achievement.Singleton.EarnAchievement (AchievementTypes.achievement_4096, 1);
			if (PlayerData.TotalPlates >= 1000)
				Achievement.Singleton.EarnAchievement (AchievementTypes.achievement_plates, 1);
			if (PlayerData.TotalKisses >= 10000) {
				Achievement.Singleton.EarnAchievement (AchievementTypes.achievement_kisses, 1);
			}
			if (GameController.singleton.levelScore.kisses == 68) {
				Achievement.Singleton.EarnAchievement (AchievementTypes.achievement_68kisses, 1);
			}
			int num5s = CalculateNumberOfFiveStarredNormalLevels ();
			print ("Num 5 starred: " + num5s);
			if (num5s >= 81) {
				Achievement.Singleton.EarnAchievement (AchievementTypes.achievement_fives, 1);
			}
			int numAweUnlocked = CalculateNumberOfAwesomeLevelsUnlocked ();
			if (numAweUnlocked >= 43) {
				Achievement.Singleton.EarnAchievement (AchievementTypes.achievement_allawesome, 1);
			}
			//steam

			if (success && Utilities.platform == Platform.Standalone) {
				SteamLinkHook.Instance.SetLeaderboardScore (GameController.LevelData.name, totalScore);
			}
		}
	}
	
	private IEnumerator PlayStarsAudio (int starRating)
	{
		yield return new WaitForSeconds (0.2f);
		AudioManager.Singleton.Play (starRatingAudioClips [starRating]);
	}

	private int CalculateNumberOfFiveStarredNormalLevels ()
	{
		int num = 0;
		foreach (LevelButtonData lbd in LevelGallery.levelButtonDataDictionary.Values) {
			// Counts normal-type level entries with five or more stars.
			if (lbd.type == LevelButtonData.ButtonType.level && lbd.levelType == LevelButtonData.LevelType.Normal) {
				if (lbd.Stars >= 5)
					++num;
			}
		}
		return num;
	}

	private int CalculateNumberOfAwesomeLevelsUnlocked ()
	{
		int num = 0;
		foreach (LevelButtonData lbd in LevelGallery.levelButtonDataDictionary.Values) {
			// Counts awesome-type level entries that are unlocked.
			if (lbd.type == LevelButtonData.ButtonType.level && lbd.levelType == LevelButtonData.LevelType.Awesome) {
				if (!lbd.Locked)
					++num;
			}
		}
		return num;
	}
	
	private int CalculateStarRating (Level level, int score)
	{
		// Counts how many of the first five thresholds the score reaches, without assuming they
		// are sorted. With thresholds 1000, 3000, 6000, 9000 and 12000, a score of 7000 gives 3.
		// The array needs at least five entries.
		int[] pffs = level.points_for_stars;
		int starRating = 0;
		for (var i = 0; i < 5; i++) {
			if (score >= pffs [i])
				starRating++;
		}
		return starRating;
	}
}
