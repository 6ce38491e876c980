using UnityEngine;

public class FadeOnDistance : MonoBehaviour {

	public float minDistance, maxDistance;
	public GameObject target;
	public float dist;

	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Linear remap, e.g. 5 from 0..10 to 0..1 gives 0.5; equal low1 and high1 divides by zero.
	/// </summary>
	float Remap(float value, float low1, float high1, float targetLow, float targetHigh)
    {
        return targetLow + (value - low1) * (targetHigh - targetLow) / (high1 - low1);
    }

	// Update is called once per frame
	void Update () {
	}
}
