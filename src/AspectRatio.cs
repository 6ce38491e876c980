/*
 * Aspect ratios carry explicit integer values, and AspectOthers is zero, so it is the default.
 */
using UnityEngine;

public enum AspectRatio:int {
	Aspect4by3 = 43,
	Aspect3by2 = 32,
	Aspect5by4 = 54,
	
	Aspect16by9 = 169,
	Aspect16by10 = 1610,
	Aspect25by15 = 84,
	
	AspectOthers = 0
}
