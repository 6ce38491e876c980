/*
 * Enables its cameras, waits 0.6 seconds, then loads the scene named in the static levelToLoad,
 * which other screens set before switching here.
 */
using UnityEngine;
using System.Collections;

public class LoadingScreen : GameScreen
{
	private const float transitionTime = .5f;
	
	public static string levelToLoad;
	
	public override IEnumerator TransitionIn ()
	{
		foreach (Camera cam in cameras)
			cam.enabled = true;
			
		yield return new WaitForSeconds (transitionTime + .1f);
		Utilities.LoadLevelViaLoadingScene(levelToLoad);
		
	}
	
	public override IEnumerator TransitionOut ()
	{
		yield return null;
	}
	
}
