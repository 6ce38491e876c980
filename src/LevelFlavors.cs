/*
 * Level variants are numbered from zero in order, so reordering members changes their numeric
 * values.
 */
using UnityEngine;

public enum LevelFlavors {
	LEVEL_FLAVOR_NORMAL,	// Default.
	LEVEL_FLAVOR_ENDURANCE,
	LEVEL_FLAVOR_PARACHUTE,
	LEVEL_FLAVOR_HUGS_ONLY,
	LEVEL_FLAVOR_KISSES_ONLY,
	LEVEL_FLAVOR_TEST_EDITOR,
	LEVEL_FLAVOR_CHECKPOINT
}
