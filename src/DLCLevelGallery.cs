using UnityEngine;

//the gallery of bought level packs, each shown as a card over its levels
public class DLCLevelGallery : LevelGallery
{
	[System.NonSerialized]
	public DLCLevelPackCard selectedDLCLevelPackCard;
	
	//returns whether the pack is locked
	public bool SelectDLCLevelPackCard (DLCLevelPackCard card)
	{
		selectedDLCLevelPackCard = card;
		foreach (LevelButton lb in card.levelButtons)
			if (lb.Data.Locked)
				return true;
		return false;
	}
	
	public void UnlockSelectedDLCPackViaCheat ()
	{
		if (selectedDLCLevelPackCard != null)
			foreach (LevelButton lb in selectedDLCLevelPackCard.levelButtons)
				ForceUnlockLevel (lb);
	}
}
