/*
 * Game states are numbered from zero, so a default GameState value is Play.
 */
using UnityEngine;

public enum GameState
{
	Play,
	Paused,
	GameOver
}
