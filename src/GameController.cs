using UnityEngine;

//holds the running level's data and score; ends, pauses, restarts and leaves the level
public class GameController : MonoBehaviour
{
	public static GameController singleton;
	
	//set by the level select screen before the gameplay scene loads
	public static LevelButtonData LevelData;
	
	public delegate void GameEventHandler (bool value);
	public event GameEventHandler GameEndEvent;
	public event GameEventHandler GamePauseEvent;
	
	public LevelScore levelScore = new LevelScore ();
	public Level level;
	public Transform levelTransform;
	public GameScreen gameOverScreen;
	
	public bool parachuteGUITextureArrived;
	public bool graffitiGUITextureArrived;
	
	[System.NonSerialized]
	public bool endGameSuccess;
	
	void Awake ()
	{
		singleton = this;
	}
	
	public void RestartLevel ()
	{
		Utilities.LoadLevelViaLoadingScene ("GameplayScene");
	}
	
	public void BackToMenu ()
	{
		Utilities.LoadLevelViaLoadingScene ("MenuScene");
	}
	
	//moves on to the Cardboard level after the current one, or back to the menu after the last
	public void NextLevel ()
	{
		int next = System.Array.IndexOf (CardboardLevelList.levelList, PlayerPrefs.GetString (PrefKeys.nextCardboardLevelName)) + 1;
		if (next >= CardboardLevelList.levelList.Length) {
			BackToMenu ();
			return;
		}
		PlayerPrefs.SetString (PrefKeys.nextCardboardLevelName, CardboardLevelList.levelList [next]);
		RestartLevel ();
	}
	
	public void EndGame (bool success)
	{
		endGameSuccess = success;
		if (GameEndEvent != null)
			GameEndEvent (success);
		
		GUIController.Instance.SetScreen (gameOverScreen);
		
		if (success)
			CardboardManager.singleton.clickToNextLevel.SetActive (true);
		else
			CardboardManager.singleton.ShowRestartScreen ();
	}
	
	public void PauseGame (bool pause)
	{
		if (pause)
			TimeScaler.Pause ();
		else
			TimeScaler.Resume ();
		
		if (GamePauseEvent != null)
			GamePauseEvent (pause);
	}
}
