/*
 * Declares two decal modes, and an unset DecalMode defaults to MESH_COLLIDER, which is zero.
 */
using UnityEngine;

public enum DecalMode
{
	MESH_COLLIDER,
	MESH_FILTER
}
