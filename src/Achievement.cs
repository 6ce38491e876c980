using UnityEngine;

public class Achievement : MonoBehaviour
{
	public static Achievement Singleton;
	
	void Awake ()
	{
		Singleton = this;
	}
	
	//saved as AchievementSaveStyles.IfHigher: the amount is kept only when higher than the stored one
	public void EarnAchievement (AchievementTypes type, int amount)
	{
		string key = type.ToString ();
		if (amount > PlayerPrefs.GetInt (key, 0))
			PlayerPrefs.SetInt (key, amount);
	}
}
