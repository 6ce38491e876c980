/*
 * Tracks which button of a grid laid out row by row is selected, and moves that selection one step
 * at a time with the four move methods. After each change it sets the play button's action to
 * "unlock" or "play" to match the selected level. Init records every button's data in the static
 * dictionary keyed by name, so a later button with the same name replaces the earlier one.
 */
using UnityEngine;
using System.Collections.Generic;

//a wall of level buttons laid out in rows, with one button selected
public class LevelGallery : MonoBehaviour
{
	public static Dictionary<string, LevelButtonData> levelButtonDataDictionary = new Dictionary<string, LevelButtonData> ();
	
	public LevelButton[] levelButtons = new LevelButton[0];
	public int buttonsPerRow = 4;
	public LevelGallery galleryAbove;
	public LevelGallery galleryBelow;
	public string galleryName;
	public Button playButton;
	
	private int selectedIndex;
	
	public LevelButton SelectedLevelButton {
		// Null when the array is empty, since the index starts at 0.
		get { return selectedIndex < levelButtons.Length ? levelButtons [selectedIndex] : null; }
	}
	
	public bool IsAdjacentUnlocked {
		get {
			int row = selectedIndex / buttonsPerRow;
			foreach (int i in new int[] { selectedIndex - buttonsPerRow, selectedIndex + buttonsPerRow, selectedIndex - 1, selectedIndex + 1 }) {
				// Rejects left and right neighbours that wrap to another row: with 4 per row and
				// index 4, index 3 lies in row 0 and column 3, so it is skipped.
				bool sameRowOrColumn = i / buttonsPerRow == row || i % buttonsPerRow == selectedIndex % buttonsPerRow;
				if (i >= 0 && i < levelButtons.Length && sameRowOrColumn && !levelButtons [i].Data.Locked)
					return true;
			}
			return false;
		}
	}
	
	public void Init ()
	{
		foreach (LevelButton lb in levelButtons)
			levelButtonDataDictionary [lb.Data.name] = lb.Data;
		RefreshSelection ();
	}
	
	public void Enter ()
	{
		gameObject.SetActive (true);
		RefreshSelection ();
	}
	
	public void Exit ()
	{
		gameObject.SetActive (false);
	}
	
	public void RefreshSelection ()
	{
		if (SelectedLevelButton != null)
			playButton.action = SelectedLevelButton.Data.Locked ? "unlock" : "play";
	}
	
	//returns whether the newly selected button is locked
	public bool SelectLevelButton (LevelButton button)
	{
		int index = System.Array.IndexOf (levelButtons, button);
		// A button that is not in this gallery leaves the selection as it was, yet its own lock
		// state is still returned.
		if (index >= 0)
			selectedIndex = index;
		RefreshSelection ();
		return button.Data.Locked;
	}
	
	public bool MoveSelectionUp ()
	{
		return MoveSelection (selectedIndex >= buttonsPerRow, -buttonsPerRow);
	}
	
	public bool MoveSelectionDown ()
	{
		// With 10 buttons and 4 per row, index 5 can move down to 9, but index 6 cannot because 10
		// is past the end.
		return MoveSelection (selectedIndex + buttonsPerRow < levelButtons.Length, buttonsPerRow);
	}
	
	public bool MoveSelectionLeft ()
	{
		return MoveSelection (selectedIndex % buttonsPerRow > 0, -1);
	}
	
	public bool MoveSelectionRight ()
	{
		return MoveSelection (selectedIndex % buttonsPerRow < buttonsPerRow - 1 && selectedIndex + 1 < levelButtons.Length, 1);
	}
	
	private bool MoveSelection (bool possible, int step)
	{
		if (!possible)
			return false;
		selectedIndex += step;
		RefreshSelection ();
		return true;
	}
	
	public void UnlockAllLevelsViaCheat ()
	{
		foreach (LevelButton lb in levelButtons)
			ForceUnlockLevel (lb);
	}
	
	public void UnlockSelectedLevelViaCheat ()
	{
		ForceUnlockLevel (SelectedLevelButton);
	}
	
	public void ForceUnlockLevel (LevelButton button)
	{
		button.Data.Locked = false;
	}
}
