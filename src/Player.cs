using UnityEngine;

//the falling player; the values below are read by the player's physics
public class Player : MonoBehaviour
{
	public static Player singleton;
	
	public bool hasAcceleratorPlate;
	public bool hasBearhugPlate;
	public bool isPinball;
	
	//-1 means no override
	public float dragYInAirOverride = -1f;
	
	public Vector3 playerSpeed {
		get { return rigidbody.velocity; }
	}
	
	void Awake ()
	{
		singleton = this;
	}
}
