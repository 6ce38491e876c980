/*
 * Shows one message at a time on messageText and remembers whether it is the unlock question; only
 * a "yes" while that question is shown pays for and unlocks the selected level of
 * LevelSelectScreen's current gallery, and every button then returns GUIController to its previous
 * screen.
 */
using UnityEngine;

//asks whether to unlock the selected level, or tells why it can't be unlocked, or shows a tip
public class ChoiceScreen : GameScreen
{
	public enum CantUnlockReasons
	{
		Tutorial,
		TooPoor,
		UnlockAdjacent
	}
	
	public static ChoiceScreen instance;
	
	public TextMesh messageText;
	public string[] tipTexts = new string[0];
	
	private const string unlockString = "Unlock {0} for {1}?";
	private const string tutorialString = "This level is free: it unlocks as you play.";
	private const string tooPoorString = "You can't afford this level yet.";
	private const string unlockAdjacentString = "Unlock a level next to this one first.";
	private const string specialCaseTipString = "Excuse me, this one is for the brave.";
	
	/// <summary>
	/// Only ShowUnlock sets this, after ShowMessage has cleared it, so any later message withdraws
	/// the question.
	/// </summary>
	private bool askingUnlock;
	
	protected override void Awake ()
	{
		base.Awake ();
		instance = this;
	}
	
	public void ShowUnlock ()
	{
		LevelButtonData data = LevelSelectScreen.instance.currentLevelGallery.SelectedLevelButton.Data;
		// For example a normal level costing 5 reads "Unlock normal 2 for 5 teeth?"; other
		// galleries count in kneecaps.
		ShowMessage (string.Format (unlockString, data.name, data.cost + (LevelSelectScreen.instance.IsCurrentGallery_Normal ? " teeth" : " kneecaps")));
		askingUnlock = true;
	}
	
	public void ShowCantUnlock (CantUnlockReasons reason)
	{
		ShowMessage (reason == CantUnlockReasons.Tutorial ? tutorialString : reason == CantUnlockReasons.TooPoor ? tooPoorString : unlockAdjacentString);
	}
	
	public void ShowSpecialCaseTipText ()
	{
		ShowMessage (specialCaseTipString);
	}
	
	public void ShowRandomTipText ()
	{
		// Integer Random.Range excludes its upper bound, so every tip from index 0 to Length - 1
		// can come up.
		ShowMessage (tipTexts [Random.Range (0, tipTexts.Length)]);
	}
	
	private void ShowMessage (string message)
	{
		messageText.text = message;
		askingUnlock = false;
	}
	
	//"yes" to the unlock question pays the cost and unlocks; every answer goes back
	public override void DoButtonAction (string action)
	{
		if (action == "yes" && askingUnlock) {
			LevelGallery gallery = LevelSelectScreen.instance.currentLevelGallery;
			LevelButton button = gallery.SelectedLevelButton;
			if (LevelSelectScreen.instance.IsCurrentGallery_Normal)
				PlayerData.Teeth -= button.Data.cost;
			else
				PlayerData.Kneecaps -= button.Data.cost;
			gallery.ForceUnlockLevel (button);
			gallery.RefreshSelection ();
		}
		GUIController.Instance.SetScreen (GUIController.Instance.lastScreen);
	}
}
