/*
 * Sets the player's bearhug flag when the player enters the trigger, plays start and hit sounds
 * and shows the HUD begin event. A WaitForSeconds coroutine clears the flag and shows the end
 * event after duration seconds.
 */
using System.Collections;
using UnityEngine;

public class BearhugPlate : Plate
{
	public float duration;
    public AudioClip bearStartClip;
    public AudioClip bearEndClip;

	protected override void HandleTrigger(Collider col)
	{
		if (col.gameObject.layer == Layers.playerLayer)
		{
			Player.singleton.hasBearhugPlate = true;
            AudioManager.Singleton.Play(bearStartClip);
			AudioManager.Singleton.Play(plateHitClips[Random.Range(0,plateHitClips.Length)]);
			HUD.singleton.ShowHUDEvent(HUDEventType.BearhugBegin);
			print ("bearhug activated!");
			StartCoroutine(WaitForBearhug(duration));
			renderer.enabled = false;
			// The extra half second keeps the object alive until the coroutine has run EndPlate.
			Destroy(gameObject, duration + .5f);
		}
	}

	IEnumerator WaitForBearhug(float duration)
	{
		yield return new WaitForSeconds(duration);
		EndPlate();
	}

	void EndPlate()
	{
		Player.singleton.hasBearhugPlate = false;
		print ("bearhug de-activated!");
		HUD.singleton.ShowHUDEvent(HUDEventType.BearhugEnd);


	}
}
