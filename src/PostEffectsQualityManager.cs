/*
 * Lets other code turn the camera's motion blur behaviour on or off through the static Singleton
 * set in Awake.
 */
using UnityEngine;

public class PostEffectsQualityManager : MonoBehaviour
{
	public static PostEffectsQualityManager Singleton;
	
	//the camera's motion blur effect
	public Behaviour motionBlur;
	
	void Awake ()
	{
		Singleton = this;
	}
	
	public void EnableMotionBlur (bool enable)
	{
		motionBlur.enabled = enable;
	}
}
