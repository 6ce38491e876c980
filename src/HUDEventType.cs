/*
 * HUD event kinds are grouped by blank lines, and the first four share GestureType's names and
 * values 0 to 3.
 */
using UnityEngine;

public enum HUDEventType
{
	GestureUp,
	GestureRude,
	GestureGraffiti,
	GestureGraffitiFailed,

	/// <summary>
	/// Numbering continues at 4 here, so inserting a member above shifts every later value.
	/// </summary>
	StuntThreading,
	StuntBird,
	
	PowerLine,
	Teleport,
	
	Espresso,
	EspressoOver,	
	
	DeployParachute,
	ParachuteDeployed,
	
	iOSGO,
	
	Checkpoint,
	CheckpointRewind,
	
	BearhugBegin,
	BearhugEnd,
	
	InvulnBegin,
	InvulnWarning,
	InvulnEnd,
	
	NetRip
}
