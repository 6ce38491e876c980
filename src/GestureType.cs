/*
 * Gesture kinds are numbered 0 to 3, with GestureUp as the default value.
 */
using UnityEngine;

public enum GestureType
{
	GestureUp,
	GestureRude,
	GestureGraffiti,
	GestureGraffitiFailed
}
