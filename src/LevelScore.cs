using UnityEngine;

//what the player collected during one jump
[System.Serializable]
public class LevelScore
{
	public int kisses;
	public float hugs;
	public int plateScore;
	public int plateCount;
	public int stunts;
	public int numRewinds;
	public bool redLanding;
	public bool orangeLanding;
}
