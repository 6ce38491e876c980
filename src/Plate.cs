using UnityEngine;

//base of the plates the player can hit on the way down
public abstract class Plate : MonoBehaviour
{
	public AudioClip[] plateHitClips;
	
	void OnTriggerEnter (Collider col)
	{
		HandleTrigger (col);
	}
	
	protected abstract void HandleTrigger (Collider col);
}
