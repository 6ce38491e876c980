/*
 * These tests check the game-over screen after a jump: its scoring texts and star rating, what a
 * finished jump adds to the player's totals and achievements, the leaderboard post, and the
 * buttons and keys that restart the level or leave it. EndJump loads the gameplay scene with a
 * chosen level flavor and sets the level data and a prepared LevelScore. It then ends the game and
 * runs half a second before returning the screen for the asserts.
 */
using UnityEngine;
using Xunit;

public class GameOverTests
{
	static GameOverScreen EndJump (bool success, LevelScore score, int flavor = 0)
	{
		// The flavor is set on the scene's GameController through Load's callback, and the
		// checkpoint case passes 6.
		World.Load ("GameplayScene", () => GameObject.Find ("GameController").GetComponent<GameController> ().level.level_flavor = flavor);
		GameController.LevelData = new LevelButtonData { name = "i392" };
		GameController.singleton.levelScore = score;
		GameController.singleton.EndGame (success);
		World.Run (.5f);
		return (GameOverScreen)GameController.singleton.gameOverScreen;
	}

	[Fact]
	public void ASuccessfulJumpIsScoredRatedSavedAndPostedToTheLeaderboard ()
	{
		GameOverScreen over = null;
		// Three kisses give 3000, and hugs of 2.7 count as 2 at 100 each. These shown parts add up
		// to 3200 of the total of 12700.
		string log = World.Log (() => over = EndJump (true, new LevelScore { kisses = 3, hugs = 2.7f, plateScore = 500, plateCount = 2, redLanding = true }));
		Assert.Equal ("+3000", over.kissesPoints.text);
		Assert.Equal ("2 Hugs:", over.hugs.text);
		Assert.Equal ("+200", over.hugsPoints.text);
		Assert.Equal ("Landed in Red", over.landing.text);
		Assert.Equal ("No Broken Bones:", over.bones.text);
		Assert.Equal ("Score: 12700 for a 4-Star Rating", over.score.text);
		Assert.Equal ("Get 14000 points to reach 5 stars!", over.scoreDetails.text);
		Assert.True (World.Playing ("stars4"));
		Assert.True (over.continueButton.activeSelf);
		Assert.False (over.playAgainButton.activeSelf);
		Assert.True (CardboardManager.singleton.clickToNextLevel.activeSelf);
		Assert.Equal (1, PlayerData.TotalJumps);
		Assert.Equal (12700, PlayerData.TotalPoints);
		Assert.Equal (2, PlayerData.TotalHugs);
		Assert.Equal (2, PlayerData.TotalPlates);
		Assert.Contains ("leaderboard i392 gets score 12700", log);
		Assert.Equal ("", HUD.singleton.eventText.text);
	}

	[Fact]
	public void CheckpointLevelsScoreLowAndSubtractRewinds ()
	{
		// On flavor 6 the same items are worth less: 4 kisses give 200, 3 hugs give 15, and 2
		// rewinds cost 500. The parts shown add up to 3715 once the landing and other points are
		// included.
		GameOverScreen over = EndJump (true, new LevelScore { kisses = 4, hugs = 3, numRewinds = 2, orangeLanding = true }, 6);
		Assert.Equal ("+200", over.kissesPoints.text);
		Assert.Equal ("+15", over.hugsPoints.text);
		Assert.Equal ("Landed in Orange", over.landing.text);
		Assert.Equal ("-500", over.bonesPoints.text);
		Assert.Equal ("Score: 3715 for a 1-Star Rating", over.score.text);
	}

	[Fact]
	public void AFailedJumpScoresZeroAndOffersToPlayAgain ()
	{
		// Twenty kisses are still wiped out by the full penalty, so the score is 0.
		GameOverScreen over = EndJump (false, new LevelScore { kisses = 20 });
		Assert.Equal ("All Bones Broken:", over.bones.text);
		Assert.Equal ("100% PENALTY!", over.bonesPoints.text);
		Assert.Equal ("Score: 0 for a 0-Star Rating", over.score.text);
		Assert.Equal ("Get 2000 points to reach 1 star!", over.scoreDetails.text);
		Assert.True (over.playAgainButton.activeSelf);
		Assert.True (CardboardManager.singleton.clickToRestartUI.activeSelf);
		Assert.Equal (0, PlayerData.TotalPoints);
	}

	[Fact]
	public void FiveStarsAndTheAchievementThresholds ()
	{
		World.Load ("GameplayScene");
		// The totals start just below round thresholds, so this one jump crosses 128 jumps and the
		// points mark, while achievement_4096 stays unset.
		PlayerData.TotalPoints = 990000;
		PlayerData.TotalJumps = 127;
		GameController.LevelData = new LevelButtonData { name = "i392" };
		GameController.singleton.levelScore.kisses = 68;
		GameController.singleton.EndGame (true);
		World.Run (.1f);
		var over = (GameOverScreen)GameController.singleton.gameOverScreen;
		Assert.Equal ("5 Stars? You rock!", over.scoreDetails.text);
		Assert.Equal (1, PlayerPrefs.GetInt ("achievement_points"));
		Assert.Equal (1, PlayerPrefs.GetInt ("achievement_128"));
		Assert.Equal (1, PlayerPrefs.GetInt ("achievement_68kisses"));
		Assert.Equal (0, PlayerPrefs.GetInt ("achievement_4096"));
	}

	[Fact]
	public void GameOverButtonsAndKeysRestartOrLeave ()
	{
		EndJump (true, new LevelScore ());
		World.Click (GameObject.Find ("Continue"));
		// One more frame is stepped before the level name is read.
		Host.Step (World.Frame);
		Assert.Equal ("MenuScene", Application.loadedLevelName);

		EndJump (false, new LevelScore ());
		int loads = Scenes.Loaded.Count;
		World.Click (GameObject.Find ("PlayAgain"));
		Host.Step (World.Frame);
		Assert.Equal (loads + 1, Scenes.Loaded.Count);

		EndJump (false, new LevelScore ());
		loads = Scenes.Loaded.Count;
		// R is released after the run so that the key is not still held when the next case starts.
		Input.SetKey (KeyCode.R, true);
		World.Run (.05f);
		Input.SetKey (KeyCode.R, false);
		Assert.Equal (loads + 1, Scenes.Loaded.Count);

		EndJump (false, new LevelScore ());
		World.Hold ("Escape", 1, 1);
		Host.Step (World.Frame);
		Assert.Equal ("MenuScene", Application.loadedLevelName);
	}
}
