/*
 * Holds the layer number used for the player as a constant.
 */
using UnityEngine;

public class Layers
{
	public const int playerLayer = 8;
}
