/*
 * Checks the menu's level select screen: the stored gallery, moving the selection by keys and
 * clicks, unlocking through the choice screen, buying level packs, and the radio. Open loads the
 * menu with fresh prefs, writes the gallery pref, waits past the post-load block and switches
 * screens, so each case starts with level select already shown.
 */
using UnityEngine;
using Xunit;

public class LevelSelectTests
{
	/// <summary>
	/// The gallery pref is written after World.Load has wiped prefs and before the screen is set,
	/// so the screen finds it when it opens.
	/// </summary>
	static LevelSelectScreen Open (string storedGallery = "normal")
	{
		World.Load ("MenuScene");
		PlayerPrefs.SetString (PrefKeys.previouslySelectedLevelGallery, storedGallery);
		// The 0.3 s wait passes the window after loading in which menu input is ignored; the 0.5 s
		// wait after SetScreen lets the switch finish.
		World.Run (.3f);
		GUIController.Instance.SetScreen (LevelSelectScreen.instance);
		World.Run (.5f);
		return LevelSelectScreen.instance;
	}

	[Fact]
	public void LevelSelectOpensOnTheStoredGalleryAndKeysMoveTheSelection ()
	{
		var screen = Open ("dlc");
		LevelGallery gallery = screen.dlcLevelGallery;
		Assert.Same (gallery, screen.currentLevelGallery);
		// The dlc gallery sits lower, with the level select camera at y −20.
		Assert.Equal (-20f, screen.levelSelectCamera.transform.position.y);
		// The selected dlc level is locked, so the play button offers unlock instead of play.
		Assert.Equal ("unlock", gallery.playButton.action);
		// Holding right for 11 frames moves the selection by only one button.
		World.Hold ("MoveHorizontal", 1, 11);
		Assert.Same (gallery.levelButtons [1], gallery.SelectedLevelButton);
		Assert.True (World.Playing ("levelButtonSelected"));
		// In this gallery, a vertical hold leaves the selection on button 1.
		World.Hold ("MoveVertical", 1, 11);
		Assert.Same (gallery.levelButtons [1], gallery.SelectedLevelButton);
		World.Hold ("Escape", 1, 1);
		World.Run (.2f);
		Assert.Same (MainScreen.instance, GUIController.Instance.currentScreen);
	}

	[Fact]
	public void AClickedLevelIsSelectedShowsItsTooltipAndPlays ()
	{
		var screen = Open ();
		LevelButton button = screen.normalLevelGallery.levelButtons [5];
		button.SendMessage ("OnMouseOver");
		Assert.Equal ("normal 6", screen.levelSelectHUD.tooltipText.text);
		World.Click (button.gameObject);
		Assert.Same (button, screen.currentLevelGallery.SelectedLevelButton);
		Assert.Equal ("play", screen.normalLevelGallery.playButton.action);
		World.Click (screen.normalLevelGallery.playButton.gameObject);
		Assert.Same (button.Data, GameController.LevelData);
		World.Run (1f);
		Assert.Equal ("GameplayScene", Application.loadedLevelName);
	}

