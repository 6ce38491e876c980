/*
 * Describes one gallery button and keeps its unlocked flag and star count in the player prefs,
 * under keys built from its name.
 */
using UnityEngine;

[System.Serializable]
public class LevelButtonData
{
	public enum ButtonType
	{
		level,
		replay,
		item
	}
	
	public enum LevelType
	{
		Normal,
		Awesome
	}
	
	public string name;
	public int cost;
	public ButtonType type;
	public LevelType levelType;
	
	//locked until unlocked
	public bool Locked {
		get { return PlayerPrefs.GetInt (PrefKeys.unlockedPrefix + name, 0) == 0; }
		// Unlocking stores 1, so a key that was never written reads as locked.
		set { PlayerPrefs.SetInt (PrefKeys.unlockedPrefix + name, value ? 0 : 1); }
	}
	
	public int Stars {
		get { return PlayerPrefs.GetInt (PrefKeys.starsPrefix + name, 0); }
	}
}
