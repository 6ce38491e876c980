/*
 * Temporarily overrides the player's vertical air drag after the player enters this plate's
 * trigger, using the accelerator or decelerator value chosen by isDecelleratorPlate. HandleTrigger
 * counts the plate in the level score, plays sounds, turns on motion blur and starts
 * UpdatePlayerDrag. That coroutine reapplies the override every frame for timeToAccelerate
 * seconds, then EndAcceleratorPlate restores it and adds camera shake. Motion blur is also
 * switched off when the game ends.
 */
using System.Collections;
using UnityEngine;

public class AcceleratorPlate : Plate
{
	public float timeToAccelerate;
	public float yDragWithAccelerator;
    public float yDragWithDecelerator;
	public AudioClip accelPlateHitClip;
    public AudioClip decelPlateHitClip;
	public bool isDecelleratorPlate;

	void Start()
	{
        GameController.singleton.GameEndEvent += EndGameHandler;
	}

	protected override void HandleTrigger(Collider col)
	{
		if (col.gameObject.layer == Layers.playerLayer)
		{
			// Stops any drag coroutine already running on this plate, so a repeated hit restarts
			// the timed window from zero.
			StopAllCoroutines();
			Player.singleton.hasAcceleratorPlate = true;
            PostEffectsQualityManager.Singleton.EnableMotionBlur (true);
			StartCoroutine ("UpdatePlayerDrag");
            GameController.singleton.levelScore.plateCount++;
			AudioManager.Singleton.Play (isDecelleratorPlate ? decelPlateHitClip : accelPlateHitClip);
			AudioManager.Singleton.Play(plateHitClips[Random.Range(0,plateHitClips.Length)]);
            renderer.enabled = false;
			// The object is kept for half a second past the drag window so the coroutine can reach
			// EndAcceleratorPlate before destruction; the hidden renderer makes the plate vanish
			// at once.
			Destroy(gameObject, timeToAccelerate + .5f);
        }
    }

	IEnumerator UpdatePlayerDrag()
	{
		float startTime = Time.time;
		Player.singleton.hasAcceleratorPlate = true;

		while (Time.time - startTime < timeToAccelerate)
		{
            // The override is written every frame rather than once, so it is restored for the
            // whole window even if other code changes it in between.
            Player.singleton.dragYInAirOverride = isDecelleratorPlate ? yDragWithDecelerator : yDragWithAccelerator;
			yield return null;
		}

		EndAcceleratorPlate();
    }

    void EndAcceleratorPlate()
    {
		Player.singleton.hasAcceleratorPlate = false;
        // -1 is the value written back when the window closes.
        Player.singleton.dragYInAirOverride = -1f;

	    PlayerCamera.singleton.extraCamShake = 1f;
        PostEffectsQualityManager.Singleton.EnableMotionBlur(false);
    } 
    
    void EndGameHandler(bool success)
    {
        PostEffectsQualityManager.Singleton.EnableMotionBlur(false);
    }

    void OnDestroy()
    {
        // The null check covers the case where the controller is gone before this plate, for
        // example on scene teardown.
        if(GameController.singleton != null)
            GameController.singleton.GameEndEvent -= EndGameHandler;
    }
}
