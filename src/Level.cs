using UnityEngine;

[System.Serializable]
public class Level
{
	public int level_music_index;
	public int level_flavor;
	
	//the points needed for one to five stars
	public int[] points_for_stars = new int[5];
}
