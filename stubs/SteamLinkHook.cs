// Stand-in for the Steam client hook (store and leaderboards): it logs each call and buys nothing. No
// purchase is ever reported, so DLC stays locked.
using UnityEngine;

public class SteamLinkHook
{
	public static readonly SteamLinkHook Instance = new SteamLinkHook ();

	public void SetLeaderboardScore (string leaderboardName, int score)
	{
		Debug.Log ("Steam stand-in: leaderboard " + leaderboardName + " gets score " + score);
	}

	public void BringUpStorePageWithOverlay (uint appId)
	{
		Debug.Log ("Steam stand-in: store page of app " + appId + " (nothing is bought)");
	}
}
