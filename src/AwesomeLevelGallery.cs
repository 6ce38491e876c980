/*
 * A LevelGallery subtype adding nothing, used as a distinct type.
 */
using UnityEngine;

public class AwesomeLevelGallery : LevelGallery
{
}
