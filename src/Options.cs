using UnityEngine;

//the player's settings, read from the prefs
public class Options
{
	//a setting whose value is picked from a list by the index kept in the prefs
	public class Setting
	{
		private string prefKey;
		private int defaultIndex;
		private float[] values;
		
		public Setting (string prefKey, int defaultIndex, params float[] values)
		{
			this.prefKey = prefKey;
			this.defaultIndex = defaultIndex;
			this.values = values;
		}
		
		public float Value {
			get {
				int index = PlayerPrefs.GetInt (prefKey, defaultIndex);
				return values [index >= 0 && index < values.Length ? index : defaultIndex];
			}
		}
	}
	
	public static readonly Setting MouseSensitivity = new Setting (PrefKeys.mouseSensitivityIndex, 2, .5f, .75f, 1f, 1.5f, 2f);
	public static readonly Setting TiltSensitivity = new Setting (PrefKeys.tiltSensitivityIndex, 2, .5f, .75f, 1f, 1.5f, 2f);
	public static readonly Setting Volume = new Setting (PrefKeys.volumeIndex, 4, 0f, .25f, .5f, .75f, 1f);
	
	public static bool UseAccelerometerMove {
		get { return PlayerPrefs.GetInt (PrefKeys.useAccelerometerMove, 0) == 1; }
	}
	
	//control scheme 1 is the Cardboard headset
	public static bool UseCardboardMove {
		get { return PlayerPrefs.GetInt (PrefKeys.controlSchemeIndex, 0) == 1; }
	}
	
	//-1 when the screen is turned over
	public static int IsOriginalScreenOrientation {
		get { return Screen.orientation == ScreenOrientation.LandscapeRight ? -1 : 1; }
	}
	
	//music index 0 is on
	public static bool MusicEnabled {
		get { return PlayerPrefs.GetInt (PrefKeys.musicIndex, 0) == 0; }
	}
}
