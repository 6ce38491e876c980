/*
 * Exposes the player's totals and currencies as static properties. Each one reads and writes an
 * integer in the player prefs under its own key, giving 0 when the key is missing. Every get and
 * set goes straight to the prefs, so adding to a total is a read and then a write: TotalJumps++
 * reads the stored count and stores that count plus one.
 */
using UnityEngine;

//the player's totals and currencies, kept in the prefs
public class PlayerData
{
	public static int TotalJumps { get { return PlayerPrefs.GetInt (PrefKeys.totalJumps, 0); } set { PlayerPrefs.SetInt (PrefKeys.totalJumps, value); } }
	public static int TotalPoints { get { return PlayerPrefs.GetInt (PrefKeys.totalPoints, 0); } set { PlayerPrefs.SetInt (PrefKeys.totalPoints, value); } }
	public static int TotalKisses { get { return PlayerPrefs.GetInt (PrefKeys.totalKisses, 0); } set { PlayerPrefs.SetInt (PrefKeys.totalKisses, value); } }
	/// <summary>
	/// The score keeps hugs per jump as a float, but the total here is stored as an integer.
	/// </summary>
	public static int TotalHugs { get { return PlayerPrefs.GetInt (PrefKeys.totalHugs, 0); } set { PlayerPrefs.SetInt (PrefKeys.totalHugs, value); } }
	public static int TotalPlates { get { return PlayerPrefs.GetInt (PrefKeys.totalPlates, 0); } set { PlayerPrefs.SetInt (PrefKeys.totalPlates, value); } }
	public static int Teeth { get { return PlayerPrefs.GetInt (PrefKeys.playerTeeth, 0); } set { PlayerPrefs.SetInt (PrefKeys.playerTeeth, value); } }
	public static int Kneecaps { get { return PlayerPrefs.GetInt (PrefKeys.playerKneeCaps, 0); } set { PlayerPrefs.SetInt (PrefKeys.playerKneeCaps, value); } }
	public static int NebinIndex { get { return PlayerPrefs.GetInt (PrefKeys.nebinIndex, 0); } set { PlayerPrefs.SetInt (PrefKeys.nebinIndex, value); } }
	public static int AwesomeNebinIndex { get { return PlayerPrefs.GetInt (PrefKeys.awesomeNebinIndex, 0); } set { PlayerPrefs.SetInt (PrefKeys.awesomeNebinIndex, value); } }
}
