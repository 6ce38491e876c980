/*
 * A Button carrying a level pack's store identifiers and its level buttons.
 */
using UnityEngine;

public class DLCLevelPackCard : Button
{
	[System.Serializable]
	public class PackData
	{
		public string appID;
		public string iOSProductIdentifier;
	}
	
	public PackData packData;
	public LevelButton[] levelButtons;
}
