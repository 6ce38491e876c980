using UnityEngine;

//the replay to show: the title replay of the menu, or a replay picked on the level select screen
public class LevelReplay
{
	public static string replayName;
	public static LevelButtonData ReplayData;
}
