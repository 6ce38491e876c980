/*
 * Matches the screen's width-to-height ratio against six listed ratios, each paired by index with
 * an AspectRatio value, and keeps the closest one.
 */
using UnityEngine;

public class AspectRatios
{
	private const float tolerance = .02f;
	private static readonly AspectRatio[] aspects = { AspectRatio.Aspect4by3, AspectRatio.Aspect3by2, AspectRatio.Aspect5by4, AspectRatio.Aspect16by9, AspectRatio.Aspect16by10, AspectRatio.Aspect25by15 };
	private static readonly float[] ratios = { 4f / 3f, 3f / 2f, 5f / 4f, 16f / 9f, 16f / 10f, 25f / 15f };
	
	//the listed aspect ratio nearest to the screen's, or AspectOthers when none is near
	public static AspectRatio GetAspectRatio ()
	{
		float ratio = (float)Screen.width / Screen.height;
		AspectRatio nearest = AspectRatio.AspectOthers;
		// Starting the best distance at the tolerance means a ratio must be strictly closer than
		// .02 to count; 1920 by 1080 gives 1.7778, near only 16:9.
		float nearestDistance = tolerance;
		for (int i = 0; i < ratios.Length; i++) {
			if (Mathf.Abs (ratios [i] - ratio) < nearestDistance) {
				nearestDistance = Mathf.Abs (ratios [i] - ratio);
				nearest = aspects [i];
			}
		}
		return nearest;
	}
}
