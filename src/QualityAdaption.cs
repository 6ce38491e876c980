/*
 * Keeps a running mean of frame rate and checks it every TimeIntervalToAdaptQualitySettings
 * seconds. On the check where timesCheckedSoFar equals numTimesToCheckFPS, a mean under
 * LowerFPSThreshold caps the quality level at 2 and saves it to PlayerPrefs. The mean resets after
 * each check, and the component destroys itself after numTimesToCheckFPS + 1 checks.
 */
using UnityEngine;
using System.Collections;

public class QualityAdaption : MonoBehaviour
{
	//Record every X seconds		
	public float TimeIntervalToAdaptQualitySettings = 2f;
	
	public float LowerFPSThreshold = 25f; //Under this value, lower the quality of the game
	public int numTimesToCheckFPS = 3;

	private int numberOfDataPoints = 0;
	private float currentAverageFps = 0f;

	private int timesCheckedSoFar = 0;
	
	private bool hasStartedSampling = false;
	
	void Update()
	{
		//Calculate moving fps average
		UpdateCumulativeAverageFPS(1.0f / Time.deltaTime);
		
		if (hasStartedSampling == false)
		{
			hasStartedSampling = true;
			StartCoroutine(AdaptQuality());
		}		
	}
	
	private float UpdateCumulativeAverageFPS(float newFPS)
	{
		numberOfDataPoints++;	
		// This is an incremental mean. Example: with a mean of 30 from one sample, a new sample of
		// 20 gives 30 + (20 - 30) / 2 = 25.
		currentAverageFps += (newFPS - currentAverageFps) / numberOfDataPoints;
		
		return currentAverageFps;
	}
	
	IEnumerator AdaptQuality()
	{
		while(true)
		{
			yield return new WaitForSeconds(TimeIntervalToAdaptQualitySettings);
			
			Debug.Log("Current Average Framerate is: " + currentAverageFps);
			
			// Only one check can lower quality. With the defaults, the counter reads 0, 1, 2, 3 at
			// about 2, 4, 6 and 8 seconds, so the fourth check decides.
			if(currentAverageFps < LowerFPSThreshold && timesCheckedSoFar == numTimesToCheckFPS)
			{
                // Mathf.Min lowers the level only when it is above 2; a level of 2 or below stays
                // as it is.
                QualitySettings.SetQualityLevel(Mathf.Min(2, QualitySettings.GetQualityLevel()));
				
				Debug.Log("Reducing Quality Level to: " + QualitySettings.names[QualitySettings.GetQualityLevel()] + " -- Saving to playerprefs!");
				PlayerPrefs.SetInt("qualityLevel", (int)QualitySettings.currentLevel);

				timesCheckedSoFar++;
			}
			else
			{
				timesCheckedSoFar++;
			}

			if (timesCheckedSoFar > numTimesToCheckFPS)
			{
				Debug.Log("Framerate is determined, removing automatic adaptation!");
				// Destroy(this) removes only this component, and its coroutine stops with it; the
				// resets below still run this pass.
				Destroy(this);
			}

			//Reset these varaibles regardless
			numberOfDataPoints = 0;
			currentAverageFps = 0f;	
		}
	}	
}
