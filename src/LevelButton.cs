/*
 * A button that carries the level or item data it stands for.
 */
using UnityEngine;

public class LevelButton : Button
{
	public LevelButtonData Data;
}