	[Fact]
	public void UnlockingALockedLevelAsksTheChoiceScreen ()
	{
		var screen = Open ();
		// Switching down stores "dlc" as the gallery pref and leaves only the up arrow clickable.
		screen.DoButtonAction ("switchGalleryDown");
		Assert.Equal ("dlc", PlayerPrefs.GetString (PrefKeys.previouslySelectedLevelGallery));
		Assert.True (screen.upArrowCollider.enabled);
		Assert.False (screen.downArrowCollider.enabled);
		// Unlock right after the switch leaves the screen as it is; the 0.4 s wait comes before
		// the real attempts.
		screen.DoButtonAction ("unlock");
		Assert.Same (screen, GUIController.Instance.currentScreen);
		World.Run (.4f);
		LevelGallery dlc = screen.dlcLevelGallery;
		// ask triggers unlock, reads the choice screen's message, then clicks back and waits,
		// leaving level select ready for the next attempt.
		System.Func<string> ask = () => {
			screen.DoButtonAction ("unlock");
			World.Run (.3f);
			string message = ChoiceScreen.instance.messageText.text;
			World.Click (GameObject.Find ("back"));
			World.Run (.3f);
			return message;
		};
		// No neighbouring level is unlocked yet, so the unlock is refused.
		Assert.Equal ("Unlock a level next to this one first.", ask ());
		dlc.ForceUnlockLevel (dlc.levelButtons [1]);
		// With its neighbour force-unlocked, the level is refused on cost instead.
		Assert.Equal ("You can't afford this level yet.", ask ());
		// With 5 kneecaps and a cost of 3 the unlock is offered; confirming leaves 5 − 3 = 2 and
		// turns the button to play.
		PlayerData.Kneecaps = 5;
		screen.DoButtonAction ("unlock");
		World.Run (.3f);
		Assert.Equal ("Unlock dlc 1 for 3 kneecaps?", ChoiceScreen.instance.messageText.text);
		World.Click (GameObject.Find ("yes"));
		World.Run (.3f);
		Assert.False (dlc.levelButtons [0].Data.Locked);
		Assert.Equal (2, PlayerData.Kneecaps);
		Assert.Equal ("play", dlc.playButton.action);
		// Setting button 2's cost to 0 and moving right twice selects it; free levels are refused
		// because they unlock through play.
		dlc.levelButtons [2].Data.cost = 0;
		dlc.MoveSelectionRight ();
		dlc.MoveSelectionRight ();
		Assert.Equal ("This level is free: it unlocks as you play.", ask ());
	}

	[Fact]
	public void NooShowsTheSpecialTipForExcuseMeElseARandomTip ()
	{
		var screen = Open ();
		// The default selection gets the fixed Excuse-me message; after moving down, the text is
		// one entry of tipTexts.
		screen.DoButtonAction ("noo");
		World.Run (.3f);
		Assert.Equal ("Excuse me, this one is for the brave.", ChoiceScreen.instance.messageText.text);
		World.Click (GameObject.Find ("back"));
		World.Run (.3f);
		screen.normalLevelGallery.MoveSelectionDown ();
		screen.DoButtonAction ("noo");
		World.Run (.3f);
		Assert.Contains (ChoiceScreen.instance.messageText.text, ChoiceScreen.instance.tipTexts);
	}

	[Fact]
	public void BuyingAPackOnlyOpensTheStorePageAndLeavesItLocked ()
	{
		var screen = Open ("dlc");
		var card = GameObject.Find ("pack").GetComponent<DLCLevelPackCard> ();
		string log = World.Log (() => {
			World.Click (card.gameObject);
			// Clicking the card selects it; buying only logs a store page request, and the pack's
			// first level stays locked.
			screen.DoButtonAction ("buyDLCLevelPack");
			World.Run (1f);
		});
		Assert.Same (card, screen.dlcLevelGallery.selectedDLCLevelPackCard);
		Assert.Contains ("store page of app 400001", log);
		Assert.True (card.levelButtons [0].Data.Locked);
		screen.dlcLevelGallery.MoveSelectionRight ();
		// After moving off the card, this action jumps the selection to the pack's first level.
		screen.DoButtonAction ("goToFirstLevelOfDLCLevelPack");
		Assert.Same (card.levelButtons [0], screen.dlcLevelGallery.SelectedLevelButton);
	}

	[Fact]
	public void TheRadioPlaysOnceEnoughLevelsAreUnlocked ()
	{
		Open ();
		// Fresh prefs give NebinIndex 4; after 3.3 s, nebin4 plays over radio noise and the level
		// select music's target drops to 0.05.
		Assert.Equal (4, PlayerData.NebinIndex);
		World.Run (3.3f);
		Assert.True (World.Playing ("nebin4"));
		Assert.True (World.Playing ("radioNoise"));
		Assert.Equal (.05f, MenuAudio.instance.levelSelectMusic.TargetVolume);
	}
}
