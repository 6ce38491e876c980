/*
 * Pauses by setting the time scale to zero and resumes at one.
 */
using UnityEngine;

public class TimeScaler
{
	public static void Pause ()
	{
		Time.timeScale = 0f;
	}
	
	public static void Resume ()
	{
		Time.timeScale = 1f;
	}
}
